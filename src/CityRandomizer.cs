/*
 * At Awake, scans the layout prefab's second child for road modules, skipping any named Plane, and
 * notes those named Road_End*. It also collects every object tagged NPCSpawnPoint. GameManager's
 * Start then calls the public methods to pick one end module as the goal, refill the spawn points
 * with NPC prefabs and scatter obstacles over the modules. GetEndModule returns the module chosen
 * by the last RandomizeEndPoint call.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityRandomizer : MonoBehaviour
{
    public GameObject prefabGPSEndMarker;
    List<GameObject> endModules;
    GameObject[] npcSpawnPoints;
    public GameObject prefabMignotta;
    public GameObject prefabBarbone;
    public int blockSize = 20;

    private int endModuleIndex;

    void Awake()
    {
        npcSpawnPoints = GameObject.FindGameObjectsWithTag("NPCSpawnPoint");

        // OBSTACLE PARTS --------------------------------------

        modules = new List<GameObject>();
        endModules = new List<GameObject>();
        spawnedObjects = new List<GameObject>();

        // The lists are filled here so they are ready for GameManager's Start calls. Road_End*
        // modules go into both modules and endModules.
        for (int i = 0, len = layoutPrefab.transform.GetChild(1).childCount; i < len; i++)
        {
            GameObject currentModuleGameObject = layoutPrefab.transform.GetChild(1).GetChild(i).gameObject;

            if (currentModuleGameObject.name != "Plane")
            {
                modules.Add(currentModuleGameObject);
                if (currentModuleGameObject.name.StartsWith("Road_End"))
                    endModules.Add(currentModuleGameObject);
            }
        }
    }

    public GameObject GetEndModule()
    {
        // Before RandomizeEndPoint runs, endModuleIndex is 0, so this returns the first end
        // module.
        return endModules[endModuleIndex];
    }

    public void RandomizeEndPoint()
    {
        // The int range excludes its max, so any end module can be picked. The chosen one gets a
        // GPS marker and its CityBlock isEndPoint flag.
        endModuleIndex = Random.Range(0, endModules.Count);
        Instantiate(prefabGPSEndMarker, endModules[endModuleIndex].transform.position, Quaternion.identity);
        endModules[endModuleIndex].GetComponent<CityBlock>().isEndPoint = true;
    }

    public void RandomizeNPCLocations()
    {
        foreach (GameObject g in npcSpawnPoints)
        {
            // Clears whatever an earlier call spawned under this point before rolling again.
            for (int i = 0; i < g.transform.childCount; i++)
                Destroy(g.transform.GetChild(i).gameObject);

            // A val above 0.6 (about 40%) spawns prefabMignotta, a val between 0.25 and 0.6 (about
            // 35%) spawns prefabBarbone, and the rest leaves the point empty.
            float val = Random.Range(0f, 1f);
            if (val > 0.6f)
                Instantiate(prefabMignotta, g.transform.position, g.transform.rotation, g.transform);
            else if (val > 0.25f)
                Instantiate(prefabBarbone, g.transform.position, g.transform.rotation, g.transform);
        }
    }

    // OBSTACLE PARTS --------------------------------------

    [Header("Obstacles")]
    public GameObject layoutPrefab;
    public GameObject[] obstacles;

    List<GameObject> modules;
    List<GameObject> spawnedObjects;

    public void RandomizeObstacles()
    {
        foreach (GameObject g in spawnedObjects)
            Destroy(g);
        spawnedObjects.Clear();

        for (int i = 0; i < modules.Count; i++)
        {
            // Each module gets an obstacle with roughly a 20% chance.
            if (Random.Range(0f, 1f) < 0.2f)
            {
                int index = Random.Range(0, obstacles.Length);
                // x is a float in [-1, 1.5], while z comes from an int range and is -1.5 or 0.
                Vector3 randPos = new Vector3(Random.Range(-1f, 1.5f), 0, Random.Range(-1, 1) * 1.5f);
                GameObject spawned = Instantiate(obstacles[index], Vector3.zero, Quaternion.Euler(0, Random.Range(-40, 40), 0), modules[i].transform);
                spawned.transform.localPosition = randPos;
                spawnedObjects.Add(spawned);
            }
        }

    }
}
