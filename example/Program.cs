// The host example: does the engine's part that Unity would do. It holds the four scenes in build
// order, creates each scene's objects when it loads (art is blank placeholders), runs the engine
// stand-in's frame loop, and turns typed commands into what a player does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Keys the show command prints; each is read through GetInt, so a key never saved prints as 0.
    /// </summary>
    static readonly string[] Prefs = { "Sound", "TotalCoins", "HighestLevelA1", "SelectLevel", "VehicleSelection",
        "VehicleSel1", "VehicleSel2", "VehicleSel3", "VehicleSel4", "VehicleSel5", "TotalTime" };

    /// <summary>
    /// Frames run only inside a wait command, so the game stands still between typed lines; the
    /// loop ends at end of input or once Application.Quit sets Engine.Quit.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Start()
    {
        // The array order is the build order: Application.LoadLevel(2) queues Scenes[2], Gameplay,
        // which Engine.Load runs after clearing the last scene's objects, Invokes and coroutines.
        Engine.Scenes = new Action[] { Splash, Menu, Gameplay, Result };
        Engine.Quit = false;
        Engine.Load(0);
    }

    /// <summary>call script.method | touch a b | part a b | wait seconds | show</summary>
    public static void Command(string line)
    {
        // Runs of spaces are dropped, so only the word count decides the form; a form with the
        // wrong count falls through to unknown command.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The target must split on the dot into exactly two parts: mainUI.Play gives script mainUI
        // and handler Play, while a.b.c is an unknown command.
        if (words[0] == "call" && words.Length == 2 && words[1].Split('.') is { Length: 2 } tap)
        {
            // Scripts() includes hidden objects, so a handler on an inactive panel can still be
            // called; GetMethod without flags finds only public methods, so a private handler
            // reports no handler.
            var script = Engine.Scripts().FirstOrDefault(s => s.GetType().Name == tap[0]);
            if (script == null) Console.WriteLine("no script " + tap[0] + " in this scene");
            else if (script.GetType().GetMethod(tap[1]) == null) Console.WriteLine("no handler " + words[1]);
            else Engine.Call(script, tap[1]);
        }
        else if ((words[0] == "touch" || words[0] == "part") && words.Length == 3)
        {
            // Both lists are copied first because a handler may create objects and change
            // Engine.Objects mid-loop; on a 45-tile level, touch Tractor FieldTile makes 45 calls.
            foreach (var a in Active(words[1]).ToList())
                foreach (var b in Active(words[2]).ToList())
                    Engine.Touch(a, b, words[0] == "touch");
        }
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            Engine.Run(seconds);
        else if (words[0] == "show")
        {
            Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
            // Names of active objects with repeats collapsed: 45 active field tiles print once as
            // FieldTile x45.
            Console.WriteLine("active: " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy).GroupBy(o => o.name)
                .Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
            foreach (var text in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>()).Where(t => t != null))
                Console.WriteLine(text.gameObject.name + ": " + text.text);
            Console.WriteLine("prefs: " + string.Join(", ", Prefs.Select(key => key + "=" + PlayerPrefs.GetInt(key))));
        }
        else Console.WriteLine("unknown command: " + line);
    }

    static IEnumerable<GameObject> Active(string name) => Engine.Objects.Where(o => o.name == name && o.activeInHierarchy);

    static void Splash()
    {
        Add<SplashScript>("Splash");
    }

    static void Menu()
    {
        Add<AudioSource>("bg_music");
        Add<AudioSource>("click");
        Add<Canvas>("Canvas");
        Add<Transform>("loading");
        var menu = Add<mainUI>("mainUI");
        var levels = Add<level_selection>("LevelSelection");
        var garage = Add<vehicle_selection>("VehicleSelection");
        garage.gameObject.AddComponent<Canvas>();
        // One chained assignment points the level-selection references of all three scripts at the
        // same panel object; the next line does the same for the garage.
        menu.levelSelection = levels.level_sel = garage.lev_Sel = levels.gameObject;
        levels.vehicle_sel = garage.veh_Sel = garage.gameObject;
        levels.left = Add<Button>("left", levels.gameObject).gameObject;
        levels.right = Add<Button>("right", levels.gameObject).gameObject;
        garage.left = Add<Button>("left", garage.gameObject).gameObject;
        garage.right = Add<Button>("right", garage.gameObject).gameObject;
        Add<Text>("Coin_text", garage.gameObject);
        Add<Text>("coin_value", garage.gameObject);
        Add<AdManager>("AdManager", garage.gameObject);
        Add<Rotate_Car>("Showroom", garage.gameObject);
        // Fill creates the objects the scripts name in their still-empty fields, which the lines
        // below then look up.
        Fill();
        // GameObject.Find sees only active objects, so this has to run before the two panels are
        // hidden below.
        GameObject.Find("rewarded").SetActive(false);
        foreach (var car in garage.vehicle.Skip(1)) car.SetActive(false);
        levels.gameObject.SetActive(false);
        garage.gameObject.SetActive(false);
    }

    static void Gameplay()
    {
        var level = Add<level_handelling>("ScriptExecuter");
        level.gameObject.AddComponent<GamePlayer>();
        level.gameObject.AddComponent<PlayUI>().useSteer = true;
        Add<Canvas>("RCCCanvas");
        Add<AudioSource>("Bg");
        Add<Text>("Time");
        // Tagged Player so GameObject.FindGameObjectWithTag finds it and the field and crop tiles
        // count its touches.
        level.vehicle = Add<RCCCarControllerV2>("Tractor").gameObject;
        level.vehicle.tag = "Player";
        level.vehicle.AddComponent<Rigidbody>();
        var fillButton = Add<Transform>("waterbtn").gameObject;
        fillButton.SetActive(false);
        level.vehicle.AddComponent<waterfillTrigger>().FillWaterBtn = fillButton;
        // Two material slots; at level start the tests expect slot 1 to hold one of the five
        // materials made next.
        Add<MeshRenderer>("Tractor_mat", level.vehicle).materials = new[] { new Material(), new Material() };
        level.availableMaterial = Enumerable.Range(0, 5).Select(i => new Material()).ToArray();
        level.trolley = Add<Rigidbody>("trolley").gameObject;
        level.trolley.AddComponent<ConfigurableJoint>();
        level.trolley.AddComponent<RCCTruckTrailer>().enabled = false;
        Add<CapsuleCollider>("connectorTrigger");
        Add<CapsuleCollider>("PlougherTrigger");
        Fill();
        // Level i uses index i-1 of each per-level array, and its positions carry the level
        // number: level 6 starts at (6,0,0) with its end camera at (0,6,0).
        for (int i = 1; i <= 10; i++)
        {
            var objects = level.level[i - 1];
            level.vehicle_pos[i - 1].transform.position = new Vector3(i, 0, 0);
            level.EndPointCamPos[i - 1].transform.position = new Vector3(0, i, 0);
            string connector = i == 9 ? "HarvestConnector" : "Connector";
            Add<Transform>(connector, objects).gameObject.tag = connector;
            if (i == 3 || i == 7) Add<Transform>("Market", objects).gameObject.tag = "Market";
            if (i == 5) Add<Transform>("Water", objects).gameObject.tag = "Water";
            // Tile count: level 9 gets 700 crops, levels 2, 4, 6 and 8 get 45 field tiles each,
            // and the rest, level 10 included, none.
            for (int n = 0; n < (i == 9 ? 700 : i % 2 == 0 && i < 10 ? 45 : 0); n++)
                Add<Transform>(i == 9 ? "Crop" : "FieldTile", objects).gameObject.AddComponent(i == 9 ? typeof(cropfield) : typeof(FieldHandelling));
        }
    }

    static void Result()
    {
        Add<level_end>("level_end");
        Add<AudioSource>("Bg");
        Add<AudioSource>("Click");
        Add<Text>("CashEarned");
        Add<Text>("TotalCash");
        Fill();
    }

    /// <summary>A new object of that name, under the parent if one is given, with that component.</summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        // The constructor already adds a Transform, so Add<Transform> returns that one instead of
        // a second.
        return obj.GetComponent<T>() ?? obj.AddComponent<T>();
    }

    /// <summary>
    /// Fills each script's still-empty GameObject and component fields with the scene's object of
    /// the field's name, or a new one under the script's object (arrays: name1, name2, ...).
    /// </summary>
    static void Fill()
    {
        // Only public instance fields still null are filled, so values the scene builders set
        // beforehand are kept.
        foreach (var script in Engine.Scripts())
            foreach (var field in script.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null))
            {
                if (field.FieldType == typeof(GameObject))
                    field.SetValue(script, Named(field.Name, script.gameObject));
                else if (field.FieldType == typeof(GameObject[]))
                    field.SetValue(script, Enumerable.Range(1, field.Name == "pages" ? 3 : field.Name == "vehicle" ? 5 : 10)
                        .Select(i => Named(field.Name + i, script.gameObject)).ToArray());
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                    field.SetValue(script, Named(field.Name, script.gameObject).AddComponent(field.FieldType));
            }
    }

    /// <summary>
    /// Any object of that name counts, hidden or not, the first made winning; only when none exists
    /// is a new one made under the script's object.
    /// </summary>
    static GameObject Named(string name, GameObject parent) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? Add<Transform>(name, parent).gameObject;
}
