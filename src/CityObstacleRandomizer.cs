/*
 * Collects the children of the layout prefab's second child as modules. On each Space press it
 * destroys the obstacles spawned before, then gives every module a 50% chance of a random obstacle
 * parented to it, with a jittered local position and yaw.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityObstacleRandomizer : MonoBehaviour
{
    List<GameObject> modules;
    List<GameObject> spawnedObjects;
    public GameObject layoutPrefab;
    public int blockSize;
    public GameObject[] obstacles;

    void Start()
    {
        modules = new List<GameObject>();
        spawnedObjects = new List<GameObject>();
        for (int i = 0, len = layoutPrefab.transform.GetChild(1).childCount; i < len; i++)
            modules.Add(layoutPrefab.transform.GetChild(1).GetChild(i).gameObject);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
            RandomRallentatori();
    }

    void RandomRallentatori()
    {
        foreach (GameObject g in spawnedObjects)
            Destroy(g);
        spawnedObjects.Clear();

        for (int i = 0; i < modules.Count; i++)
        {
            if (Random.Range(0f, 1f) < 0.5f)
            {
                int index = Random.Range(0, obstacles.Length);
                // Random.Range on ints excludes its max, so it returns -1 or 0. That makes x
                // blockSize/2 - 3 or blockSize/2 (integer division), and z -5 or -3; e.g.
                // blockSize 20 gives x 7 or 10.
                Vector3 randPos = new Vector3(blockSize / 2 + 3 * Random.Range(-1, 1), 0, -3 + 2 * Random.Range(-1, 1));
                GameObject spawned = Instantiate(obstacles[index], Vector3.zero, Quaternion.Euler(0, Random.Range(-40, 40), 0), modules[i].transform);
                // The obstacle is spawned under the module and then placed through localPosition,
                // so the offset is relative to the module.
                spawned.transform.localPosition = randPos;
                spawnedObjects.Add(spawned);
            }
        }
    }
}
