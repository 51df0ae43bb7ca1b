using UnityEngine;

public class FollowCar : MonoBehaviour
{
    private GameObject macchina;
    // Start is called before the first frame update
    void Start()
    {
        macchina = GameManager.singleton.player;
    }

    // Update is called once per frame
    void Update()
    {
        // Tracks the car on X and Z only, keeping this object's own height.
        transform.position = new Vector3(macchina.transform.position.x, transform.position.y, macchina.transform.position.z);
    }
}
