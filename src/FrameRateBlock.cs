using UnityEngine;

public class FrameRateBlock : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Caps the frame rate at 60.
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
