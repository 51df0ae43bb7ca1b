using UnityEngine;

public class GPSCam : MonoBehaviour
{
    public Transform target;
    public Vector3 startrot;

    // Start is called before the first frame update
    public void Start()
    {
        startrot = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the target's rotation, keeping the offset this object started with.
        transform.eulerAngles = target.eulerAngles + startrot;
    }
}
