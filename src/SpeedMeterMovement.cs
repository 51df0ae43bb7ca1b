/*
 * Drives a gauge animation from this object's measured speed. A coroutine samples the position 0.1
 * s apart, and Update maps that distance over MaxSpeed onto the normalized time of the Rotation
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedMeterMovement : MonoBehaviour
{
    public Animator TargetAnimator;
    public float MaxSpeed = 100;
    float AnimationPoint;

    float speed;
    Vector3 sampledPosition1;
    Vector3 sampledPosition2;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpeedChecker());
    }

    // Update is called once per frame
    void Update()
    {
        AnimationPoint = Mathf.Clamp01(speed / MaxSpeed);
        TargetAnimator.Play("Rotation", 0, AnimationPoint);
    }

    IEnumerator SpeedChecker()
    {
        while (true)
        {
            sampledPosition1 = transform.position;
            yield return new WaitForSeconds(.1f);
            sampledPosition2 = transform.position;
            // This is the distance per 0.1 s sample, not per second; e.g. 2 units moved gives 2,
            // which with MaxSpeed 100 puts the needle at 0.02.
            speed = (sampledPosition2 - sampledPosition1).magnitude;
            // Waits one more frame before sampling again, so samples come about every 0.1 s plus
            // one frame.
            yield return null;
        }
    }
}
