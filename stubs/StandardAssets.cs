// Stand-in for Unity's Standard Assets car and cross-platform input: Move turns and drives the car directly, with no forces.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float MaxSpeed = 10;
        public float TurnSpeed = 60;

        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            steering = Mathf.Clamp(steering, -1, 1);
            accel = Mathf.Clamp01(accel);
            // Only a negative footbrake brakes, and past a stop it backs the car up.
            float brake = Mathf.Clamp01(-footbrake);
            float speed = MaxSpeed * (accel - brake) * (1 - Mathf.Clamp01(handbrake));
            // The car turns as far as it rolls: degrees a second at full lock and full speed.
            transform.rotation = Quaternion.Euler(0, steering * TurnSpeed * speed / MaxSpeed * Time.deltaTime, 0) * transform.rotation;
            transform.position = transform.position + transform.forward * speed * Time.deltaTime;
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
        public static bool GetButtonUp(string name) => Input.GetButtonUp(name);
    }
}
