/*
 * Fires the animator trigger "go" when a collider tagged Bidone enters this trigger.
 */
using UnityEngine;

public class AntiBidone : MonoBehaviour
{
    public Animator tergiAnim;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bidone"))
        {
            tergiAnim.SetTrigger("go");
        }
    }

}
