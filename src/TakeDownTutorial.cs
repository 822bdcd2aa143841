/*
 * Tutorial step that completes when the main character deals damage with a skill whose name
 * contains "Fatallity". It subscribes to onDoDamege in OnActivated and unsubscribes in
 * OnDeactivated. OnDeactivated reads the tutor stored at activation, so the two must be called in
 * that order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tutorial
{
    [System.Serializable]
    public class TakeDownTutorial : IState
    {
        public List<GameObject> related;
        private Tutorial tutor;

        private void OnSkill(BaseSkill skill)
        {
            // This is a case-sensitive substring test on the skill's name.
            if ( skill.name.Contains("Fatallity") )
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
            tutor.main.onDoDamege += OnSkill;
        }

        const string text_ru = "Свайпни вниз для входа в партер";
        const string text_en = "Swipe down to takedown";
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
            tutor.main.onDoDamege -= OnSkill;
        }
    }
}
