/*
 * Animator state behaviour for the ring walk-in. On entering the state it hands movement to the
 * animation through root motion, then, per its inspector flags, activates the enemy or schedules
 * the scene load through CutController.Instance.
 */
using UnityEngine;

public class FighterGo : StateMachineBehaviour {
    public bool OnRingPlayer;
    public bool OnRingEnemy;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.applyRootMotion = true;

        if(OnRingPlayer)
        {
            CutController.Instance.SpawnEnemy();
        }

        if(OnRingEnemy)
        {
            CutController.Instance.WaitLoad();
        }
    }

}
