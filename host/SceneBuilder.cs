/*
 * Clears the world, then creates and wires by hand every object the game's scripts reach: tunnel
 * block templates and the sections made from them, the player rig, the managers, the menus and the
 * sounds. All references are set between World.Clear and World.Load, so they are in place when
 * Load wakes the root objects. The private helpers each create one child object and hand back the
 * component the caller wires next.
 */
namespace VelnoLia.TunnelRush
{
    using System.Reflection;
    using UnityEngine;
    using UnityEngine.UI;
    using VRStandardAssets.Utils;

// Builds the game's scene in code, as the Unity scene held it, with blank placeholder art, and activates it.
// Objects are created in Unity's script execution order: the LevelManager starts before the GameManager.
public static class SceneBuilder
{
    public static void Build(bool mobile, AdvertMode advertMode)
    {
        World.Clear();
        // Set first, so it already holds when the scripts wake.
        Application.isMobilePlatform = mobile;

        // The tunnel: block prefabs (active objects under an inactive holder) and the sections built from them
        GameObject level = new GameObject("LevelManager");
        LevelManager levelManager = level.AddComponent<LevelManager>();
        GameObject prefabs = new GameObject("Prefabs");
        // The holder is inactive, so the templates under it are not active in the hierarchy:
        // World.Find, and with it Physics.SphereCast, skips their colliders, while clones keep
        // each template's own active state.
        prefabs.SetActive(false);
        Texture2D grid = new Texture2D(1, 1);
        grid.name = "Grid";
        Material material = new Material();
        material.mainTexture = grid;
        LevelBlock tunnel = Block("Tunnel", prefabs, material);
        LevelBlock tutorial = Block("Tutorial", prefabs, material);
        Child("TutorialPanel", tutorial.gameObject, new Vector3(0f, 1f, 20f)).AddComponent<PositionInTunnel>();
        LevelBlock obstacle = Block("Obstacle", prefabs, material);
        // A box centred 3 down and 25 along the 50-unit block, 8 by 5 by 2, spans x -4..4, y
        // -5.5..-0.5 and z 24..26, across the player's height of -3.
        Box(Child("Wall", obstacle.gameObject, new Vector3(0f, -3f, 25f)), new Vector3(8f, 5f, 2f));

        Section("Menus", level, 1000f, null, null, null, tunnel);
        Section("Section1", level, 4f, tutorial, Break(prefabs, material, "FASTER!"), null, obstacle);
        Texture2D neon = new Texture2D(1, 1);
        neon.name = "Neon";
        // The arguments after the parent are length, first block, last block and tunnel texture
        // override, then the blocks in between; the Menus section has no first or last block, and
        // only Section2 overrides the texture.
        Section("Section2", level, 4f, null, Break(prefabs, material, "FASTER STILL!"), neon, obstacle, tunnel);

        // The player: a steering root at the tunnel's centre, the player below it, and its camera
        GameObject root = new GameObject("SteeringRoot");
        GameObject player = Child("Player", root, new Vector3(0f, -3f, 0f));
        PlayerControl playerControl = player.AddComponent<PlayerControl>();
        GameObject camera = Child("Camera", player, Vector3.zero);
        camera.AddComponent<Camera>();
        VRInput vrInput = camera.AddComponent<VRInput>();
        Child("ScreenFade", camera, Vector3.zero).AddComponent<CanvasGroup>();
        playerControl.mainCamera = camera.transform;
        levelManager.playerCamera = camera;

        GameObject warp = new GameObject("WarpTunnelEffect");
        CanvasGroup warpScreenFade = Child("WarpScreenFade", warp, Vector3.zero).AddComponent<CanvasGroup>();
        warp.SetActive(false);
        levelManager.warpTunnelEffect = warp;

        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.advertMode = advertMode;
        gameManager.warpScreenFade = warpScreenFade;
        // m_VRInput is not public, so it is set by reflection; if GameManager has no such instance
        // field, GetField gives null and this line throws.
        typeof(GameManager).GetField("m_VRInput", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gameManager, vrInput);

        // The menus, the HUD and the message popup
        GameObject menus = new GameObject("MenuSystem");
        menus.AddComponent<MenuSystem>();
        Screen<MenuScreen>(menus, "MainMenu");
        Screen<MenuScreen>(menus, "PauseMenu");
        Screen<MenuScreen>(menus, "RestartMenu");
        HUD hud = Screen<HUD>(menus, "HUD");
        // HUD.Update writes this Text each frame, and Program.Status reads it back while the HUD
        // shows.
        hud.text = hud.gameObject.AddComponent<Text>();
        GameObject popup = Child("InfoPopup", menus, Vector3.zero);
        popup.AddComponent<InfoPopup>().text = popup.AddComponent<Text>();

        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.sfxSource = sound.gameObject.AddComponent<AudioSource>();
        // SoundManager finds clips by these names; a name not listed here makes FindClip return
        // null.
        string[] clips = { "IntroLoop", "GameLoop", "ButtonPress", "Pause", "Explosion", "WarpEngage" };
        sound.clips = new AudioClip[clips.Length];
        for (int i = 0; i < clips.Length; ++i)
        {
            sound.clips[i] = new AudioClip();
            sound.clips[i].name = clips[i];
        }

        GameObject effects = new GameObject("Effects");
        effects.AddComponent<EffectsController>();
        // The class and its namespace share the name GlowEffect, hence the doubled name.
        effects.AddComponent<GlowEffect.GlowEffect>();

        World.Load();
    }

    static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = localPosition;
        return child;
    }

    // A tunnel block 50 units long
    static LevelBlock Block(string name, GameObject prefabs, Material material)
    {
        GameObject block = Child(name, prefabs, Vector3.zero);
        Mesh mesh = new Mesh();
        // Bounds centred 25 along z with size 50 span z 0..50 from the block's origin and -5..5
        // across, 10 units wide.
        mesh.bounds = new Bounds(new Vector3(0f, 0f, 25f), new Vector3(10f, 10f, 50f));
        block.AddComponent<MeshFilter>().sharedMesh = mesh;
        block.AddComponent<MeshRenderer>().sharedMaterial = material;
        return block.AddComponent<LevelBlock>();
    }

    static void Box(GameObject holder, Vector3 size)
    {
        holder.AddComponent<BoxCollider>().size = size;
    }

    // A block with a gate across the whole tunnel that ends the section
    static LevelBlock Break(GameObject prefabs, Material material, string message)
    {
        LevelBlock block = Block("SectionBreak", prefabs, material);
        GameObject gate = Child("Gate", block.gameObject, new Vector3(0f, 0f, 25f));
        gate.layer = LayerMask.NameToLayer("Interactable");
        // A 20 by 20 gate is twice the 10 by 10 tunnel, so the player meets it wherever they
        // steer.
        Box(gate, new Vector3(20f, 20f, 1f));
        SectionBreak sectionBreak = gate.AddComponent<SectionBreak>();
        sectionBreak.message = message;
        sectionBreak.increaseFactor = 1.5f;
        return block;
    }

    static void Section(string name, GameObject level, float length, LevelBlock first, LevelBlock last, Texture2D texture, params LevelBlock[] blocks)
    {
        LevelSection section = Child(name, level, Vector3.zero).AddComponent<LevelSection>();
        section.sectionLength = length;
        section.firstBlock = first;
        section.lastBlock = last;
        section.overrrideTunnelTexture = texture;
        section.blocks = blocks;
    }

    // A hidden screen with its CanvasGroup
    static T Screen<T>(GameObject menus, string name) where T : Component, new()
    {
        GameObject screen = Child(name, menus, Vector3.zero);
        screen.AddComponent<CanvasGroup>();
        screen.SetActive(false);
        return screen.AddComponent<T>();
    }
}

}
