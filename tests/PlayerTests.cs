/*
 * Exercises player-side components one at a time: PlayerHealth taking damage from an enemy in
 * contact, TerrainContact reacting to colliders by tag, TouchController tracking a press, and
 * Touch_Custom turning the camera from touch drag or mouse axes. Unity messages are delivered with
 * SendMessage, frames are advanced through Engine.Frame or Run, and Input.touches and Input.axes
 * are set directly as fake input.
 */
using UnityEngine;
using Xunit;

// The player's side: health, the terrain alert and the touch controls.
public class PlayerTests : Hunt
{
    /// <summary>
    /// Sends one OnTriggerStay per frame at 30 fps; the minus 0.5 rounds to the nearest frame
    /// count, so 1 s gives 30 frames, 0.2 s gives 6 and 3.9 s gives 117.
    /// </summary>
    static void Stay(PlayerHealth player, Component enemy, float seconds)
    {
        for (int frame = 0; frame < seconds * 30 - 0.5f; frame++)
        {
            Engine.Frame(1 / 30f);
            player.gameObject.SendMessage("OnTriggerStay", enemy.GetComponent<BoxCollider>());
        }
    }

    [Fact]
    public void AttackingEnemyDrainsHealth()
    {
        PlayerHealth player = Player();
        Petrolling enemy = Dino(new Vector3(0, 0, 2));
        Stay(player, enemy, 1);
        // Contact alone does no damage while the enemy's attack flag is off.
        Assert.Equal(100, player.HealthBar.value);

        enemy.attack = true;
        Stay(player, enemy, 1);
        // With attack on, health falls about 20 per second, from 100 to 80 over 30 frames; the
        // range absorbs float drift.
        Assert.InRange(player.HealthBar.value, 79.9f, 80.1f);
        // Another 3.9 s leaves health near 2 and the player alive, while 0.2 s more passes zero
        // and sets die.
        Stay(player, enemy, 3.9f);
        Assert.Equal(0, player.die);
        Stay(player, enemy, 0.2f);
        Assert.True(player.die >= 1);
    }

    [Fact]
    public void ShellAlertsTerrain()
    {
        TerrainContact terrain = Make("terrain").AddComponent<TerrainContact>();
        Run(1 / 30f);

        // A collider tagged Enemy is ignored, and only the shell tag raises the alert.
        terrain.gameObject.SendMessage("OnTriggerEnter", Make("rock", tag: "Enemy").AddComponent<BoxCollider>());
        Assert.False(terrain.alert);
        terrain.gameObject.SendMessage("OnTriggerEnter", Make("shell", tag: "shell").AddComponent<BoxCollider>());
        Assert.True(terrain.alert);
    }

    [Fact]
    public void TouchpadPress()
    {
        TouchController pad = Make("pad").AddComponent<TouchController>();
        // With three touches present, a press sets touchVal to 2 and a release resets it to 0.
        Input.touches = new Touch[3];

        pad.gameObject.SendMessage("OnPress", true);
        Assert.True(pad.canTouch);
        Assert.Equal(2, pad.touchVal);
        pad.gameObject.SendMessage("OnPress", false);
        Assert.False(pad.canTouch);
        Assert.Equal(0, pad.touchVal);
    }

    [Fact]
    public void DragTurnsTheCamera()
    {
        Transform camera = Make("camera").transform;
        camera.gameObject.AddComponent<Touch_Custom>();
        // A vertical touch delta of 3 pitches the camera to -1 degree after one frame.
        Input.touches = new[] { new Touch { deltaPosition = new Vector2(0, 3) } };

        Run(1 / 30f);
        Assert.InRange(Vector3.Distance(camera.rotation * Vector3.forward, Quaternion.Euler(-1, 0, 0) * Vector3.forward), 0, 0.001f);
        // Ten seconds of the same drag leave the pitch at -80 degrees, where it is clamped.
        Run(10);
        Assert.InRange(Vector3.Distance(camera.rotation * Vector3.forward, Quaternion.Euler(-80, 0, 0) * Vector3.forward), 0, 0.001f);

        Input.touches = new Touch[0];
        // With no touches, Mouse X of 3 adds 1 degree of yaw and keeps the clamped pitch; the axes
        // are cleared so no input lingers.
        Input.axes["Mouse X"] = 3;
        Run(1 / 30f);
        Input.axes.Clear();
        Assert.InRange(Vector3.Distance(camera.rotation * Vector3.forward, Quaternion.Euler(-80, 1, 0) * Vector3.forward), 0, 0.001f);
    }
}
