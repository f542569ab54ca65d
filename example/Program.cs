// Plays one level as the Unity engine would: builds the hunt scene as the level's scene file holds
// it, runs its frames and delivers the player's gun hits, or with `fail` the dinosaurs' triggers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

class Program
{
    /// <summary>
    /// Every Petrolling that Dino builds, in the ten levels and the eight prefabs. Copies the game
    /// instantiates from a prefab never get into this list, so fail mode neither sets their attack
    /// nor sends their triggers.
    /// </summary>
    static readonly List<Petrolling> dinos = new List<Petrolling>();

    static int Main(string[] args)
    {
        // Anything but a whole number from 1 to 10 prints the usage and exits with 2; the range
        // matches the ten levels that Scene builds.
        if (args.Length == 0 || !int.TryParse(args[0], out int level) || level < 1 || level > 10)
        {
            System.Console.WriteLine("usage: dotnet run --project example -- LEVEL [fail]   (LEVEL from 1 to 10)");
            return 2;
        }
        bool fail = args.Length > 1 && args[1] == "fail";
        // Set before Scene, which reads it to place the spawn points.
        MenuMain.currentLevel = level;
        GamManager manager = Scene();
        GameObject player = manager.Player;
        System.Console.WriteLine("Level " + level);

        string counter = null;
        var panels = new Dictionary<string, GameObject> { ["switch-gun"] = manager.SwitchGunPanal, ["complete"] = manager.completePanel, ["fail"] = manager.FailPanel };
        var open = new HashSet<string>();
        // 120 seconds at 30 frames a second. When the complete or fail panel opens, this is cut to
        // 30 more frames, one second.
        int last = 120 * 30;
        for (int frame = 1; frame <= last; frame++)
        {
            Engine.Frame(1 / 30f);
            // Set after the first Frame, which has already run every Awake and Start.
            if (fail && frame == 1)
                dinos.ForEach(d => d.attack = true);
            if (fail)
            {
                // With no physics, touch is faked: each frame, a dinosaur within its
                // AttackingDistance sends the player trigger-stay with its BoxCollider. Dinosaurs
                // under an inactive level or the prefabs holder are skipped.
                foreach (Petrolling dino in dinos)
                    if (dino.gameObject.activeInHierarchy && Vector3.Distance(dino.transform.position, player.transform.position) <= dino.AttackingDistance)
                        player.SendMessage("OnTriggerStay", dino.GetComponent<BoxCollider>());
            }
            else if (frame % 30 == 0)
            {
                // Once a second, one Demage goes to the first active Enemy; when none is left, the
                // lookup gives null and nothing is sent.
                GameObject.FindGameObjectWithTag("Enemy")?.SendMessage("Demage");
            }
            if (manager.DinoCount.text != counter)
                System.Console.WriteLine("Counter " + (counter = manager.DinoCount.text));
            foreach (var panel in panels)
            {
                // HashSet.Add gives false for a key already there, so each panel is reported once.
                if (panel.Value.activeSelf && open.Add(panel.Key))
                {
                    System.Console.WriteLine("Panel open: " + panel.Key);
                    if (panel.Key != "switch-gun")
                        last = frame + 30;
                }
            }
        }
        System.Console.WriteLine("LevelsCompleted = " + PlayerPrefs.GetInt("LevelsCompleted"));
        return 0;
    }

    static GameObject Place(string name, GameObject parent, Vector3 position, string tag = "Untagged")
    {
        GameObject placed = new GameObject(name) { tag = tag };
        placed.transform.parent = parent?.transform;
        placed.transform.position = position;
        return placed;
    }

    // A dinosaur with its animations, collider, damage and a patrol of three waypoints of its own.
    static GameObject Dino(string name, GameObject parent, Vector3 position)
    {
        // Waypoints are offsets from the start, placed under the same parent so they share the
        // level's activity: a dinosaur at (170,0,30) patrols (180,0,30), (180,0,40) and
        // (170,0,40).
        GameObject dino = Place(name, parent, position, "Enemy");
        dino.AddComponent<Animation>();
        dino.AddComponent<BoxCollider>();
        dino.AddComponent<animationgino>().attackDemage = 50;
        Petrolling mover = dino.AddComponent<Petrolling>();
        mover.WayPoints = new[] { position + new Vector3(10, 0, 0), position + new Vector3(10, 0, 10), position + new Vector3(0, 0, 10) }
            .Select(w => Place("waypoint", parent, w)).ToArray();
        mover.MoveSpeed = 3;
        mover.AttackingDistance = 5;
        dinos.Add(mover);
        return dino;
    }

    // The hunt scene: ten levels under `level`, the player, the panels, the counter and the eight
    // dinosaur prefabs with their spawn points.
    static GamManager Scene()
    {
        GameObject player = Place("Player", null, Vector3.zero, "Player");
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.HealthBar = Place("HealthBar", null, Vector3.zero).AddComponent<Slider>();
        health.HealthBar.maxValue = 100;
        health.HealthBar.value = 100;

        GamManager manager = Place("GamManager", null, Vector3.zero).AddComponent<GamManager>();
        manager.Player = player;
        manager.level = Place("level", null, Vector3.zero);
        // Level i sits at x = 200·i and stays inactive until something activates it. Its five
        // dinosaurs stand 30 ahead on z and 15 apart on x.
        for (int i = 1; i <= 10; i++)
        {
            Vector3 spot = new Vector3(200 * i, 0, 0);
            GameObject child = Place("level " + i, manager.level, spot);
            child.SetActive(false);
            Place("playerPos", child, spot, "playerPos");
            for (int d = 0; d < 5; d++)
                Dino("dino", child, spot + new Vector3(15 * d - 30, 0, 30));
        }
        manager.completePanel = Place("completePanel", null, Vector3.zero);
        manager.FailPanel = Place("FailPanel", null, Vector3.zero);
        manager.Pusepanal = Place("Pusepanal", null, Vector3.zero);
        manager.DinoContPanal = Place("DinoContPanal", null, Vector3.zero);
        manager.SwitchGunPanal = Place("SwitchGunPanal", null, Vector3.zero);
        manager.bloodEffect = Place("bloodEffect", null, Vector3.zero);
        manager.DinoCount = Place("DinoCount", manager.DinoContPanal, Vector3.zero).AddComponent<Text>();

        GameObject prefabs = Place("prefabs", null, Vector3.zero);
        // Inactive, so the prefab dinosaurs run nothing and tag searches never find them.
        prefabs.SetActive(false);
        // Spawn points stand 30 behind the current level on z, at x offsets of 10·i − 45: from −35
        // for the first to 35 for the eighth.
        Vector3 spawn = new Vector3(200 * MenuMain.currentLevel, 0, -30);
        for (int i = 1; i <= 8; i++)
        {
            // Reflection fills the public fields dino_1 to dino_8 and pos1_dino1 to pos8_dino8;
            // GetField gives null for a name GamManager lacks, and SetValue on that null throws.
            typeof(GamManager).GetField("dino_" + i).SetValue(manager, Dino("dino_" + i, prefabs, Vector3.zero));
            typeof(GamManager).GetField("pos" + i + "_dino" + i).SetValue(manager, Place("spawn " + i, null, spawn + new Vector3(10 * i - 45, 0, 0)));
        }
        return manager;
    }
}
