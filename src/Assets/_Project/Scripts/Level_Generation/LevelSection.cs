namespace VelnoLia.TunnelRush
{
    using UnityEngine;

/// <summary>
/// Defines the blocks that make up a section of the level, and how to initialise and construct it.
/// There are 2 main things to consider:
/// 1) Optional blocks - the first and last blocks which assume a specific role in this section, if, specified
/// such as telling the player they're moving to the next section
/// 2) Generation of the level section - blocks may be of different lengths, so a count isn't enough, instead
/// we build up a complete section to the required length (we also allow for specific start/end blocks.
/// We also store generated level blocks in a reusable pool of objects (inactive objects), to avoid
/// creating & instantiating inactive objects at runtime.
/// </summary>
public class LevelSection : MonoBehaviour
{
    [Tooltip("Total number of blocks to generate in this section")]
    public float sectionLength = 10f; // in blocks

    [Tooltip("Optional texture to override on the main tunnel material")]
    public Texture2D overrrideTunnelTexture;

    [Tooltip("Optional LevelBlock that will always appear first in the section")]
    public LevelBlock firstBlock;
    [Tooltip("Optional LevelBlock that will always appear last in the section")]
    public LevelBlock lastBlock;

    [Tooltip("Array of LevelBlocks to build the section from")]
    public LevelBlock[] blocks;   // Different LevelBlocks (unique tunnel peices) that can make up the tunnel

    [Tooltip("Should the z-rotation of the blocks be randomised?")]
      public bool randomiseRotation = true;

      string defaultTunnelTextureName = "Grid";
      Transform activeBlocks;  // parent
    Transform blockPool;     // parent (false)
    int blockCount;




    public void Initialise ()
    {
        if (blocks.Length == 0)
        {
            Debug.LogError ("No LevelBlock objects found in section " + gameObject.name);
            return;
        }

        // create holders for active blocks, and blocks in the pool
        activeBlocks = new GameObject ("ActiveBlocks").transform;
        activeBlocks.SetParent (transform);

        blockPool = new GameObject ("BlockPool").transform;
        blockPool.gameObject.SetActive (false);
        blockPool.SetParent (transform);

        // initialise first/last blocks
        if (firstBlock != null)
        {
            InitBlock (firstBlock);
            ++sectionLength; // to account for the extra block we're adding
        }
        if (lastBlock != null)
        {
            InitBlock (lastBlock);
            ++sectionLength; // to account for the extra block we're adding
        }

        // initialise all the other level blocks
        for (int i = 0; i < blocks.Length; ++i)
        {
            InitBlock (blocks[i]);
        }
    }

    void InitBlock (LevelBlock blockPrefab)
    {
        // assumes prefab object is not active
        LevelBlock lb = Instantiate(blockPrefab);

        // calculate bounds of all meshes to ensure they remain within the tunnel after bending
        lb.CalcBounds();
        MeshFilter[] meshFilters = lb.GetComponentsInChildren<MeshFilter>();
        float boundsExpansion = 2f * GameManager.LevelManager.BendAmplitude;
        for (int i = 0; i < meshFilters.Length; ++i)
        {
            Mesh m = meshFilters[i].mesh;
            var bounds = m.bounds;
            bounds.Expand(boundsExpansion);
            m.bounds = bounds;

            // change texture only if there is an override for this section
            if (overrrideTunnelTexture != null)
            {
                Material mat = meshFilters[i].GetComponent<Renderer>().material;
                if (mat.mainTexture.name == defaultTunnelTextureName)
                {
                    mat.mainTexture = overrrideTunnelTexture;
                }
            }


       }
        lb.transform.SetParent(blockPool);
    }

    public void Reset () 
    {
      blockCount = 0;
    }

    public void StartSection ()
    {
      Reset ();
    }

    public LevelBlock GenerateBlock (float zPos)
    {
      // choose prefab
      int idx;
        if (blockCount == 0 && firstBlock != null)
        {
            idx = 0;
        }
        else if (blockCount == sectionLength - 1 && lastBlock != null)
        {
            idx = firstBlock == null ? 0 : 1;
        }
        else
        {
            int ignore = 0;
            if (firstBlock != null)
                ++ignore;
            if (lastBlock != null)
                ++ignore;
            // pick any random block except the first/last optional blocks
            idx = Random.Range (ignore, blockPool.childCount);
      }

      // spawn block
      Transform blockPrefab = blockPool.GetChild (idx);
      Transform block = Instantiate (blockPrefab);
      block.SetParent (activeBlocks);
      block.position = zPos * Vector3.forward;
      if (randomiseRotation)
      {
          // produce rotation in 45d increments
          block.localEulerAngles = Random.Range (0, 8) * 45f * Vector3.forward;
      }
      LevelBlock lb = block.GetComponent<LevelBlock> ();
      ++blockCount;

      // return the block
      return lb;
    }

    public bool IsSectionCompleted ()
    {
      return blockCount >= sectionLength;
    }
  }
}
