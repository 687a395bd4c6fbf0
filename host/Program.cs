/*
 * Parses the switches, builds the scene, optionally seeds the random numbers, then runs each line
 * of standard input as a command, printing Status after it, until input ends. Only wait, click and
 * space advance the world through World.Step; steer, tilt, menu and continue change state without
 * a frame, so their effect first shows at the next stepping command.
 */
namespace VelnoLia.TunnelRush
{
    using System;
    using System.Globalization;
    using UnityEngine;

// The console host: does Unity's part for the game. It builds the scene, then runs the frames and turns
// typed commands, one a line, into the player's input; after each command it prints a status line.
//   dotnet run --project host -- [--mobile] [--adverts Disabled|Simple|WatchToContinue] [--seed N]
public static class Program
{
    public static void Main(string[] args)
    {
        int adverts = Array.IndexOf(args, "--adverts");
        int seed = Array.IndexOf(args, "--seed");
        // Each switch's value is the argument right after it; Enum.Parse accepts only the exact
        // AdvertMode names and throws on any other.
        SceneBuilder.Build(Array.IndexOf(args, "--mobile") >= 0,
            adverts >= 0 ? (AdvertMode)Enum.Parse(typeof(AdvertMode), args[adverts + 1]) : AdvertMode.Disabled);
        // Seeded after Build has woken the scene, so only numbers drawn from here on follow the
        // seed.
        if (seed >= 0)
            UnityEngine.Random.InitState(int.Parse(args[seed + 1]));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Status());
        }
    }

    // One typed command
    public static void Run(string line)
    {
        string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : line;
        float value = 0f;
        // A value counts only as the second of exactly two words, parsed with the invariant
        // culture, so '0.5' works under any locale.
        bool hasValue = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);

        if (command == "wait" && hasValue)
        {
            // Seconds become a rounded frame count at the fixed 0.02 frame time: 'wait 1' runs 50
            // frames, while 'wait 0.01' gives 0.5, which Math.Round takes to the even 0, so
            // nothing runs.
            for (int frames = (int)Math.Round(value / Time.deltaTime); frames > 0; --frames)
                World.Step();
        }
        else if (command == "click" || command == "space")
        {
            // The release is seen only by this one Step, which clears it at its end.
            Input.Release(command == "click" ? "Fire1" : KeyCode.Space.ToString());
            World.Step();
        }
        else if (command == "steer" && hasValue)
            Input.SetAxis("Horizontal", value);
        else if (command == "tilt" && hasValue)
            GameManager.Player.mainCamera.localEulerAngles = new Vector3(0f, 0f, value);
        else if (command == "menu")
            GameManager.instance.OnShowMainMenu();
        else if (command == "continue")
            GameManager.instance.ContinueWithAdvert();
        else
            Console.WriteLine("Unknown command: " + line);
    }

    public static string Status()
    {
        MenuSystem menus = GameManager.MenuSystem;
        string screens = string.Empty;
        foreach (string name in new string[] { "MainMenu", "PauseMenu", "RestartMenu" })
        {
            if (menus.GetScreen(name).isActiveAndEnabled)
                screens += (screens.Length > 0 ? "," : string.Empty) + name;
        }
        AudioSource music = SoundManager.instance.musicSource;

        return string.Format(CultureInfo.InvariantCulture,
            "t={0:F2} state={1} distance={2:F0} record={3:F0} speed={4:F0} roll={5:F0} screens={6} hud=\"{7}\" info=\"{8}\" music={9} {10}",
            Time.time, GameManager.CurrentState, GameManager.LevelManager.TotalDistance, GameManager.RecordDistance,
            GameManager.Player.Speed, GameManager.Player.transform.parent.localEulerAngles.z,
            screens.Length > 0 ? screens : "-", menus.HUD.isActiveAndEnabled ? menus.HUD.text.text : string.Empty,
            UnityEngine.Object.FindObjectOfType<InfoPopup>().text.text,
            music.clip != null ? music.clip.name : "-", music.isPlaying ? "playing" : "paused");
    }
}

}
