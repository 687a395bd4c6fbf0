/*
 * Tests game rules by driving a running game through the helpers Start, StartRun, Crash and Do,
 * which takes text commands such as "wait", "tilt", "steer" and "continue", then checking the
 * state, the log text and the level geometry. Generate starts a section, asks it for blocks one at
 * a time and returns their names, so a test can compare block order. Tests that set
 * Advertisement.isInitialized to false set it back in a finally block, so a failed step does not
 * leave the flag off.
 */
namespace VelnoLia.TunnelRush.Tests
{
    using UnityEngine;
    using UnityEngine.Advertisements;
    using Xunit;
    using GameState = GameManager.GameState;

// The rules and branches that the jobs rest on
public class RuleTests : Game
{
    static string[] Generate(LevelSection section, int count)
    {
        string[] names = new string[count];
        section.StartSection();
        for (int i = 0; i < count; ++i)
        {
            // The section must report completion only after the requested count, not before.
            Assert.False(section.IsSectionCompleted());
            LevelBlock block = section.GenerateBlock(0f);
            // Each block's roll must be a multiple of 45 degrees, checked to two decimal places.
            Assert.Equal(0f, block.transform.localEulerAngles.z % 45f, 2);
            names[i] = block.gameObject.name;
        }
        Assert.True(section.IsSectionCompleted());
        return names;
    }

    [Fact]
    public void SectionsPlaceTheirFirstAndLastBlocksAroundRandomMiddleBlocks()
    {
        Start();
        Do("wait 0.02");
        LevelSection[] sections = Level.GetComponentsInChildren<LevelSection>();
        Assert.Equal(new string[] { "Tutorial", "Obstacle", "Obstacle", "Obstacle", "Obstacle", "SectionBreak" }, Generate(sections[1], 6));

        // Middle blocks are random, so names from three rounds are joined before checking that
        // both kinds appear.
        string middle = string.Empty;
        for (int round = 0; round < 3; ++round)
        {
            string[] names = Generate(sections[2], 5);
            Assert.Equal("SectionBreak", names[4]);
            middle += string.Join(",", names, 0, 4) + ",";
        }
        Assert.Contains("Obstacle", middle);
        Assert.Contains("Tunnel", middle);
        Assert.DoesNotContain("SectionBreak", middle);
    }

    [Fact]
    public void TheBendMovesTowardsThePlayerWithTheDistanceFlown()
    {
        Start();
        Do("wait 0.02");
        // At a distance of minus TotalDistance, the sideways offset is the full BendAmplitude.
        Assert.Equal(Level.BendAmplitude, Level.CalcOffset(-Level.TotalDistance).x, 4);
        Vector3 ahead = Level.CalcOffset(20f);
        Do("wait 1");
        // After one second, the camera reaches the offset worked out 20 units ahead.
        Assert.Equal(ahead.x, Level.CameraOffset.x, 3);
        Assert.Equal(ahead.y, Level.CameraOffset.y, 3);
    }

    static float Turn(string tilt)
    {
        Do(tilt, "wait 0.1");
        float before = Roll;
        Do("wait 0.5");
        // Wraps the change into the range -180 to 180. For example, going from 350 to 10 gives (10
        // - 350 + 540) % 360 - 180 = 20.
        return (Roll - before + 540f) % 360f - 180f;
    }

    [Fact]
    public void OnAMobileHeadsetHeadRollSteersUpToItsCap()
    {
        Start(AdvertMode.Disabled, true);
        StartRun();
        Player.isInvincible = true;
        Do("steer 1");
        Assert.Equal(0f, Turn("tilt 0"), 1);
        // A tilt of 10 turns by -20, and a tilt of 24 by -48. A tilt of 40 stays at -48, and a
        // tilt of 340 gives 40.
        Assert.Equal(-20f, Turn("tilt 10"), 1);
        Assert.Equal(-48f, Turn("tilt 24"), 1);
        Assert.Equal(-48f, Turn("tilt 40"), 1);
        Assert.Equal(40f, Turn("tilt 340"), 1);
    }

    [Fact]
    public void ContinueRevivesOnlyWithARewardedAdvertWatchedInWatchToContinueMode()
    {
        // With the default Start, continue neither revives nor shows an advert.
        Start();
        StartRun();
        Crash();
        Do("wait 3", "continue");
        Assert.Equal(GameState.Ended, State);
        Assert.DoesNotContain("Advert shown", log.ToString());

        Start(AdvertMode.WatchToContinue);
        StartRun();
        Crash();
        Do("wait 3");
        // While adverts are not initialised, continue leaves the game ended.
        Advertisement.isInitialized = false;
        try
        {
            Do("continue");
        }
        finally
        {
            Advertisement.isInitialized = true;
        }
        Assert.Equal(GameState.Ended, State);

        // Once the flag is set back, continue shows a rewarded video and play resumes.
        Do("continue", "wait 1");
        Assert.Contains("Advert shown: rewardedVideo", log.ToString());
        Assert.Equal(GameState.Playing, State);
        Assert.True(Hud.isActiveAndEnabled);
        Assert.False(Showing("RestartMenu"));
        Assert.True(MusicPlaying);
    }

    [Fact]
    public void AdvertsNotSetUpLogTheErrorAndFallBackToDisabled()
    {
        Advertisement.isInitialized = false;
        try
        {
            Start(AdvertMode.Simple);
            Do("wait 0.02");
        }
        finally
        {
            Advertisement.isInitialized = true;
        }
        // In Simple mode, adverts that are not set up log an error and switch the mode to
        // Disabled.
        Assert.Contains("Error: Unity Adverts set up is not complete", log.ToString());
        Assert.Equal(AdvertMode.Disabled, GameManager.AdvertMode);
    }
}

}
