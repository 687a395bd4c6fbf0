namespace VelnoLia.TunnelRush
{
    using UnityEngine;
    using System.Collections.Generic;
    using SimpleTween;

// Controls the contruction of the level.
// Tracks three main things:
// 1) Which sections of the level are active
// 2) Which level blocks are currently active
// 3) the level offset (for movement and tunnel bending)
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    LevelSection[] sections;
    List<LevelBlock> activeBlocks;
    int currentSectionIdx;
    float currentZ;

    /// <summary>
    /// This is the distance travelled since the last Reset, because zOffset grows by each frame's
    /// movement.
    /// </summary>
    public float TotalDistance { get { return zOffset; } }
    float zOffset;

    [Tooltip("Visible length of the tunnel")]
    public float tunnelLength = 500f;
    [Tooltip("How 'bendy' is the tunnel")]
    public float bendFreq = 0.1f;
    [Tooltip("How large are the bends in the tunnel")]
    public float bendAmp = 10f;

    public GameObject warpTunnelEffect;

    public GameObject playerCamera;

    public float BendAmplitude { get { return bendAmp; } }
    public float TunnelLength { get { return tunnelLength; } }

    public Vector3 CameraOffset { get { return cameraOffset; } }

    Vector3 cameraOffset;

    public bool EnableGeneration { get { return enableGeneration; } set { LevelManager.instance.enableGeneration = value; } }
    bool enableGeneration = true;

    PlayerControl player;

    // Colours stored for the gates of the next section
    public Color[] nextGlowColors;

    void Start ()
    {
        // The instance is only set in Start, so other scripts must not read LevelManager.instance
        // in their Awake.
        instance = this;

        sections = GetComponentsInChildren<LevelSection>();
        player = FindObjectOfType<PlayerControl>();

        activeBlocks = new List<LevelBlock>();
        for (int i = 0; i < sections.Length; ++i)
        {
            sections[i].Initialise();
        }

        // When generating the tunnel ahead of the player, where does it fade to black...gives
        // the illusion of a tunnel fading into darkness pretty neatly
        RenderSettings.fogStartDistance = 0.7f * tunnelLength;
        RenderSettings.fogEndDistance = tunnelLength;
        RenderSettings.fog = true;

        enableGeneration = true;
    }


    void OnDestroy ()
    {
        // Shader globals outlive this object, so they are set back here rather than keeping the
        // last frame's bend and offset.
        Shader.SetGlobalFloat ("_ZOffset", 0f);
        Shader.SetGlobalFloat ("_Bend", 0f);
        Shader.SetGlobalFloat ("_BendFreq", 1f);
        Shader.SetGlobalVector ("_CameraOffset", Vector3.zero);
    }

    // Generation of level:

    public void Reset ()
    {
        // state variables that must get reset per play session
        currentZ = 0;
        zOffset = 0;
        currentSectionIdx = 0;

        enableGeneration = true;

        // reset all the level sections
        for (int i = 0; i < sections.Length; ++i)
        {
            sections[i].Reset();
        }

        // destroy any active level blocks
        for (int i = 0; i < activeBlocks.Count; ++i)
        {
            Destroy (activeBlocks[i].gameObject);
        }
        activeBlocks.Clear ();

      }

    public void StartGame ()
    {
      // Reset sets the index to 0, so it must run before the index is moved to the first main
      // section.
      Reset();

        // move straight to the first main section (ignoring the first 'test' section at index 0)
      currentSectionIdx = 1;
      sections[currentSectionIdx].StartSection ();
    }

    public Vector3 CalcOffset (float zPos)
    {
        // With bendFreq 0.1, x grows by 0.001 per unit. zPos + zOffset = 1000 gives x = 1.
        float x = 0.01f * bendFreq * (zPos + zOffset);
        float a = Mathf.Sin(x);
        float b = Mathf.Sin(x * 1.77f);
        float c = Mathf.Sin(x * 0.57f);
        float d = Mathf.Sin(x * 0.31f);

        // z is always 0, so only x and y shift. When x is 0 every sine is 0 and the result is
        // (bendAmp, 0, 0), or (10, 0, 0) with the defaults.
        return bendAmp * new Vector3(1f + c * (a * b) - a * c + d, c * b - a * d, 0 );
    }

    void Update ()
    {
        // Stop the generation of the tunnel during Pause:
        if (GameManager.CurrentState == GameManager.GameState.Paused)
          return;

        // if the game is in the menus we want the tunnel to continue moving forwards, at a slow pace...this just looks 
        // better than having a stationary tunnel in the background
        float speed = player.Speed;

        if (GameManager.CurrentState == GameManager.GameState.InMenus)
        {
            speed = 20;
        }

        float moveDist = speed * Time.deltaTime;
        // The far end moves towards the player with the blocks, which is what triggers new
        // generation below.
        currentZ -= moveDist;

        // move all active blocks and remove any that have passed
        for (int i = 0; i < activeBlocks.Count; ++i)
        {
            LevelBlock lb = activeBlocks[i];
            Transform t = lb.transform;
            t.Translate (moveDist * Vector3.back);
            // A block is destroyed once its origin is more than two block lengths behind z = 0.
            // For example, a block 20 long goes when it passes z = -40.
            if (t.position.z < -lb.BlockLength * 2f)
            {
                activeBlocks.Remove (lb);
                Destroy (lb.gameObject);
                // Remove shifts the later entries down by one, so stepping back makes the loop
                // revisit this index.
                --i;
            }
        }

        // generate new blocks until the total length has been reached for the tunnel
        while (enableGeneration && currentZ < tunnelLength)
        {
            LevelBlock block = sections[currentSectionIdx].GenerateBlock(currentZ);
            activeBlocks.Add(block);
            currentZ += block.BlockLength;

            // move to next section if we've finished this one
            if (sections[currentSectionIdx].IsSectionCompleted())
            {
                ++currentSectionIdx;
                if (currentSectionIdx == sections.Length)
                {
                    // don't play the first section again
                    currentSectionIdx = 1;
                }

                sections[currentSectionIdx].StartSection();
            }
        }

        // save data for shaders
        zOffset += moveDist;
        // This is evaluated at z = 0, the player's depth, after zOffset has advanced, so it
        // matches the _ZOffset sent this frame.
        cameraOffset = CalcOffset(0);
        Shader.SetGlobalFloat ("_ZOffset", zOffset);
        Shader.SetGlobalFloat ("_Bend", bendAmp);
        Shader.SetGlobalFloat ("_BendFreq", bendFreq);
        Shader.SetGlobalVector ("_CameraOffset", cameraOffset);
        }

    public void SetNextGlowColors(Color[] colors)
    {
        nextGlowColors = colors;
    }

    // Called from 'GameManager' the only time the warp effect should happen is when the game starts
    public void ShowWarpTunnelEffect()
    {
        // Hide and Show player's camera and warp tunnel effect...
        // Player flies towards the level tunnel.
        GameManager.CurrentState = GameManager.GameState.Paused;    // Stop the player moving during the warp effect (but not their head)

        // PlayerCamera (child of PlayerControl) is shown and hidden depending on whether the warp effect is happening:
        playerCamera.SetActive(false);
        warpTunnelEffect.SetActive(true);
        GameManager.instance.WarpScreenFaderFadeOut(1, ShowWarpFadeOutCallback);
        SoundManager.PlaySfx("WarpEngage");
    }

    void ShowWarpFadeOutCallback()
    {
        // Player has finished forward movement as the tunnel take them down the warp...
        Invoke("HideWarpTunnelEffect", 1f);
    }
    void HideWarpTunnelEffect()
    {
        // Start fade back in, the player camera...
        GameManager.instance.WarpScreenFaderFadeIn(1, HideWarpFadeInCallback);
    }

    void HideWarpFadeInCallback()
    {           
        playerCamera.SetActive(true);
        warpTunnelEffect.SetActive(false);
        GameManager.instance.ScreenFaderFadeOut(1);
        // Setting Playing lets the player move again after ShowWarpTunnelEffect paused the game.
        GameManager.CurrentState = GameManager.GameState.Playing;
        SoundManager.PlayMusic("GameLoop");
        EffectsController.instance.Reset();

        //Start the color change back for the first idle color:
        GlowEffect.GlowEffect.instance.StartRound();
    }

}
}
