// Test harness: the game as Main joins it (the main scene's builder handed to the player), in simulated time,
// on a fresh copy of the databases in its own persistentDataPath.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game
{
    public readonly Player Player;
    public readonly StringWriter Log = new StringWriter();
    public readonly string SaveDirectory;
    readonly string home;

    /// <summary>Starts a new player's game; prepare may change the save (SQL on DataInGame.db) before the start.</summary>
    public Game(params string[] prepareSave) : this(Path.Combine(Path.GetTempPath(), "farm-tests", Guid.NewGuid().ToString("N")), prepareSave) { }

    /// <summary>Starts again on the save and preferences that an earlier game left.</summary>
    public Game(Game previous) : this(previous.home, new string[0]) { }

    Game(string home, string[] prepareSave)
    {
        this.home = home;
        // This is set before persistentDataPath is read, so the save and preferences land under
        // home and each new game starts fresh.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        SaveDirectory = Application.persistentDataPath;
        // The raw database is copied only when there is SQL to run. File.Copy throws if a save
        // already exists, so Game(previous), which passes none, never copies.
        if (prepareSave.Length > 0)
        {
            string save = Path.Combine(SaveDirectory, "DataInGame.db");
            File.Copy(Path.Combine(Application.dataPath, "Raw", "DataInGame.db"), save);
            using (var db = new SQLiteConnection(save))
                foreach (string sql in prepareSave) db.Execute(sql);
        }
        // A fixed seed makes random rolls, such as the shop items, repeat from run to run.
        UnityEngine.Random.InitState(7);
        Player = new Player(MainScene.Build, false, Log);
        Player.Start();
        // One simulated second lets the scene start before the first command.
        Do("wait 1");
    }

    /// <summary>Plays touch-screen commands, one a line.</summary>
    public Game Do(params string[] commands)
    {
        // One string may hold several commands split by '\n'.
        foreach (string line in commands.SelectMany(c => c.Split('\n'))) Player.Execute(line);
        return this;
    }

    /// <summary>What the screen shows: every active Text as "path: text".</summary>
    public string Screen()
    {
        // Only the part of the log that PrintScreen writes is returned.
        var before = Log.ToString().Length;
        Player.PrintScreen();
        return Log.ToString().Substring(before);
    }

    public static DataManager Data => DataManager.Instance;
    public static int Gold => DataManager.Instance.Getstorage().GOLD;
    public static int Gem => DataManager.Instance.Getstorage().GEM;
    public static int Stock(string id) => DataManager.Instance.GetCenterstorage(id).Current;
    public static bool Shown(string name) => Player.Find(name) != null;

    /// <summary>Rows of the saved game (after a save) read back from the file.</summary>
    public T[] Saved<T>() where T : new()
    {
        // This reads the file, not DataManager, so only what the game actually saved shows.
        using (var db = new SQLiteConnection(Path.Combine(SaveDirectory, "DataInGame.db")))
            return db.Table<T>().ToArray();
    }
}
