/*
 * Builds a flat, square grid mesh on start and assigns it to this object's MeshFilter. The grid is
 * size units wide, centred on the local origin in the XZ plane, has gridSize cells per side and
 * upward normals.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterPlaneGen : MonoBehaviour {

    private MeshFilter filter;

    public float size = 1;
    public int gridSize = 16;

	// Use this for initialization
	void Start () {
        filter = GetComponent<MeshFilter>();

        filter.mesh = GenerateMesh();
	}

    private Mesh GenerateMesh()
    {
        Mesh m = new Mesh();

        List<Vector3> pos = new List<Vector3>();
        List<Vector3> norm = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();

        for (int i = 0; i < gridSize + 1; i++)
            for (int j = 0; j < gridSize + 1; j++)
            {
                // Vertex index is i × (gridSize + 1) + j, with i stepping along X and j along Z.
                // With size 1 and gridSize 16, the spacing is 0.0625 and coordinates run from -0.5
                // to 0.5, while UVs run from 0 to 1.
                pos.Add(new Vector3(-size * 0.5f + size * ((float) i / gridSize), 0, -size * 0.5f + size * ((float) j / gridSize)));
                norm.Add(Vector3.up);
                uvs.Add(new Vector2((float)i/gridSize, (float)j/gridSize));
            }

        List<int> tris = new List<int>();

        int square = gridSize + 1;

        // The loop stops before the last row and skips the last column, so each quad starts at its
        // lower corner. With gridSize 2, i runs from 0 to 5, skips 2 and 5, and yields 4 quads, 8
        // triangles and 24 indices.
        for (int i = 0; i < square * square - square; i++)
        {
            if ((i + 1) % square == 0) continue;

            tris.AddRange(new List<int>()
            {
                i + 1 + square, i + square, i, i, i + 1, i + square + 1
            });
        }

        m.SetVertices(pos);
        m.SetNormals(norm);
        m.SetUVs(0, uvs);
        m.SetTriangles(tris, 0);

        return m;
    }
}
