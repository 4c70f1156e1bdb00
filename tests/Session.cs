using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// One run of the start (example/), with HOME at a folder of its own unless one is handed on.
public class Session
{
    public readonly string Home;
    public readonly List<string> Lines = new List<string>();

    public Session(string home = null)
    {
        Home = home ?? Directory.CreateTempSubdirectory("archery").FullName;
        Environment.SetEnvironmentVariable("HOME", Home);
        Lines.AddRange(Host.Start());
    }

    public List<string> Run(params string[] commands)
    {
        List<string> output = new List<string>();
        foreach (string command in commands) output.AddRange(Host.Run(command));
        Lines.AddRange(output);
        return output;
    }

    public string Show(string field) => Run("show " + field).First(l => l.StartsWith(field + " = ")).Substring(field.Length + 3);

    public string Pref(string key) => Run("prefs").FirstOrDefault(l => l.StartsWith(key + " = "))?.Substring(key.Length + 3);

    // Equips a bow, opens the level from the menu's level panel and presses Play.
    public void StartLevel(int level)
    {
        UnityEngine.PlayerPrefs.SetInt("unlocklevel", level - 1);
        Run("call MenuController.Equip_Bow_Btn 1", "call MenuController.Level_Btn " + level, "wait 2.5", "call ControllerArcade.StartPlay");
    }

    // Draws for 1.2 s, releases, and the arrow enters what.
    public List<string> Shoot(string what) => Run("shoot 0.1 -0.05", "hit " + what, "wait 2");
}
