using UnityEngine;

public class DistanceResetOnExit : StateMachineBehaviour {

    /// <summary>
    /// Cached per behaviour instance. The Animator's object must carry a CharacterPositionHandler.
    /// </summary>
    private CharacterPositionHandler positionHandler;
    //OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!positionHandler) {
            positionHandler = animator.GetComponent<CharacterPositionHandler>();
        }
        // Leaving the state returns the character to the position recorded in its Start.
        positionHandler.ResetPosition();
    }
}
