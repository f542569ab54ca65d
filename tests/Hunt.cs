using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's state is static: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the engine's part for the tests: each test starts from an ended scene, with the console
// captured in log.
public class Hunt
{
    protected readonly StringWriter log = new StringWriter();

    public Hunt()
    {
        Application.LoadLevel(0);
        Time.timeScale = 1;
        Input.touches = new Touch[0];
        System.Console.SetOut(log);
    }

    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < seconds * 30 - 0.5f; frame++)
            Engine.Frame(1 / 30f);
    }

    protected static GameObject Make(string name, Vector3 position = default, GameObject parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = position;
        made.transform.parent = parent?.transform;
        return made;
    }

    protected static PlayerHealth Player(Vector3 position = default)
    {
        GameObject player = Make("Player", position, tag: "Player");
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.HealthBar = player.AddComponent<Slider>();
        health.HealthBar.maxValue = 100;
        health.HealthBar.value = 100;
        return health;
    }

    // The scene GamManager expects: the ten levels under `level`, each with its playerPos spot,
    // the player, the panels, the counter and the eight dinosaur prefabs, tagged by name.
    protected static GamManager Level(int number, int gun = 0)
    {
        MenuMain.currentLevel = number;
        MenuMain.SelectedGun = gun;
        GamManager manager = Make("GamManager").AddComponent<GamManager>();
        manager.level = Make("level");
        for (int i = 1; i <= 10; i++)
        {
            GameObject level = Make("level " + i, parent: manager.level);
            level.SetActive(false);
            Make("spot", new Vector3(i, 0, 0), level, "playerPos");
        }
        manager.Player = Player().gameObject;
        manager.completePanel = Make("complete");
        manager.FailPanel = Make("fail");
        manager.Pusepanal = Make("pause");
        manager.DinoContPanal = Make("counter");
        manager.SwitchGunPanal = Make("switch gun");
        manager.bloodEffect = Make("blood");
        manager.DinoCount = Make("count").AddComponent<Text>();
        GameObject prefabs = Make("prefabs");
        prefabs.SetActive(false);
        for (int i = 1; i <= 8; i++)
        {
            typeof(GamManager).GetField("dino_" + i).SetValue(manager, Make("dino_" + i, parent: prefabs, tag: "dino_" + i));
            typeof(GamManager).GetField("pos" + i + "_dino" + i).SetValue(manager, Make("pos" + i, new Vector3(10 * i, 0, 5)));
        }
        Run(1 / 30f);
        return manager;
    }

    // How many copies of each prefab, as "dino_1 dino_1 dino_3".
    protected static string Spawned() =>
        string.Join(" ", Enumerable.Range(1, 8).SelectMany(i => GameObject.FindGameObjectsWithTag("dino_" + i)).Select(d => d.name));

    // A dinosaur whose animationgino plays its clips.
    protected static GameObject Animated(Vector3 position)
    {
        GameObject dino = Make("dino", position);
        dino.AddComponent<Animation>();
        dino.AddComponent<animationgino>().attackDemage = 50;
        return dino;
    }

    // A dinosaur as the level holds it: tagged Enemy, with a BoxCollider and Petrolling.
    protected static Petrolling Dino(Vector3 position, params Vector3[] waypoints)
    {
        GameObject dino = Animated(position);
        dino.tag = "Enemy";
        dino.AddComponent<BoxCollider>();
        Petrolling mover = dino.AddComponent<Petrolling>();
        mover.WayPoints = (waypoints.Length > 0 ? waypoints : new[] { position, position, position }).Select(w => Make("waypoint", w)).ToArray();
        mover.MoveSpeed = 5;
        mover.AttackingDistance = 5;
        return mover;
    }

    // A gun's bullet entering the dinosaur's trigger.
    protected static void Hit(Component dino) => dino.gameObject.SendMessage("OnTriggerEnter", Make("bullet", tag: "shootDino").AddComponent<BoxCollider>());

    // Runs frames and lists what read gives after each, each change once.
    protected static List<T> Watch<T>(float seconds, System.Func<T> read)
    {
        List<T> seen = new List<T>();
        for (int frame = 0; frame < seconds * 30; frame++)
        {
            Engine.Frame(1 / 30f);
            T now = read();
            if (seen.Count == 0 || !Equals(seen[^1], now))
                seen.Add(now);
        }
        return seen;
    }

    protected static List<string> Clips(Component dino, float seconds) =>
        Watch(seconds, () => new[] { "walk", "run", "eat", "die", "idle" }.FirstOrDefault(dino.GetComponent<Animation>().IsPlaying));

    // The points come within reach of, in turn.
    protected static List<int> Visits(Transform mover, Vector3[] points, float within, float seconds) =>
        Watch(seconds, () => System.Array.FindIndex(points, p => Vector3.Distance(mover.position, p) <= within + 0.01f)).Where(i => i >= 0).ToList();
}
