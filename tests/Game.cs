[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VelnoLia.TunnelRush.Tests
{
    using System;
    using System.IO;
    using Xunit;
    using GameState = GameManager.GameState;

// Plays the scene as the host builds it, through the host's own commands, and keeps what it printed.
// The engine stand-in's state is static: the tests run one at a time, each from a fresh scene.
public abstract class Game
{
    protected StringWriter log = new StringWriter();

    protected void Start(AdvertMode advertMode = AdvertMode.Disabled, bool mobile = false)
    {
        // Redirected before the build, so lines printed while building are kept in the log too.
        Console.SetOut(log);
        SceneBuilder.Build(mobile, advertMode);
        // A fixed seed makes the drawn blocks, and so the crash times, repeat from run to run.
        UnityEngine.Random.InitState(1);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    // From the menus into a run, once the warp is over
    protected static void StartRun()
    {
        // A click one second in is taken, and four more seconds cover the warp.
        Do("wait 1", "click", "wait 4");
        Assert.Equal(GameState.Playing, State);
    }

    // Flies on until the player crashes
    protected static void Crash()
    {
        // Capped at 100 steps of 0.2 s, 20 s in all, so a run that never crashes fails the assert
        // instead of looping.
        for (int i = 0; i < 100 && State != GameState.Dead; ++i)
            Do("wait 0.2");
        Assert.Equal(GameState.Dead, State);
    }

    protected static GameState State { get { return GameManager.CurrentState; } }
    protected static PlayerControl Player { get { return GameManager.Player; } }
    protected static LevelManager Level { get { return GameManager.LevelManager; } }
    protected static HUD Hud { get { return GameManager.MenuSystem.HUD; } }
    protected static float Roll { get { return Player.transform.parent.localEulerAngles.z; } }
    protected static string Info { get { return UnityEngine.Object.FindObjectOfType<InfoPopup>().text.text; } }
    protected static bool MusicPlaying { get { return SoundManager.instance.musicSource.isPlaying; } }

    protected static bool Showing(string screen)
    {
        return GameManager.MenuSystem.GetScreen(screen).isActiveAndEnabled;
    }

    // How many blocks of a section are in the tunnel
    protected static int Blocks(int section)
    {
        // Child 0 of a section holds its blocks.
        return Level.GetComponentsInChildren<LevelSection>()[section].transform.GetChild(0).childCount;
    }
}

}
