/*
 * Tutorial step that completes when the main character deals damage with a SuperSkill. On
 * activation it fills the character's energy to maxEnergy and subscribes to onDoDamege.
 * OnDeactivated unsubscribes, using the tutor stored at activation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tutorial
{
    [System.Serializable]
    public class SuperSkillTutorial : IState
    {
        public List<GameObject> related;
        private Tutorial tutor;

        private void OnSkill(BaseSkill skill)
        {
            // This is a type test, so subclasses of SuperSkill count too, whatever their names.
            if ( skill is SuperSkill )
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
            tutor.main.energy = tutor.main.maxEnergy;
        }

        const string text_ru = "Суперудары уникальны для каждого бойца";
        const string text_en = "Superskills are unique for each fighter";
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
