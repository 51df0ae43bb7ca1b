using UnityEngine;

/// <summary>
/// A road module of the city; the one CityRandomizer marks as the end point is home.
/// </summary>
public class CityBlock : MonoBehaviour
{
    public bool isEndPoint;

    public void OnTriggerEnter(Collider other)
    {
        // The car reaching home wins the match.
        if (isEndPoint && other.CompareTag("Player"))
            GameManager.singleton.atHome = true;
    }
}
