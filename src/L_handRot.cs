using UnityEngine;
using RootMotion.FinalIK;

public class L_handRot : MonoBehaviour
{
    public Transform leftHandRot;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copies the world rotation of the other hand every frame.
        transform.rotation = leftHandRot.rotation;
    }
}
