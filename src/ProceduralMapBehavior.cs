/*
 * Holds the shared state for procedural road building through mapSingleton. That state includes
 * the prefabs that BusyModule instantiates, the piece limit blocks, the counter currentBlocks and
 * blocksList of placed pieces. Checker runs two seconds after the latest placement. It restarts
 * the map from the zero piece when too few pieces exist, and trims extras from the end when too
 * many exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProceduralMapBehavior : MonoBehaviour
{
    public static ProceduralMapBehavior mapSingleton;
    public GameObject CurvedRoad;
    public GameObject impasse;
    public GameObject straightRoad;
    public GameObject Trivium;
    public int blocks;
    public int currentBlocks;
    public GameObject zero;
    public List<GameObject> blocksList;

    void Awake()
    {
        // A second instance removes only its component, so there is never a second starting piece.
        if (mapSingleton != null)
        {
            // Only the component is removed; the map already has its starting piece.
            Destroy(this);
            return;
        }
        else
        {
            mapSingleton = this;
        }

        // The map always begins with one zero piece in blocksList.
        var zeroblock = Instantiate(zero);
        blocksList.Add(zeroblock);

    }

    public IEnumerator Checker()
    {
        yield return new WaitForSeconds(2f);
        Debug.Log(blocksList.Count - blocks); // per il debug

        // Too few pieces means growth stopped early, for example with blocks = 10 and a count of
        // 6. Every piece is destroyed, the counter is reset and building starts again from a new
        // zero piece.
        if (blocksList.Count - blocks < 0)
        {
            foreach (GameObject destroyobj in blocksList)
            {
                Destroy(destroyobj);
            }
            blocksList.Clear();
            currentBlocks = 0;

                var zeroblock = Instantiate(zero);
                blocksList.Add(zeroblock);
        }

        else if (blocksList.Count - blocks > 0)
        {
            // Trims the list back to exactly blocks pieces. It walks backward, so RemoveAt never
            // shifts an index not yet visited. With blocks = 10 and a count of 13, indices 12, 11
            // and 10 are removed.
            for (int i = blocksList.Count - 1; i >= Mathf.Max(blocks, 0); i--)
            {
                Destroy(blocksList[i]);
                blocksList.RemoveAt(i);
            }
        }
    }
}
