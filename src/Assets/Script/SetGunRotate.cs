using UnityEngine;

public class SetGunRotate : StateMachineBehaviour
{
    public GameObject Gun;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Entering this state straightens the gun. Gun must be set on the behaviour in the
        // Animator.
        Gun.transform.localEulerAngles = Vector3.zero;
    }

}
