/*
 * Records the hand's path as a newest-first list of positions and turns it into a strip-shaped
 * collider on a separate Trail object kept across scene loads. Adding pushes the current position;
 * reversing pops the newest but always keeps one. SetMesh rebuilds the whole polygon each call.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrailRendererWith2DCollider : MonoBehaviour
{
    public float widthStart = 0.3f;
    public bool colliderEnabled = true;
    public GameObject trail;
    public LinkedList<Vector3> centerPositions = new LinkedList<Vector3>();

    void Awake()
    {
        trail = new GameObject("Trail");
        trail.AddComponent<PolygonCollider2D>();
        DontDestroyOnLoad(trail);
        centerPositions.AddFirst(transform.position);
    }

    public void TryAddVertices()
    {
        centerPositions.AddFirst(transform.position);
    }

    public void TryReverseAddVertices()
    {
        if (centerPositions.Count > 1)
        {
            centerPositions.RemoveFirst();
        }
    }

    public void SetMesh()
    {
        Vector3[] centers = new Vector3[centerPositions.Count];
        centerPositions.CopyTo(centers, 0);
        Vector2[] outline = new Vector2[centers.Length * 2];
        for (int i = 0; i < centers.Length; i++)
        {
            Vector3 along = Vector3.zero;
            if (centers.Length > 1)
            {
                int newer = i < centers.Length - 1 ? i : i - 1;
                along = centers[newer] - centers[newer + 1];
            }
            // The offset is the unit perpendicular (-y, x) times half the width. With centres
            // (0,0) and (-1,0) and width 0.3, the outline is (0,0.15), (-1,0.15), (-1,-0.15),
            // (0,-0.15). Repeated positions give zero offset.
            Vector3 side = along.magnitude > 0 ? new Vector3(-along.y, along.x, 0) / along.magnitude * (widthStart / 2) : Vector3.zero;
            outline[i] = centers[i] + side;
            outline[outline.Length - 1 - i] = centers[i] - side;
        }
        PolygonCollider2D strip = trail.GetComponent<PolygonCollider2D>();
        strip.points = outline;
        strip.enabled = colliderEnabled;
    }
}
