using UnityEngine;
using RootMotion.FinalIK;

public class L_shoulderPosition : MonoBehaviour
{
    public Transform shoulderPos;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Snaps this object to the shoulder's world pose every frame.
        transform.position = shoulderPos.position;
        transform.rotation = shoulderPos.rotation;
    }
}
