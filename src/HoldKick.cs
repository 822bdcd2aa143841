/*
 * Tutorial step that completes when the main character deals damage with a skill whose name
 * contains "Kick_Strong". While active it sets UISkillButton.canDefaultSkills to false.
 * OnDeactivated sets the flag back to true and removes the onDoDamege handler, using the tutor
 * stored in OnActivated.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tutorial
{
    [System.Serializable]
    public class HoldKick : IState
    {
        public List<GameObject> related;
        private Tutorial tutor;
        
        private void OnSkill(BaseSkill skill)
        {
            // This is a substring match, so any skill whose name includes "Kick_Strong" counts,
            // whatever its type.
            if ( skill.name.Contains("Kick_Strong") )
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
            UISkillButton.canDefaultSkills = false;
            this.tutor = tutor;
            tutor.main.onDoDamege += OnSkill;
        }

        const string text_ru = "Держи круг для сильного удара";
        const string text_en = "Hold the circle to perform a hard strike";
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
            UISkillButton.canDefaultSkills = true;
            tutor.main.onDoDamege -= OnSkill;
        }
    }
}
