/*
 * Every frame, casts a ray from the player camera through the mouse onto the cruscottoLayer
 * layers. On a hit it makes fingerTarget the right-arm CCDIK target and moves it to the hit point;
 * on a miss the target stays where it was.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class armDirection : MonoBehaviour
{
    [Tooltip("Main camera del player")]
    public Camera playerCamera;
    [Tooltip("Target del ccdIK presente nel root_Jnt del braccio")]
    public Transform fingerTarget;
    [Tooltip("Layer del cruscotto dove si sposterà il target")]
    public LayerMask cruscottoLayer;
    public CCDIK rightArmCCDIK;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Ray ray = playerCamera.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(ray.origin, ray.direction * 5f, Color.red);
        // The range is unlimited, and only colliders on cruscottoLayer can be hit.
        if (Physics.Raycast(ray, out RaycastHit hit, Mathf.Infinity, cruscottoLayer))
        {
            print("aaa");
            rightArmCCDIK.solver.target = fingerTarget;
            fingerTarget.position = hit.point;
        }
        else
        {
            print("0bbb");
        }

    }
}
