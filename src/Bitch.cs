/*
 * Pulls the player's steering sideways for half a second after the player enters this trigger.
 * While active, each late update adds to the car's shared problem steering offset, and
 * stopAttraction later clears that offset.
 */
using UnityEngine;
public class Bitch : MonoBehaviour
{
    public CarControlSystem player;
    public float attractionAmount;
    [Space]
    [Range(-1, 1)]
    public float dirx;
    public bool applyDistortion;
    // Start is called before the first frame update
    void Start()
    {
        player = GameManager.singleton.player.GetComponent<CarControlSystem>();
    }

    private void LateUpdate()
    {
        if (applyDistortion)
        {
            // This is the player's signed x offset from this object, negated, divided by the
            // sphere radius and clamped; e.g. a player 2 units to the right with radius 4 gives
            // -0.5.
            dirx = Mathf.Clamp((player.transform.position.x - transform.position.x) * -1 / GetComponent<SphereCollider>().radius, -1, 1);
            // The offset accumulates every late update while active, growing by
            // attractionAmount*dirx each time until it reaches the ±10 clamp.
            player.problem = Mathf.Clamp(player.problem + attractionAmount * dirx, -10, 10);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            applyDistortion = true;
            Invoke("stopAttraction", .5f);
        }

    }

    public void OnTriggerExit(Collider other)
    {
    }

    public void stopAttraction()
    {
        applyDistortion = false;
        player.problem = 0;
    }
}
