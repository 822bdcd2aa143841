/*
 * First tutorial step. It completes when the main character deals damage with any skill whose name
 * contains "Punch". OnActivated disables UISkillButton.canHoldSkills and subscribes to onDoDamege.
 * OnDeactivated sets the flag back to true and unsubscribes, relying on the tutor stored at
 * activation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tutorial
{
    [System.Serializable]
    public class Punch : IState
    {
        public List<GameObject> related;
        private Tutorial tutor;
        
        private void OnSkill(BaseSkill skill)
        {
            // This is broader than the DoublePunch check: skill names containing "Punch_1" or
            // "Punch_2" also pass here.
            if ( skill.name.Contains("Punch") )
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
            UISkillButton.canHoldSkills = false;
            this.tutor = tutor;
            tutor.main.onDoDamege += OnSkill;
        }

        const string text_ru = "Нажми на круг для удара";
        const string text_en = "Tap the circle to strike";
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
            UISkillButton.canHoldSkills = true;
            tutor.main.onDoDamege -= OnSkill;
        }
    }
}
