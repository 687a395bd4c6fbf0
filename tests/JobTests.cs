/*
 * Each test builds a fresh scene through Start, drives it with the host's commands ("wait",
 * "click", "steer", "space", "menu") through Do, and checks the game state, the printed log,
 * shader globals, screen visibility and the blocks in each section. StartRun and Crash bring a run
 * to the Playing or Dead state. Most tests that watch timing, steering or sections make the player
 * invincible after StartRun, so that an obstacle cannot end the run while they check.
 */
namespace VelnoLia.TunnelRush.Tests
{
    using UnityEngine;
    using Xunit;
    using GameState = GameManager.GameState;

// One test a job of the game, played from the host's scene and commands
public class JobTests : Game
{
    [Fact]
    public void StartUpFadesInToTheMainMenuOverTheDriftingBackdrop()
    {
        Start();
        // The fade is checked midway, so this range depends on when it starts and how long it
        // lasts. By 1.1 s ScreenFade must be gone and the main menu shown.
        Do("wait 0.4");
        Assert.InRange(GameObject.Find("ScreenFade").GetComponent<CanvasGroup>().alpha, 0.5f, 0.7f);
        Assert.False(Showing("MainMenu"));

        Do("wait 0.7");
        Assert.Null(GameObject.Find("ScreenFade"));
        Assert.True(Showing("MainMenu"));
        Assert.Equal(GameState.InMenus, State);
        Assert.Contains("Sound: IntroLoop (loop)", log.ToString());
        // The backdrop moves TotalDistance even in the menus. This value, checked to two decimals,
        // changes if the menu drift speed or the start-up timing changes.
        Assert.Equal(22f, Level.TotalDistance, 2);
        // Only section 0 is built in the menus. Once a run is playing, this reverses, as checked
        // below.
        Assert.True(Blocks(0) > 0 && Blocks(1) == 0);
    }

    [Fact]
    public void ClickInTheMenusStartsARunThroughTheWarp()
    {
        Start();
        Do("wait 1", "click");
        Assert.Equal(GameState.Starting, State);

        // During the warp the state reads Paused, not Starting.
        Do("wait 1");
        Assert.Equal(GameState.Paused, State);
        Assert.False(Showing("MainMenu"));
        Assert.True(Level.warpTunnelEffect.activeSelf);
        Assert.Contains("Sound: WarpEngage", log.ToString());

        Do("wait 4");
        Assert.Equal(GameState.Playing, State);
        Assert.False(Level.warpTunnelEffect.activeSelf);
        Assert.Contains("Sound: GameLoop (loop)", log.ToString());
        Assert.Equal(EffectsController.instance.levelColors[0], Shader.GetGlobalColor("_GlowColor"));
        Assert.True(Blocks(0) == 0 && Blocks(1) > 0);
    }

    [Fact]
    public void TunnelIsBuiltAheadThroughTheSectionsAndWrapsToTheFirstMainSection()
    {
        Start();
        StartRun();
        Player.isInvincible = true;
        Assert.True(RenderSettings.fog);
        // The blocks are later required to stay between -100 and 550 on z, just beyond this fog
        // end.
        Assert.Equal(500f, RenderSettings.fogEndDistance);
        Assert.Equal(Level.TotalDistance, Shader.GetGlobalFloat("_ZOffset"));
        Assert.Equal(Level.CameraOffset.x, Shader.GetGlobalVector("_CameraOffset").x);

        Do("wait 6");
        Assert.True(Blocks(2) > 0);
        foreach (MeshRenderer block in Level.GetComponentsInChildren<LevelSection>()[2].GetComponentsInChildren<MeshRenderer>())
            Assert.Equal("Neon", block.sharedMaterial.mainTexture.name);

        // After about ten seconds of play, the tunnel is back to section 1 with section 0 empty,
        // and the speed multiplier has reached 2.
        Do("wait 4");
        Assert.True(Blocks(0) == 0 && Blocks(1) > 0);
        Assert.Equal(2f, Player.SpeedMultiplier);
        foreach (LevelBlock block in Level.GetComponentsInChildren<LevelBlock>())
            Assert.InRange(block.transform.position.z, -100f, 550f);
    }

    [Fact]
    public void SpeedBuildsUpAndTheAxisSteersUnlessPaused()
    {
        Start();
        Do("wait 1", "click", "wait 1");
        Assert.InRange(Player.Speed, 28f, 38f);
        Do("wait 3");
        Assert.InRange(Player.Speed, 57f, 63f);

        Player.isInvincible = true;
        Do("steer 1", "wait 0.5");
        // Holding steer 1 for 0.5 s rolls about 46 degrees. After space pauses the game, the
        // reversed steer must leave that roll unchanged.
        Assert.InRange(Roll, 44f, 48f);
        Do("steer -1", "space", "wait 0.5");
        Assert.InRange(Roll, 44f, 48f);
    }

    [Fact]
    public void ObstacleCrashesThePlayer()
    {
        Start();
        StartRun();
        Crash();
        Assert.Contains("Sound: Explosion", log.ToString());
        Assert.Equal(0f, Player.Speed);
        Assert.True(GameObject.Find("ScreenFade").GetComponent<CanvasGroup>().alpha > 0.5f);
    }

    [Fact]
    public void FlyingThroughASectionBreakResumesTheTunnelFaster()
    {
        Start();
        StartRun();
        Player.isInvincible = true;
        Do("wait 1");
        // One second into the run the player is in a section break: generation is off and section
        // 2 is still empty.
        Assert.False(Level.EnableGeneration);
        Assert.Equal(0, Blocks(2));

        // The loop waits at most 5 s for the multiplier to leave 1, which marks the end of the
        // break.
        for (int i = 0; i < 50 && Player.SpeedMultiplier == 1f; ++i)
            Do("wait 0.1");
        Assert.Equal(1.5f, Player.SpeedMultiplier);
        Assert.True(Blocks(2) > 0);
        Assert.Equal("FASTER!", Info);
        // The wait equals GlowEffect's default fadeTime, so the fade to the level 1 colour must be
        // complete.
        Do("wait 1");
        Assert.Equal(EffectsController.instance.levelColors[1], Shader.GetGlobalColor("_GlowColor"));
    }

    [Fact]
    public void GameOverSavesTheRecordAndAClickRestartsOnceEnded()
    {
        Start();
        StartRun();
        Crash();
        Assert.Equal(Level.TotalDistance, GameManager.RecordDistance);
        // Half a second after the crash, the HUD and music are off but the restart menu is not up
        // yet.
        Do("wait 0.5");
        Assert.False(Hud.isActiveAndEnabled);
        Assert.False(MusicPlaying);
        Assert.False(Showing("RestartMenu"));

        // The first click only opens the restart menu and the state stays Dead. Only the second
        // click starts a new run.
        Do("wait 1", "click");
        Assert.True(Showing("RestartMenu"));
        Assert.Equal(GameState.Dead, State);
        Do("wait 1", "click");
        Assert.Equal(GameState.Starting, State);
        Do("wait 4");
        Assert.Equal(GameState.Playing, State);
    }

    [Fact]
    public void SpaceOrAClickPausesEverythingAndAClickResumes()
    {
        Start();
        StartRun();
        Player.isInvincible = true;
        Do("space", "steer 1", "wait 1");
        Assert.Equal(GameState.Paused, State);
        Assert.True(Showing("PauseMenu"));
        Assert.False(MusicPlaying);
        float distance = Level.TotalDistance;
        Vector3 panel = Object.FindObjectOfType<PositionInTunnel>().transform.position;
        Do("wait 1");
        Assert.Equal(distance, Level.TotalDistance);
        // The game pauses before steer 1 has any effect, so the roll stays 0 and the tunnel panel
        // does not move.
        Assert.Equal(0f, Roll);
        Assert.Equal(panel.y, Object.FindObjectOfType<PositionInTunnel>().transform.position.y);

        Do("click", "wait 0.5");
        Assert.Equal(GameState.Playing, State);
        Assert.False(Showing("PauseMenu"));
        Assert.True(MusicPlaying);
        // Steer 1 is still held, so play rolls on at once after the click resumes.
        Assert.True(Roll > 0f);
        Do("click");
        Assert.Equal(GameState.Paused, State);
    }

    [Fact]
    public void PassingTheOldRecordShowsNewRecordOnce()
    {
        Start();
        // The record is set below the distance an early run reaches, so passing it raises the
        // popup. The record must then follow the distance live.
        GameManager.RecordDistance = 30f;
        StartRun();
        Do("wait 1");
        Assert.Equal("NEW RECORD!", Info);
        Assert.Contains("NEW RECORD", Hud.text.text);
        Assert.Equal(Level.TotalDistance, GameManager.RecordDistance);
        Do("wait 2");
        Assert.Equal(string.Empty, Info);
    }

    [Fact]
    public void HudShowsTheDistanceAndTheRecord()
    {
        Start();
        GameManager.RecordDistance = 5000f;
        StartRun();
        Do("wait 1");
        Assert.Equal("Distance " + Level.TotalDistance.ToString("F0") + "m  Record 5000m", Hud.text.text);
    }

    [Fact]
    public void MainMenuButtonGoesBackToTheMenus()
    {
        Start();
        StartRun();
        Do("space", "menu", "wait 2");
        Assert.Equal(GameState.InMenus, State);
        Assert.True(Showing("MainMenu"));
        Assert.False(Showing("PauseMenu"));
        Assert.False(Hud.isActiveAndEnabled);
        Assert.Equal("IntroLoop", SoundManager.instance.musicSource.clip.name);
        Assert.True(Blocks(0) > 0 && Blocks(1) == 0);
    }

    [Fact]
    public void SimpleAdvertsShowEveryNumRunsBetweenAdvertsDeaths()
    {
        Start(AdvertMode.Simple);
        StartRun();
        Crash();
        // No advert follows the first death. One is printed only after the second.
        Do("wait 3");
        Assert.DoesNotContain("Advert shown", log.ToString());

        Do("click", "wait 4");
        Crash();
        Do("wait 3");
        Assert.Contains("Advert shown", log.ToString());
    }

    [Fact]
    public void TutorialPanelFollowsTheBendOfTheTunnel()
    {
        Start();
        StartRun();
        Transform panel = Object.FindObjectOfType<PositionInTunnel>().transform;
        // The panel's offset equals the tunnel's bend at its z, relative to the camera. It sits 1
        // above that bend on y.
        Vector3 bend = Level.CalcOffset(panel.position.z) - Level.CameraOffset;
        Assert.NotEqual(0f, bend.x);
        Assert.Equal(bend.x, panel.position.x, 4);
        Assert.Equal(1f + bend.y, panel.position.y, 4);
    }
}

}
