using System.Linq;
using UnityEngine;
using Xunit;

// GamManager: the level, its kill target, waves, panels and buttons.
public class LevelTests : Hunt
{
    static void Kills(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerHealth.instance.Count();
        Run(1 / 30f);
    }

    int Logged(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    [Fact]
    public void LevelStarts()
    {
        GamManager manager = Level(3);

        Assert.True(manager.level.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(manager.level.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(new Vector3(3, 0, 0), manager.Player.transform.position);
        Assert.False(manager.completePanel.activeSelf || manager.FailPanel.activeSelf || manager.Pusepanal.activeSelf || manager.SwitchGunPanal.activeSelf);
        Assert.Equal("0 / 7", manager.DinoCount.text);
    }

    [Fact]
    public void Level9SecondWaveIsItsOwn()
    {
        Level(9);

        Kills(2);
        Assert.Equal("dino_1 dino_2 dino_4", Spawned());
        Run(25.1f);
        Assert.Equal("dino_1 dino_1 dino_2 dino_2 dino_4 dino_4", Spawned());
    }

    [Fact]
    public void BloodShowsAndHides()
    {
        GamManager manager = Level(1);
        manager.bloodEffect.SetActive(false);

        manager.BloodTrue();
        Assert.True(manager.bloodEffect.activeSelf);
        PlayerHealth.instance.effect();
        Assert.False(manager.bloodEffect.activeSelf);
    }
}
