/*
 * Builds and rebuilds a flat ring, or an arc of one, in the XY plane on its own GameObject.
 * Initialise stores the shape, adds a MeshFilter and MeshRenderer, and builds the first mesh. The
 * Update* setters and the Resolution property only store new values, so UpdateMesh must be called
 * afterwards to show them. UpdateMesh lays out an outer and an inner ring of vertices, stitches
 * them into a strip of quads, and cuts the arc to a percentage of a full turn. Initialise has to
 * run before UpdateMesh, MeshMaterial or IsVisible, since it assigns the mesh and renderer they
 * use.
 */
using UnityEngine;

public class RadialMesh : MonoBehaviour {
    private Mesh m_Mesh;
    private MeshFilter m_Filter;
    private MeshRenderer m_Renderer;

    private float m_MinDistance = 0.8f;
    private float m_MaxDistance = 1.55f;
    private float m_UVWidth = 0.5f;
    private float m_Percentage = 100.0f;
    private int m_Resolution = 36;

    // Use this for initialization
    public void Initialise(float a_Radius, float a_Width, int a_Resolution = 36, float a_UVWidth = 0.5f, float a_Percentage = 100.0f) {
        m_MaxDistance = a_Radius;
        m_MinDistance = a_Radius - a_Width;
        m_UVWidth = a_UVWidth;
        m_Percentage = a_Percentage;
        m_Resolution = a_Resolution;
        
        m_Filter = gameObject.AddComponent<MeshFilter>();
        m_Renderer = gameObject.AddComponent<MeshRenderer>();
        // Reading MeshFilter.mesh gives this object its own mesh instance, which UpdateMesh then
        // clears and refills, and MarkDynamic hints that it will be rewritten often.
        m_Mesh = m_Filter.mesh;
        m_Mesh.MarkDynamic();

        UpdateMesh();
    }

    public void UpdateSize(float a_Radius, float a_Width) {
        m_MaxDistance = a_Radius;
        m_MinDistance = a_Radius - a_Width;
    }

    public void UpdatePercentage(float a_Percentage = 100.0f) {
        m_Percentage = a_Percentage;
    }

    public void UpdateUVWidth(float a_UVWidth) {
        m_UVWidth = a_UVWidth;
    }

    public void UpdateResolution(int a_Resolution) {
        m_Resolution = a_Resolution;
    }

    public void UpdateMesh() {
        // This is the angle step per segment in radians; with 36 segments it is about 0.1745, or
        // 10 degrees.
        float shortPiece = 6.28318f / m_Resolution;
        float difference = m_MaxDistance - m_MinDistance;

        // Mathf.Lerp clamps its factor to 0..1, so a percentage above 100 gives a full turn and
        // one below 0 gives none.
        float actualPercentage = Mathf.Lerp(0.0f, 6.28318f, (m_Percentage / 100.0f));

        // Indices 0..Resolution-1 hold the outer ring at m_MaxDistance and
        // Resolution..2*Resolution-1 hold the inner ring at m_MinDistance, so vertex i and vertex
        // i+Resolution share an angle.
        Vector3[] vertices = new Vector3[m_Resolution * 2];
        Vector3[] normals = new Vector3[m_Resolution * 2];
        Vector2[] uvs = new Vector2[m_Resolution * 2];

        for (int i = 0; i < m_Resolution; i++) {
            float segmentAngle = shortPiece * i;
            
            // Segments past the arc end are pinned to the end angle, so they collapse to zero
            // area. For example, 36 segments at 30 percent end at about 1.885 rad: i = 10 (1.745)
            // is kept, while i = 11 (1.920) and later all sit at 1.885.
            if (i * shortPiece > actualPercentage) {
                segmentAngle = actualPercentage;
                
                // x uses sine and y uses cosine, so angle 0 points along +Y and larger angles move
                // toward +X.
                vertices[i] = new Vector3(Mathf.Sin(segmentAngle) * (m_MinDistance + difference), Mathf.Cos(segmentAngle) * (m_MinDistance + difference), 0.0f);
                normals[i] = Vector3.forward;
                // Outer UVs span the whole unit circle centred at (0.5, 0.5), while inner UVs use
                // that circle shrunk by 1 - m_UVWidth; with 0.5 the inner edge samples radius 0.25
                // around the centre.
                uvs[i] = new Vector2((Mathf.Sin(segmentAngle) + 1.0f) / 2.0f, (Mathf.Cos(segmentAngle) + 1.0f) / 2.0f);

                vertices[i + m_Resolution] = new Vector3(Mathf.Sin(segmentAngle) * m_MinDistance, Mathf.Cos(segmentAngle) * m_MinDistance, 0.0f);
                normals[i + m_Resolution] = Vector3.forward;
                uvs[i + m_Resolution] = new Vector2((Mathf.Sin(segmentAngle) * (1.0f - m_UVWidth) + 1.0f) / 2.0f, (Mathf.Cos(segmentAngle) * (1.0f - m_UVWidth) + 1.0f) / 2.0f);

                continue;
            }

            vertices[i] = new Vector3(Mathf.Sin(segmentAngle) * (m_MinDistance + difference), Mathf.Cos(segmentAngle) * (m_MinDistance + difference), 0.0f);
            normals[i] = Vector3.forward;
            uvs[i] = new Vector2((Mathf.Sin(segmentAngle) + 1.0f) / 2.0f, (Mathf.Cos(segmentAngle) + 1.0f) / 2.0f);

            vertices[i + m_Resolution] = new Vector3(Mathf.Sin(segmentAngle) * m_MinDistance, Mathf.Cos(segmentAngle) * m_MinDistance, 0.0f);
            normals[i + m_Resolution] = Vector3.forward;
            uvs[i + m_Resolution] = new Vector2((Mathf.Sin(segmentAngle) * (1.0f - m_UVWidth) + 1.0f) / 2.0f, (Mathf.Cos(segmentAngle) * (1.0f - m_UVWidth) + 1.0f) / 2.0f);
        }

        // Clearing first drops the old indices, so a smaller vertex array can be assigned without
        // old triangles pointing past its end.
        m_Mesh.Clear();
        m_Mesh.vertices = vertices;
        m_Mesh.normals = normals;
        m_Mesh.uv = uvs;

        int[] triangles = new int[m_Resolution * 6];
        int j = 0, t = 0;

        // Each segment j adds two triangles that join outer vertices j and j+1 with the inner
        // vertices at the same angles.
        while (j < m_Resolution) {
            triangles[t] = j;
            triangles[t + 1] = (j + 1);
            triangles[t + 2] = (j + m_Resolution);

            triangles[t + 3] = (j + 1);
            triangles[t + 4] = (j + m_Resolution + 1);
            triangles[t + 5] = (j + m_Resolution);

            // With Resolution 36, the last segment (j = 35) first gets 35, 36, 71 and 36, 72, 71.
            // Index 72 is past the end, so it becomes 35 and the last index becomes 0, giving 36,
            // 35, 0.
            if (triangles[t + 4] >= m_Resolution * 2.0f) {
                triangles[t + 4] = (m_Resolution - 1);
                triangles[t + 5] = 0;

                // Only a full ring is closed; a partial one ends at its last vertex.
                if (m_Percentage < 100.0f) {
                    // Setting these to j leaves both triangles with repeated indices, so they have
                    // no area.
                    triangles[t + 1] = triangles[t + 3] = triangles[t + 5] = j;
                }
            }

            j++;
            t += 6;
        }

        m_Mesh.SetIndices(triangles, MeshTopology.Triangles, 0);
    }

    public Material MeshMaterial {
        get { return m_Renderer.material; }
        set { m_Renderer.material = value; }
    }

    public int Resolution {
        get { return m_Resolution; }
        set { m_Resolution = value; }
    }

    public bool IsVisible {
        get { return m_Renderer.enabled; }
        set { m_Renderer.enabled = value; }
    }
}
