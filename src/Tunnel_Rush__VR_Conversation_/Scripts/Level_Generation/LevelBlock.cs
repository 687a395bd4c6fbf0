    namespace VelnoLia.TunnelRush
{
    using UnityEngine;

/// <summary>
/// Controls how long a block of object remains active & contols how much the tunnel bends based on offset
/// </summary>
public class LevelBlock : MonoBehaviour
{
    [SerializeField][HideInInspector]
    float length = 50f;

    // LevelBlocks are all a fixed length
    public float BlockLength { get { return length; } }

    public void CalcBounds ()
    {
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        float minZ = float.MaxValue;
        float maxZ = float.MinValue;
        for (int i = 0; i < meshFilters.Length; ++i)
        {
            MeshFilter mf = meshFilters[i];
            Bounds bounds = mf.sharedMesh.bounds;
            Vector3 min = mf.transform.TransformPoint (bounds.min);
            Vector3 max = mf.transform.TransformPoint (bounds.max);
            minZ = Mathf.Min (minZ, Mathf.Min (min.z, max.z));
            maxZ = Mathf.Max (maxZ, Mathf.Max (min.z, max.z));
        }

        length = maxZ - minZ;
    }
}

}
