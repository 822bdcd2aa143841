/*
 * One tutorial step: its text, related objects and success callback, with hooks for activation,
 * each update and deactivation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tutorial
{
    public interface IState
    {
        System.Action OnSuccess { get; set; }
        string Text { get; }
        List<GameObject> GetRalated();
        void OnActivated(Tutorial tutor);
        void Update();
        void OnDeactivated();
    }
}
