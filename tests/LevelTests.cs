/*
 * Drives a GamManager through whole levels in simulated time and checks what it shows, spawns,
 * logs and saves. Each test builds a level with Level, advances the clock with Run and feeds kills
 * through PlayerHealth.instance.Count. It then reads back the panels, the DinoCount text, spawned
 * tags, PlayerPrefs and lines written to the shared log. Timings are checked by stepping just
 * under and then just over a threshold, so a 6 second delay is asserted as Run(5.9f) followed by
 * Run(0.2f).
 */
using System.Linq;
using UnityEngine;
using Xunit;

// GamManager: the level, its kill target, waves, panels and buttons.
public class LevelTests : Hunt
{
    /// <summary>
    /// Registers count kills at once, then runs a single frame at 30 frames per second so the
    /// manager can react to the new total before the caller asserts.
    /// </summary>
    static void Kills(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerHealth.instance.Count();
        Run(1 / 30f);
    }

    /// <summary>
    /// Counts log lines equal to line after trailing whitespace is trimmed, so a trailing carriage
    /// return still matches, while partial matches are never counted.
    /// </summary>
    int Logged(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    [Fact]
    public void LevelStarts()
    {
        GamManager manager = Level(3);

        Assert.True(manager.level.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(manager.level.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(new Vector3(3, 0, 0), manager.Player.transform.position);
        Assert.False(manager.completePanel.activeSelf || manager.FailPanel.activeSelf || manager.Pusepanal.activeSelf || manager.SwitchGunPanal.activeSelf);
        // The counter reads kills over target, and level 3's target of 7 agrees with the
        // ProgressRule data.
        Assert.Equal("0 / 7", manager.DinoCount.text);
    }

    [Fact]
    public void KillsCompleteTheLevel()
    {
        // Progress is reset to 0 so that the write of 1 on completion can be seen.
        PlayerPrefs.SetInt("LevelsCompleted", 0);
        GamManager manager = Level(1);

        Kills(5);
        Assert.Equal("5 / 5", manager.DinoCount.text);
        // The complete panel waits about 6 seconds after the final kill: it is still hidden at 5.9
        // s and shown by 6.1 s.
        Run(5.9f);
        Assert.False(manager.completePanel.activeSelf);
        Run(0.2f);
        Assert.True(manager.completePanel.activeSelf);
        Assert.False(manager.DinoContPanal.activeSelf);
        // Exactly one completion ad line after many frames shows that the completion path ran once
        // rather than every frame.
        Assert.Equal(1, Logged("Ad: level complete"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsCompleted"));
    }

    // Progress does not rise on a level already completed; levels 5 and 10 write theirs, and level
    // 5 never lowers it.
    [Theory]
    [InlineData(3, 7, 3, 3)]
    [InlineData(5, 5, 0, 5)]
    [InlineData(5, 5, 8, 8)]
    [InlineData(10, 11, 0, 10)]
    public void ProgressRule(int level, int target, int before, int after)
    {
        PlayerPrefs.SetInt("LevelsCompleted", before);
        Level(level);
        // Only one frame runs after the last kill, so progress must already be saved long before
        // the 6 second complete panel.
        Kills(target);
        Assert.Equal(after, PlayerPrefs.GetInt("LevelsCompleted"));
    }

    [Fact]
    public void Level2SpawnsTwoWaves()
    {
        GamManager manager = Level(2);

        // After two kills, the first wave of dino_3, dino_5 and dino_6 is present.
        Kills(2);
        Assert.Equal("dino_3 dino_5 dino_6", Spawned());
        Assert.Equal(manager.pos5_dino5.transform.position, GameObject.FindGameObjectWithTag("dino_5").transform.position);
        // The second wave follows 25 seconds later: nothing new appears at 24.9 s, and a second
        // copy of each tag exists by 25.1 s.
        Run(24.9f);
        Assert.Equal("dino_3 dino_5 dino_6", Spawned());
        Run(0.2f);
        Assert.Equal("dino_3 dino_3 dino_5 dino_5 dino_6 dino_6", Spawned());
        // A further kill and 30 more seconds bring no third wave.
        Kills(1);
        Run(30);
        Assert.Equal("dino_3 dino_3 dino_5 dino_5 dino_6 dino_6", Spawned());
    }

    [Fact]
    public void Level9SecondWaveIsItsOwn()
    {
        Level(9);

        // Level 9 uses its own tags, dino_1, dino_2 and dino_4, for both waves.
        Kills(2);
        Assert.Equal("dino_1 dino_2 dino_4", Spawned());
        Run(25.1f);
        Assert.Equal("dino_1 dino_1 dino_2 dino_2 dino_4 dino_4", Spawned());
    }

    [Fact]
    public void DeathFailsTheLevel()
    {
        GamManager manager = Level(1);

        // A die value of 1 marks the player dead, and the fail panel follows about 4 seconds
        // later.
        PlayerHealth.instance.die = 1;
        Run(3.9f);
        Assert.False(manager.FailPanel.activeSelf);
        Run(0.2f);
        Assert.True(manager.FailPanel.activeSelf);
        Assert.Equal(1, Logged("Ad: level failed"));
        // Kills made after failing must not raise the complete panel, even past its 6 second
        // delay.
        Kills(5);
        Run(7);
        Assert.False(manager.completePanel.activeSelf);
    }

    [Fact]
    public void CompletedLevelCannotFail()
    {
        GamManager manager = Level(1);

        // Reaching the target first means a later death keeps the complete panel up and logs no
        // fail ad.
        Kills(5);
        PlayerHealth.instance.die = 1;
        Run(7);
        Assert.True(manager.completePanel.activeSelf);
        Assert.False(manager.FailPanel.activeSelf);
        Assert.Equal(0, Logged("Ad: level failed"));
    }

    [Fact]
    public void SwitchGunNoticePauseAndResume()
    {
        GamManager manager = Level(3, gun: 0);

        manager.Puse();
        Assert.True(manager.Pusepanal.activeSelf);
        Assert.False(manager.DinoContPanal.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Logged("Ad: pause"));
        // The 5 seconds spent paused at timeScale 0 do not count; after Resume the gun-0 notice
        // still needs 3 more seconds of scaled time.
        Run(5);
        Assert.False(manager.SwitchGunPanal.activeSelf);
        manager.Resume();
        Assert.False(manager.Pusepanal.activeSelf);
        Assert.True(manager.DinoContPanal.activeSelf);
        Run(2.9f);
        Assert.False(manager.SwitchGunPanal.activeSelf);
        Run(0.2f);
        Assert.True(manager.SwitchGunPanal.activeSelf);
        // Showing the notice logs one interstitial ad, and GunNotice then hides it.
        Assert.Equal(1, Logged("Ad: interstitial"));
        manager.GunNotice();
        Assert.False(manager.SwitchGunPanal.activeSelf);
    }

    [Fact]
    public void SceneButtons()
    {
        // Loading scene 2 first makes it the current level, so Restart's reload is the second
        // LoadLevel 2 line.
        Application.LoadLevel(2);
        GamManager manager = Level(1);
        manager.Restart();
        // The reload destroys the manager, and Unity's overloaded == reports a destroyed object as
        // null.
        Assert.True(manager == null);
        Assert.Equal(2, Logged("LoadLevel 2"));

        manager = Level(1);
        manager.next();
        Assert.True(GamManager.isNext);
        Assert.Equal(1, Application.loadedLevel);

        manager = Level(1);
        manager.completePanel.SetActive(true);
        manager.FailPanel.SetActive(true);
        // Log counts build up over the whole test, so the LoadLevel 1 count includes next's load,
        // and the interstitial count covers every one logged since the test began.
        manager.Home();
        Assert.False(manager.completePanel.activeSelf || manager.FailPanel.activeSelf);
        Assert.Equal(2, Logged("LoadLevel 1"));
        Assert.Equal(3, Logged("Ad: interstitial"));

        manager.RateUs();
        Assert.Equal(1, Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.dinohunter"));
    }

    [Fact]
    public void BloodShowsAndHides()
    {
        GamManager manager = Level(1);
        // The effect is turned off first so that BloodTrue's activation can be seen;
        // PlayerHealth.effect then turns it back off.
        manager.bloodEffect.SetActive(false);

        manager.BloodTrue();
        Assert.True(manager.bloodEffect.activeSelf);
        PlayerHealth.instance.effect();
        Assert.False(manager.bloodEffect.activeSelf);
    }
}
