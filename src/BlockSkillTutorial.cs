/*
 * Tutorial step that completes when the main character uses a block skill. OnActivated stores the
 * Tutorial and subscribes to its main character's onUseSkill event. OnSkill fires OnSuccess for
 * any BlockSkill. OnDeactivated removes the handler using the stored tutor, so OnActivated must
 * run first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tutorial
{
    [System.Serializable]
    public class BlockSkillTutorial : IState
    {
        public List<GameObject> related;
        private Tutorial tutor;

        private void OnSkill(BaseSkill skill)
        {
            // This is a type test, so subclasses of BlockSkill also count.
            if ( skill is BlockSkill )
            {
                OnSuccess();
            }
        }

        public List<GameObject> GetRalated()
        {
            return related;
        }

        public void OnActivated(Tutorial tutor)
        {
            this.tutor = tutor;
            tutor.main.onUseSkill += OnSkill;
        }

        const string text_ru = "Для блока зажми в левой части экрана";
        const string text_en = "Hold the left side of the screen to block";
        public System.Action OnSuccess {get;set;}
        public string Text {
			get 
			{
				return Application.systemLanguage == SystemLanguage.Russian? text_ru : text_en;
			}
		}

        public void Update()
        {

        }

        public void OnDeactivated()
        {
            tutor.main.onUseSkill -= OnSkill;
        }
    }
}
