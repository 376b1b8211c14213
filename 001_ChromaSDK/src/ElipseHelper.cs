/*
 * Draws a temporary closed ellipse outline with a LineRenderer on a new GameObject, then destroys
 * it after a delay. CreateElipse sets up the renderer, DrawElipse stores the shape, and
 * CreatePoints fills the vertices in local space.
 */
using UnityEngine;

public class ElipseHelper : MonoBehaviour {

    public int segments;
    public float xradius;
    public float yradius;
    LineRenderer line;

    public static void CreateElipse(Vector3 pos, Material mat, int _segments, float _xRadius, float _yRadius, float duration = 1.5f)
    {
        GameObject obj = new GameObject();
        obj.name = "elipseRenderer";
        obj.transform.position = pos;

        LineRenderer line = obj.AddComponent<LineRenderer>();
        line.SetColors(new Color(239f / 255f, 64f / 255f, 64f / 255f, 0.4f), new Color(239f / 255f, 109f / 255f, 64f / 255f, 0.4f));
        line.material = mat;
        line.SetWidth(2.5f, 2.5f);

        ElipseHelper e = obj.AddComponent<ElipseHelper>();
        e.DrawElipse(_segments, _xRadius, _yRadius);
        // Die runs after duration seconds (1.5 by default) and destroys the whole object.
        e.Invoke("Die", duration);
    }

    void Die()
    {
        Destroy(gameObject);
    }

    public void DrawElipse (int _segments, float _xRadius, float _yRadius) {
        segments = _segments;
        xradius = _xRadius;
        yradius = _yRadius;

        line = gameObject.GetComponent<LineRenderer>();
        // One extra vertex closes the loop. The angle starts at 20 degrees and after segments
        // steps reaches 380, which is the same direction.
        line.SetVertexCount(segments + 1);
        line.useWorldSpace = false;

        CreatePoints();

    }

    void CreatePoints()
    {
        float x;
        float y;
        float z = 0f;
        float angle = 20f;
        for (int i = 0; i < (segments + 1); i++)
        {
            // Using sin for x and cos for y starts the outline near the top and runs clockwise.
            // With xradius 2 and yradius 1, the first point is about (0.68, 0.94).
            x = Mathf.Sin(Mathf.Deg2Rad * angle) * xradius;
            y = Mathf.Cos(Mathf.Deg2Rad * angle) * yradius;

            line.SetPosition(i, new Vector3(x, y, z));

            angle += (360f / segments);

        }
    }
}
