using UnityEngine;
using System.Collections;

// This script stores each vertex and it's weighted position in relation to the armature transform
class CVertexWeight
{
    public int index;
    public Vector3 localPosition;
    public float weight;

    public CVertexWeight(int i, Vector3 p, float w)
    {
        index = i;
        localPosition = p;
        weight = w;
    }

}

// This script contains a list of CVertexWeights and a transform to work from
class CWeightList
{
    public Transform transform;
    /// <summary>
    /// Holds CVertexWeight entries in an untyped ArrayList, so every read needs a cast.
    /// </summary>
    public ArrayList weights;

    public CWeightList()
    {
        weights = new ArrayList();
    }
}
