/*
 * Runs the first-fight tutorial as a fixed queue of six IState steps shown one at a time, each
 * with its own label text and related objects. SetState shows only the current step's objects,
 * wires the step's OnSuccess back to this class and activates it. A success hides everything,
 * deactivates the step and, after half a second, moves to the next one. When the queue is empty,
 * all objects are shown with a final message; two seconds later the AI is enabled and isFirstFight
 * is cleared.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Tutorial
{
    public class Tutorial : MonoBehaviour
    {
        public List<GameObject> common;
        /// <summary>
        /// Union of common and every step's related objects, without duplicates. SetState and
        /// OnSuccess hide all of these.
        /// </summary>
        private List<GameObject> all;
        public Text label;
        public Character main;
        public BaseAI ai;

        public Punch punch;
        public DoublePunch doublePunch;
        public SuperSkillTutorial superSkill;
        public BlockSkillTutorial blockSkill;
        public HoldKick holdKick;
        public TakeDownTutorial takedown;

        private const string finalString_ru = "А теперь начинается настоящий бой";
        private const string finalString_en = "Prepare for the real fight";

        private string finalString { 
			get 
			{
				return Application.systemLanguage == SystemLanguage.Russian? finalString_ru : finalString_en;
			}
		}

       	/// <summary>
       	/// Defaults to true when the key has never been set. The setter does not call
       	/// PlayerPrefs.Save.
       	/// </summary>
       	public static bool isFirstFight
        {
            get 
            {
                return PlayerPrefs.GetInt("isFirstFight", 1) == 1;
            }
            set 
            {
                PlayerPrefs.SetInt("isFirstFight", value?1:0);
            }
        }

        private void Start()
        {
            if ( !isFirstFight )
            {
                // Players who are past their first fight skip the tutorial entirely.
                Destroy(gameObject);
            }else{
                Init();
            }
        }

        private Queue<IState> toShow;
        private void Init()
        {
            // The AI stays off for the whole tutorial and is switched back on in
            // DelayedActivateAI.
            ai.enabled = false;
            toShow = new Queue<IState>();
            // The order in which steps are enqueued is the order in which they are shown.
            toShow.Enqueue(punch);
            toShow.Enqueue(doublePunch);
            toShow.Enqueue(superSkill);
            toShow.Enqueue(blockSkill);
            toShow.Enqueue(holdKick);
            toShow.Enqueue(takedown);

            all = new List<GameObject>();
            all.AddRange(common);
            foreach (var item in toShow)
            {
                var _related = item.GetRalated();
                if ( _related != null )
                {
                    foreach (var _r in _related)
                    {
                        if ( !all.Contains(_r) )
                        {
                            all.Add(_r);
                        }
                    }
                }
            }

            // The first step starts immediately; the six enqueues above guarantee the queue is not
            // empty here.
            SetState(toShow.Dequeue());
        }

        private void Update()
        {
            if ( current != null )
            {
                current.Update();
            }
        }

        private void FadeOut()
        {
            foreach (var item in all)
            {
                item.SetActive(true);
            }

            label.text = finalString;

            Invoke("DelayedActivateAI", 2f);
        }

        private void DelayedActivateAI()
        {
            RoundManager.playerWins = 1;
            gameObject.SetActive(false);
            ai.enabled = true;
            isFirstFight = false;
        }
        
        private IState current;
        private void SetState(IState next)
        {
            current = next;
            label.text = current.Text;
            // OnSuccess resets the step's delegate to null afterwards, so each activation adds
            // this handler once.
            if ( current.OnSuccess == null )
            {
                current.OnSuccess = OnSuccess;
            }else{
                current.OnSuccess += OnSuccess;
            }

            // Hides every tutorial object, then shows only the current step's objects. Common
            // objects stay hidden unless the step lists them.
            foreach (var item in all)
            {
                item.SetActive(false);
            }

            var _r = current.GetRalated();
            foreach (var item in _r)
            {
                item.SetActive(true);
            }

            current.OnActivated(this);
        }

        private void OnSuccess()
        {
            label.text = string.Empty;
            foreach (var item in all)
            {
                item.SetActive(false);
            }
            
            // Deactivates the step before clearing its delegate, so it stops listening and cannot
            // report success again.
            current.OnDeactivated();
            current.OnSuccess = null;
            // Leaves a half-second pause, with an empty label and all objects hidden, before the
            // next step or the finale.
            Invoke("DelayedSuccess", 0.5f);
        }

        private void DelayedSuccess()
        {
            if ( toShow.Count > 0 )
            {
                SetState( toShow.Dequeue() );
            }else{
                FadeOut();
            }
        }
    }
}
