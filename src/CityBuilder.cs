/*
 * At Start, fills a width by height grid with copies of the cross prefab, spaced spacing units
 * apart on the XZ plane.
 */
using UnityEngine;

public class CityBuilder : MonoBehaviour
{
    public GameObject straightWay;
    public GameObject impasse;
    public GameObject curveWay;
    public GameObject trivium;
    public GameObject cross;
    public static CityBuilder citySingleton;

    public int width;
    public int height;
    public float spacing;

    void Start()
    {
        for(int i = 0; i < width; ++i)
        {
            for(int j = 0; j < height; ++j)
            {
                // Cell (i, j) lands at (i*spacing, 0, j*spacing); e.g. (2, 3) with spacing 10
                // gives (20, 0, 30).
                Instantiate(cross, new Vector3(i, 0, j) * spacing, Quaternion.identity);
            }
        }
    }
}
