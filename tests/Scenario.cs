using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's state is static and shared, as in one running game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a save folder of its own and plays through the host's commands.</summary>
public abstract class Scenario : IDisposable
{
    protected Scenario() => Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    public void Dispose() => Directory.Delete(Application.persistentDataPath, true);

    protected static void Run(params string[] lines) => Array.ForEach(lines, Host.Run);

    protected static string Output(params string[] lines)
    {
        var before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Run(lines); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }

    /// <summary>Starts the host, saves the difficulty if one is given, and plays the game scene's first frame.</summary>
    protected static void Play(int? dificultad = null)
    {
        Host.Start();
        if (dificultad is int value)
        {
            var config = Config();
            config.PiedrasDificultad = value;
            Save(config, "ConfigData");
        }
        Run("click StartB", "6");
    }

    protected static ConfigData Config() => SaveLoadSystemData.LoadData<ConfigData>("ConfigData");
    protected static int BestScore() => SaveLoadSystemData.LoadData<GameData>("GameData").HightScore;
    protected static void Save<T>(T data, string name) => SaveLoadSystemData.SaveData(data, name);
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<TextMeshProUGUI>(name).text;
    protected static Transform[] Rocks() => Enumerable.Range(0, Find("Obstaculos").transform.childCount).Select(Find("Obstaculos").transform.GetChild).ToArray();
    protected static Transform Player => Find("Player").transform;
    protected static Transform Snake => Find("Serpiente").transform;

    /// <summary>Puts the rock at the given distance ahead of the player and every other rock far away.</summary>
    protected static Transform RockAhead(float distance)
    {
        var rocks = Rocks();
        for (int i = 0; i < rocks.Length; i++) rocks[i].position = new Vector3(Player.position.x + (i == 0 ? distance : 60 + 5 * i), -2, 0);
        return rocks[0];
    }
}
