/*
 * In the editor, draws a red 2-unit cube above the point and a smaller cube ahead of it, showing
 * its position and facing.
 */
using UnityEngine;

public class GizmoSpawnPoint : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawCube(transform.position + Vector3.up, Vector3.one * 2);

        Gizmos.DrawCube(transform.position + transform.forward + transform.up / 2f, Vector3.one * 1);
    }
}
