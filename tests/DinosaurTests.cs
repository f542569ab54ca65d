/*
 * Drives each dinosaur behaviour through the Hunt helpers. A test builds a small scene, sends the
 * messages the game would get (Demage, a shootDino bullet's OnTriggerEnter, OnCollisionEnter) and
 * runs frames with Run, Clips or Visits. It then checks the clips played, the positions reached,
 * the tags and what was destroyed. Run advances in frames of 1/30 second, so times here round to
 * whole frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The dinosaurs: damage and death, the four movers and the bomb fragments.
public class DinosaurTests : Hunt
{
    [Fact]
    public void DamageKillsTheDinosaur()
    {
        Player(new Vector3(0, 0, 50));
        Petrolling dino = Dino(Vector3.zero);
        // One frame first, so Awake and Start have run before any message.
        Run(1 / 30f);
        Animation animation = dino.GetComponent<Animation>();

        foreach (var (message, clip) in new[] { ("Walk", "walk"), ("Run", "run"), ("Fire", "eat"), ("die", "die"), ("Idle", "idle") })
        {
            dino.gameObject.SendMessage(message);
            Assert.True(animation.IsPlaying(clip), message);
        }
        // Two hits kill. After the first, the dinosaur is still an Enemy; the second plays die,
        // untags it, turns its collider off and raises PlayerHealth's counter to 1.
        dino.gameObject.SendMessage("Demage");
        Assert.Equal("Enemy", dino.tag);
        dino.gameObject.SendMessage("Demage");
        Assert.True(animation.IsPlaying("die"));
        Assert.Equal("Untagged", dino.tag);
        Assert.False(dino.GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, PlayerHealth.instance.counter);
        Run(1 / 30f);
        Assert.True(dino.GetComponent<Petrolling>() == null);
        // About 6.83 s after the kill (205 frames) the object is still there; 6 frames later, at
        // about 7.03 s, it is gone.
        Run(6.8f);
        Assert.False(animation == null);
        Run(0.2f);
        Assert.True(animation == null);
    }

    [Fact]
    public void PetrollingPatrolsThenChases()
    {
        Player(new Vector3(0, 0, -50));
        Vector3[] waypoints = { new Vector3(20, 0, 0), new Vector3(20, 0, 20), new Vector3(0, 0, 20) };
        Petrolling dino = Dino(Vector3.zero, waypoints);
        dino.MoveSpeed = 10;

        // With a reach of 4 and a MoveSpeed of 10 over 10 seconds, the dinosaur reaches the three
        // waypoints in order and comes back to the first.
        Assert.Equal(new[] { 0, 1, 2, 0 }, Visits(dino.transform, waypoints, 4, 10).Take(4));
        dino.attack = true;
        Run(0.5f);
        float distance = Vector3.Distance(dino.transform.position, dino.final_Target.position);
        Run(1);
        // Once attacking, it closes 20 units in one second, then runs, eats and stops 4.3 to 5
        // away, inside AttackingDistance.
        Assert.InRange(distance - Vector3.Distance(dino.transform.position, dino.final_Target.position), 19.9f, 20.1f);
        Assert.Equal(new[] { "run", "eat" }, Clips(dino, 10));
        Assert.InRange(Vector3.Distance(dino.transform.position, dino.final_Target.position), 4.3f, 5);
    }

    [Fact]
    public void TwoPointPatrol()
    {
        GameObject walker = Make("walker");
        Animation animation = walker.AddComponent<Animation>();
        petrolling mover = walker.AddComponent<petrolling>();
        mover.target1 = Make("target1", new Vector3(0, 0, 1.5f));
        mover.target2 = Make("target2", new Vector3(0, 0, -1.5f));

        float low = 0, high = 0;
        // Over 200 frames the walker swings only between z = 0.5 and −0.5, though its targets are
        // at ±1.5, moving 0.01 a frame.
        for (int frame = 0; frame < 200; frame++)
        {
            Run(1 / 30f);
            low = System.Math.Min(low, walker.transform.position.z);
            high = System.Math.Max(high, walker.transform.position.z);
        }
        Assert.True(animation.IsPlaying("walk"));
        Assert.InRange(high, 0.49f, 0.51f);
        Assert.InRange(low, -0.51f, -0.49f);
        float z = walker.transform.position.z;
        Run(1 / 30f);
        Assert.InRange(System.Math.Abs(walker.transform.position.z - z), 0.0099f, 0.0101f);

        // fire is static, so setting it switches every petrolling to run, here at 0.05 a frame.
        petrolling.fire = true;
        z = walker.transform.position.z;
        Run(1 / 30f);
        Assert.True(animation.IsPlaying("run"));
        Assert.InRange(System.Math.Abs(walker.transform.position.z - z), 0.0499f, 0.0501f);
    }

    static TrifficControl Charger(Vector3[] waypoints)
    {
        TrifficControl dino = Animated(Vector3.zero).AddComponent<TrifficControl>();
        dino.waypoints = System.Array.ConvertAll(waypoints, w => Make("waypoint", w));
        dino.Player = Player(new Vector3(0, 0, -40)).gameObject;
        return dino;
    }

    [Fact]
    public void TrifficControlWalksAndCharges()
    {
        Vector3[] waypoints = { new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) };
        TrifficControl dino = Charger(waypoints);

        // With a reach of 1 over 12 seconds, it visits the three waypoints in order and returns to
        // the first.
        Assert.Equal(new[] { 0, 1, 2, 0 }, Visits(dino.transform, waypoints, 1, 12).Take(4));
        Hit(dino);
        Assert.Equal(new[] { "run", "eat", "walk" }, Clips(dino, 10));
        // Seven bullets kill it. After the first it charges, eats and walks again, and after the
        // sixth it is still alive. The seventh plays die, and it stops moving.
        for (int hit = 2; hit <= 6; hit++)
            Hit(dino);
        Assert.False(dino.GetComponent<Animation>().IsPlaying("die"));
        Hit(dino);
        Vector3 dead = dino.transform.position;
        Assert.Equal(new[] { "die" }, Clips(dino, 1));
        Assert.Equal(dead, dino.transform.position);
    }

    [Fact]
    public void OnlyTwoHitsCharge()
    {
        TrifficControl dino = Charger(new[] { new Vector3(10, 0, 0), new Vector3(0, 0, 10) });
        Run(1 / 30f);

        // Only the first two hits start a charge. Each round puts the player 40 units behind,
        // hits, and checks the first clip; the third gives walk. Between rounds the player stands
        // on the dinosaur for 0.1 s.
        for (int hit = 1; hit <= 3; hit++)
        {
            dino.Player.transform.position = dino.transform.position + new Vector3(0, 0, -40);
            Hit(dino);
            Assert.Equal(hit <= 2 ? "run" : "walk", Clips(dino, 0.5f)[0]);
            dino.Player.transform.position = dino.transform.position;
            Run(0.1f);
        }
    }

    [Fact]
    public void DinomoveChasesWhenShot()
    {
        GameObject dino = Animated(Vector3.zero);
        dinomove mover = dino.AddComponent<dinomove>();
        mover.player = Make("player", new Vector3(0, 0, 20));

        Assert.Equal(new[] { "walk" }, Clips(mover, 1));
        Assert.Equal(Vector3.zero, dino.transform.position);
        Hit(mover);
        Assert.Equal(new[] { "run", "eat" }, Clips(mover, 5));
        Assert.InRange(Vector3.Distance(dino.transform.position, mover.player.transform.position), 1.8f, 2);
        // Four hits in all kill it; once dead, it plays die and no longer follows the player when
        // the player moves.
        for (int hit = 2; hit <= 4; hit++)
            Hit(mover);
        Vector3 stopped = dino.transform.position;
        mover.player.transform.position = new Vector3(0, 0, 40);
        Assert.Equal(new[] { "die" }, Clips(mover, 1));
        Assert.Equal(stopped, dino.transform.position);
    }

    [Fact]
    public void BombFragmentFliesAndExplodes()
    {
        GameObject prefabs = Make("prefabs");
        prefabs.SetActive(false);
        BombFragment fragment = Make("fragment").AddComponent<BombFragment>();
        fragment.gameObject.AddComponent<BoxCollider>();
        fragment.explosion = Make("explosion", parent: prefabs, tag: "explosion");
        // The copy's explosion is cleared, so only the first fragment can leave one.
        BombFragment other = Object.Instantiate(fragment.gameObject).GetComponent<BombFragment>();
        other.explosion = null;

        Run(1);
        // After one second the fragment is 5 units out from the origin along its own forward, and
        // the two copies point different ways.
        Assert.InRange(Vector3.Distance(fragment.transform.position, fragment.transform.rotation * Vector3.forward * 5), 0, 0.01f);
        Assert.NotEqual(fragment.transform.rotation * Vector3.forward, other.transform.rotation * Vector3.forward);

        // Hitting another fragment destroys nothing and makes no explosion; the prefab explosion
        // sits under an inactive holder, so the tag search does not see it.
        fragment.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = other.GetComponent<BoxCollider>() });
        Run(1 / 30f);
        Assert.False(fragment == null);
        Assert.Null(GameObject.FindGameObjectWithTag("explosion"));

        Collision hit = new Collision { collider = Make("rock").AddComponent<BoxCollider>(), contacts = new[] { new ContactPoint { point = new Vector3(1, 2, 3) } } };
        // Hitting anything else destroys both fragments, but only the first makes an explosion,
        // placed at the contact point.
        fragment.gameObject.SendMessage("OnCollisionEnter", hit);
        other.gameObject.SendMessage("OnCollisionEnter", hit);
        Run(1 / 30f);
        Assert.True(fragment == null && other == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("explosion"));
        Assert.Equal(new Vector3(1, 2, 3), GameObject.FindGameObjectWithTag("explosion").transform.position);
    }
}
