/*
 * Turns a UI Button click into a menu transition. Each click starts the shared screen fade in
 * MenuListener, switches the listed objects on and off, and runs any delegates set up in the
 * inspector. The click listener is attached while the object is enabled and detached when it is
 * disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventButton : MonoBehaviour {

    public GameObject[] Activate;
    public GameObject[] Deactivate;
    public System.Collections.Generic.List<EventDelegate> eventCustom = new System.Collections.Generic.List<EventDelegate>();
    
    private Button item;
    
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps one listener at a time, so re-enabling
    /// the object never doubles the click.
    /// </summary>
    void OnEnable() {
        item = GetComponent<Button>();
        if (item) item.onClick.AddListener(Call);   
    }

    void OnDisable() {
        item = GetComponent<Button>();
        if (item) item.onClick.RemoveListener(Call);
    }

    public void Call() {
        MenuListener.Instance.ChangeScreen();
        ActionButton();
        Debug.Log("click");
    }

    private void ActionButton() {
        Debug.Log("click");
        if (Activate != null) {
            int i = 0, count = Activate.Length;
            while (i < count) {
                var active = Activate[i];
                active.SetActive(true);

                i++;
            }
        }

        if (Deactivate != null) {
            foreach (var deactive in Deactivate) {
                deactive.SetActive(false);
            }
        }

        //иногда нужно отправить евент, который мы сам нарисовали в инспекторе
        if (eventCustom != null)
            EventDelegate.Execute(eventCustom);
    }
}
