/*
 * Builds a flat square grid of m_size by m_size quads centred on the object and animates it as
 * water. Start gives every quad six vertices of its own, two triangles sharing no corners, so each
 * triangle can carry a flat normal. Update raises each vertex by two layers of Perlin noise
 * sampled at its world position and scrolled over time, then rebuilds per-triangle normals from
 * the moved vertices.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class Water : MonoBehaviour {

	[SerializeField]
	private int m_size = 150;


	public float a;
	public float b;
	public float c;


	//Unity mesh variables
	private Mesh m_mesh;

	void Start() {

		MeshFilter meshFilter = GetComponent<MeshFilter>();
		//Create a new mesh
		m_mesh = new Mesh();
		// The default 16-bit index format caps a mesh at 65,535 vertices; at the default size of
		// 150 the grid needs 150*150*6 = 135,000.
		m_mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;

        //Define mesh vertices and initialize a list of normals
        Vector3[] vertices = new Vector3[m_size * m_size * 6];
        Vector3[] normals = new Vector3[m_size * m_size * 6];

        // Centres the grid: with m_size 150 the offset is (-75, 0, -75), so vertices span -75 to
        // 75 on x and z.
        Vector3 offset = -new Vector3(m_size / 2f, 0, m_size / 2f);

        int[] triangles = new int[m_size * m_size * 6];

        //Loop through all the quad segments of the mesh
        for (int i = 0; i < m_size; i++) {
            for (int j = 0; j < m_size; j++) {
                int x = j * 6;
                // Each row of quads takes 6*m_size slots; with m_size 150, quad i=1, j=2 starts at
                // 12 + 900 = 912.
                int z = i * 6 * m_size;

                vertices[x + z] = new Vector3(j, 0, i) + offset;
                vertices[x + z + 1] = new Vector3(j, 0, i + 1) + offset;
                vertices[x + z + 2] = new Vector3(j + 1, 0, i + 1) + offset;

                vertices[x + z + 3] = new Vector3(j, 0, i) + offset;
                vertices[x + z + 4] = new Vector3(j + 1, 0, i + 1) + offset;
                vertices[x + z + 5] = new Vector3(j + 1, 0, i) + offset;

                normals[x + z] = new Vector3(0, 1, 0);
                normals[x + z + 1] = new Vector3(0, 1, 0);
                normals[x + z + 2] = new Vector3(0, 1, 0);

                normals[x + z + 3] = new Vector3(0, 1, 0);
                normals[x + z + 4] = new Vector3(0, 1, 0);
                normals[x + z + 5] = new Vector3(0, 1, 0);

                triangles[x + z] = x + z;
                triangles[x + z + 1] = x + z + 1;
                triangles[x + z + 2] = x + z + 2;

                triangles[x + z + 3] = x + z + 3;
                triangles[x + z + 4] = x + z + 4;
                triangles[x + z + 5] = x + z + 5;

            }
        }

        //Set vertices, normals and triangles
        m_mesh.vertices = vertices;
        m_mesh.normals = normals;
        m_mesh.triangles = triangles;

        //Recalculate the mesh bounds
        m_mesh.RecalculateBounds();


        //Set mesh
        meshFilter.mesh = m_mesh;
		
	}

	void Update() {

		//Get mesh data as arrays
		Vector3[] vertices = m_mesh.vertices;
		Vector3[] normals = m_mesh.normals;


		//loop through vertices and set position for each
		for (int i = 0; i < vertices.Length; i++) {

			// Sampling at world coordinates makes the waves follow the object's placement; a
			// scales scroll speed, c scales height, b lowers the surface.
			Vector3 v = transform.TransformPoint(vertices[i]);

			vertices[i].y = Mathf.PerlinNoise(
								v.x + Time.time * 0.125f * a,
								v.z + Time.time * 0.2f * a
							) * 0.4f * c
								-
							0.2f * b;

            // A smaller, faster second layer; as Perlin returns roughly 0 to 1, with a, b and c
            // all 1 the layers give about -0.2..0.2 and -0.05..0.05.
            vertices[i].y += Mathf.PerlinNoise(
                                v.x + Time.time * 0.4f * a,
                                v.z + Time.time * 0.055f * a
                            ) * 0.1f * c
                                -
                            0.05f * b;
		}


		for (int i = 0; i < m_size; i++) {
			for (int j = 0; j < m_size; j++) {
				int x = j * 6;
				int z = i * 6 * m_size;

				Vector3 xVector = vertices[x + z + 1] - vertices[x + z];
				Vector3 zVector = vertices[x + z + 2] - vertices[x + z];

				Vector3 xVector2 = vertices[x + z + 4] - vertices[x + z + 3];
				Vector3 zVector2 = vertices[x + z + 5] - vertices[x + z + 3];

				// On the flat grid the edges (0,0,1) and (1,0,1) cross to (0,1,0), so normals
				// point up; they are not normalized, and their length changes as the triangle
				// tilts.
				Vector3 normal = Vector3.Cross(xVector, zVector);
				Vector3 normal2 = Vector3.Cross(xVector2, zVector2);

				normals[x + z] = normal;
				normals[x + z + 1] = normal;
				normals[x + z + 2] = normal;

				normals[x + z + 3] = normal2;
				normals[x + z + 4] = normal2;
				normals[x + z + 5] = normal2;

			}
		}

		//Set mesh data from arrays
		m_mesh.vertices = vertices;
		m_mesh.normals = normals;

		//Recalculate
		m_mesh.RecalculateBounds();

	}

}
