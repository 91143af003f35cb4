/*
 * Animates a mesh as moving terrain: every frame each vertex's height is set from Perlin noise
 * sampled at its x and z, scaled by power, while both sampling offsets drift with time.
 */
using UnityEngine;

public class MakeSomeNoise : MonoBehaviour
{
    private float xOffset;
    private float yOffset;
    public float power = 3f;
    public float scale = 1f;
    public float timeScale = 1f;
    private MeshFilter mf;

    void Start()
    {
        mf = GetComponent<MeshFilter>();
        MakeNoise();
    }

    void Update()
    {
        MakeNoise();

        xOffset += Time.deltaTime * timeScale;
        yOffset += Time.deltaTime * timeScale;
    }
    void MakeNoise()
    {
        Vector3[] vertices = mf.mesh.vertices;

        for (int i = 0; i < vertices.Length; i++)
        {
            // Only y changes; x and z are kept, so each vertex keeps its place on the grid.
            vertices[i].y = CalculateHeight(vertices[i].x, vertices[i].z) * power;
        }
        mf.mesh.vertices = vertices;
    }
    float CalculateHeight(float x, float y)
    {
        float xCoord = (x * scale) + xOffset;
        float yCoord = (y * scale) + yOffset;

        return Mathf.PerlinNoise(xCoord, yCoord);
    }
}
