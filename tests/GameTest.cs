using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run of the host example: no saved prefs, the statics the scripts and
/// ad stand-ins keep through a run cleared, the log collected.
/// </summary>
public abstract class GameTest
{
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        mainUI.is_music = mainUI.isNotShowAdd = false;
        mainUI.banner = mainUI.inter = null;
        level_handelling.IsComplete = false;
        Player.TaskNo = 0;
        NoAds(typeof(Advertisement), typeof(admob.Admob));
        Engine.Log = Log.Add;
        Host.Start();
    }

    /// <summary>Clears what these ad stand-ins hold: nothing is initialised or loaded.</summary>
    protected static void NoAds(params System.Type[] sdks)
    {
        foreach (var sdk in sdks)
            foreach (var field in sdk.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                field.SetValue(null, null);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Command(command);
    }

    /// <summary>Loads the scene with these saved prefs, as if the last scene had loaded it.</summary>
    protected static void Load(int scene, params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Engine.Load(scene);
    }

    /// <summary>Plays the level from its start until the player has control.</summary>
    protected static void Level(int level)
    {
        Load(2, ("SelectLevel", level));
        Do("wait 8.1");
    }

    /// <summary>The menu's level-selection panel, opened from the main menu.</summary>
    protected static void LevelSelection(params (string key, int value)[] prefs)
    {
        Load(1, prefs);
        Do("wait 3.1", "call mainUI.Play", "wait 0.1");
    }

    /// <summary>The garage, opened from level selection.</summary>
    protected static void Garage(params (string key, int value)[] prefs)
    {
        LevelSelection(prefs);
        Do("call level_selection.Garage", "wait 0.1");
    }

    protected static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
    protected static bool Shown(string name) => Obj(name).activeInHierarchy;
    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
    protected static T Script<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static int Scene => SceneManager.GetActiveScene().buildIndex;
    protected static GameObject Tractor => GameObject.FindGameObjectWithTag("Player");
}
