using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes on the stand-in engine and runs the example's commands.
/// </summary>
static class Play
{
    static StringWriter log;

    /// <summary>A launch: INTRO with fresh objects, over the prefs file where one is named.</summary>
    public static void Start(string prefsFile = null)
    {
        Host.Reset();
        Scenes.Register();
        log = new StringWriter();
        Console.SetOut(log);
        Host.OpenPrefs(prefsFile);
        Host.LoadScene("INTRO");
    }

    /// <summary>A launch that chooses the level on the map after setup has changed the saved player.</summary>
    public static void Level(int index, Action<PlayerDB> setup = null)
    {
        Start();
        setup?.Invoke(Player);
        PlayerBaseManager.Instance.SaveData();
        Do("Data GoToTargetScene", "wait 0.1", "Level" + (index + 1) + " OnPointerDown", "wait 0.1");
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    /// <summary>The n-th shop tile, from 1, as the example's "CharacterTile#n".</summary>
    public static ItemCharacter Tile(int n) =>
        Host.Live().Where(g => g.name == "CharacterTile" && g.activeInHierarchy).ElementAt(n - 1).GetComponent<ItemCharacter>();

    public static PlayerDB Player => PlayerBaseManager.Instance.playerInfo;

    /// <summary>The active object of that name, else the first of any.</summary>
    public static GameObject Find(string name) => GameObject.Find(name) ?? Host.FindAny(name);

    public static GameObject Child(string parent, string name)
    {
        var t = Find(parent).transform;
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).name == name) return t.GetChild(i).gameObject;
        }
        return null;
    }

    public static Vector3 Hero => Find("Hero").transform.position;
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static bool Enabled(string name) => Get<Button>(name).interactable;

    /// <summary>What the stand-ins printed since the last call.</summary>
    public static string Printed()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }
}
