using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the player host starts it, in a fresh data folder, driven by the host's
/// typed commands. The engine and the game keep static state, so every run first puts the game's
/// statics back as a new process has them.
/// </summary>
public sealed class Game
{
    public readonly string Data;
    Host host;

    public Game(string data = null)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "tanks-test-" + Guid.NewGuid().ToString("N"));
        Restart();
    }

    /// <summary>Starts the program again on the same data folder, as a new process would.</summary>
    public void Restart()
    {
        const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        typeof(GameManager).GetField("_selectedTank", statics).SetValue(null, null);
        typeof(GameManager).GetField("_selectedLevel", statics).SetValue(null, null);
        GameManager.IsInitialized = false;
        GameManager.ThereState = GameManager.StateWindows.SelectLevel;
        GameManager.LastLevelResult = null;
        typeof(SkillsManager).GetField("selectedSkill", statics).SetValue(null, null);
        SkillsManager.sellSkillText = string.Empty;
        // The saved levels read last and the level container's selection and zone progress.
        typeof(GameManager.SaveData).GetField("LevelComplite", statics).SetValue(null, null);
        LevelsContainer.I.SelectedZone = LevelsContainer.I.SelectedLevelId = 0;
        foreach (ZoneBox zone in LevelsContainer.I.Zones)
            zone.Progress = -1;
        host = new Host();
        Host.Start(Data);
    }

    /// <summary>Runs the commands and returns what they printed, one line each.</summary>
    public string Do(params string[] commands)
    {
        var sb = new StringBuilder();
        foreach (string command in commands)
            sb.AppendLine(host.Execute(command));
        return sb.ToString();
    }

    /// <summary>The rest of the first `name: ...` line that `show` prints.</summary>
    public string Shown(string name)
    {
        string prefix = name + ": ";
        return Do("show").Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(prefix))
            .Select(l => l.Substring(prefix.Length)).FirstOrDefault();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>Closes the language window and waits for the curtain to open on the map.</summary>
    public Game PastLanguage()
    {
        Do("click SetLanguage en", "click SelectLang", "wait 4");
        return this;
    }

    /// <summary>From the map: picks the k-th level marker, then Play, and waits for the battle.</summary>
    public Game Play(int level = 0)
    {
        Do($"tap LevelDrawler {level}", "wait 3", "click PlayButton", "wait 4");
        Assert.Equal("Level" + (level + 1), Application.loadedLevelName);
        return this;
    }
}
