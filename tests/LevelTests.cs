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
}
