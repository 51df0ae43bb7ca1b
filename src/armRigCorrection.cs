/*
 * Each frame, copies a quarter of this transform's local rotation x component onto the x component
 * of three arm joints, keeping their other quaternion components.
 */
using UnityEngine;

public class armRigCorrection : MonoBehaviour
{
    public Transform armJnt_75;
    public Transform armJnt_50;
    public Transform armJnt_25;

    private float temp_armJnt;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This is the raw quaternion x component, not an angle; e.g. x 0.4 gives 0.1 on each
        // joint.
        temp_armJnt = transform.localRotation.x * 0.25f;
        armJnt_75.localRotation = new Quaternion(temp_armJnt, armJnt_75.localRotation.y, armJnt_75.localRotation.z, armJnt_75.localRotation.w);
        armJnt_50.localRotation = new Quaternion(temp_armJnt, armJnt_50.localRotation.y, armJnt_50.localRotation.z, armJnt_50.localRotation.w);
        armJnt_25.localRotation = new Quaternion(temp_armJnt, armJnt_25.localRotation.y, armJnt_25.localRotation.z, armJnt_25.localRotation.w);
    }
}
