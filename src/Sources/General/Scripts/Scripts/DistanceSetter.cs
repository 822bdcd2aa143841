using UnityEngine;

public class DistanceSetter : StateMachineBehaviour {

    public float distance;
    public float time = 0.1f;
    private CharacterPositionHandler positionHandler;

    //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!positionHandler) {
            positionHandler = animator.GetComponent<CharacterPositionHandler>();
        }
        positionHandler.LerpToDistance(distance, time);
    }
}
