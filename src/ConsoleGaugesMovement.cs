using UnityEngine;


public class ConsoleGaugesMovement : MonoBehaviour
{
    public Animator TargetAnimator;
    public float AnimationPoint;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The animation is held at AnimationPoint, a normalized time where 0 is the start and 1
        // the end of the clip.
        TargetAnimator.Play("Rotation", 0, AnimationPoint);
    }


}
