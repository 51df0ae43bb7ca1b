using UnityEngine;

/// <summary>
/// Empty component with only empty lifecycle methods.
/// </summary>
public class RoadModule : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
