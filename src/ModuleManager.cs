/*
 * Holds an inspector-set array of RoadModule references and has no logic of its own.
 */
using UnityEngine;

public class ModuleManager : MonoBehaviour
{
    public RoadModule[] ways;
}
