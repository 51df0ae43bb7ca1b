using UnityEngine;

public class LightningSystem : MonoBehaviour
{
    public Transform start;
    public Transform finish;
    public int fracs;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CalculateLightning()
    {

    }
}
