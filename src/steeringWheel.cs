/*
 * Turns the wheel mesh each frame by easing the y quaternion component of its local rotation
 * toward maxRotation times the car's current steer. invert flips the sign of both limits at Start.
 * SteerByKeys eases the same component toward minRotation, maxRotation or zero from the A and D
 * keys.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.CrossPlatformInput;

public class steeringWheel : MonoBehaviour
{
    public CarControlSystem carControl;
    public float minRotation = .7f;
    public float maxRotation = -.7f;
    public float steeringAnimationSpeed = 1;
    private float previousRotation;
    public bool invert;

    // Start is called before the first frame update
    void Start()
    {
        if(invert)
        {
            // With invert on, the defaults 0.7 and -0.7 become -0.7 and 0.7, mirroring the turn
            // direction.
            minRotation = -minRotation;
            maxRotation = -maxRotation;
        }

    }

    // Update is called once per frame
    void Update()
    {
        SteerByInputs();
    }

    void SteerByInputs()
    {
        // Lerp with speed*deltaTime closes a fraction of the gap each frame; e.g. steer 1, max
        // -0.7 and speed 1 at 60 fps move y about 1/60 of the way to -0.7. A steer above 1, which
        // the problem offset can cause, aims past the limit.
        transform.localRotation = new Quaternion(transform.localRotation.x, Mathf.Lerp(transform.localRotation.y, maxRotation * carControl.steer, steeringAnimationSpeed * Time.deltaTime), transform.localRotation.z, transform.localRotation.w);
    }

    void SteerByKeys()
    {
        if (Input.GetKey(KeyCode.A))
        {
            transform.localRotation = new Quaternion(transform.localRotation.x, Mathf.Lerp(transform.localRotation.y, minRotation, steeringAnimationSpeed * Time.deltaTime), transform.localRotation.z, transform.localRotation.w);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            transform.localRotation = new Quaternion(transform.localRotation.x, Mathf.Lerp(transform.localRotation.y, maxRotation, steeringAnimationSpeed * Time.deltaTime), transform.localRotation.z, transform.localRotation.w);
        }
        else
        {
            // With no key held, the wheel eases back toward center.
            transform.localRotation = new Quaternion(transform.localRotation.x, Mathf.Lerp(transform.localRotation.y, 0, steeringAnimationSpeed * Time.deltaTime), transform.localRotation.z, transform.localRotation.w);
        }
    }
}
