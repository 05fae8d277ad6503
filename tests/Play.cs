using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes on a temporary copy of the data folder.
public abstract class Play : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own folder and no file it
    /// writes can reach another test.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("trench").FullName;

    protected Play()
    {
        var assets = Path.Combine(AppContext.BaseDirectory, "Assets");
        foreach (var file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(folder, "Assets", Path.GetRelativePath(assets, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        // Set before any scene opens, because Write, Read and the game's own data files all
        // resolve against this path.
        Application.dataPath = Path.Combine(folder, "Assets");
    }

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// Outputs are joined in command order, so a final "look" comes after whatever the earlier
    /// commands printed.
    /// </summary>
    protected static string Run(params string[] commands) => string.Concat(commands.Select(Program.Run));
    protected static void Open(string scene) => Program.Start(scene);
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static void Write(string file, string text) => File.WriteAllText(Path.Combine(Application.dataPath, file), text);
    protected static string Read(string file) => File.ReadAllText(Path.Combine(Application.dataPath, file));

    protected EnemyMaker maker;

    // A level without its letters (their scripts' own "no letter"), and without enemy waves unless asked.
    protected MouseCheck Battle(string scene = "UK - Level1", bool waves = false)
    {
        Open(scene);
        // Cleared straight after Open, before any frame runs, because a level's first letter opens
        // about a second in.
        Find<Tipsletter>("Tipsletter").pathText = "";
        Find<SoliderLetter>("SoliderLetter").pathText = "";
        maker = Find<EnemyMaker>("EnemyMaker");
        // The maker stays stored even when inactive, because Enemy() takes its prefabs from
        // EnemyList.
        maker.gameObject.SetActive(waves);
        return Find<MouseCheck>("GameManager");
    }

    /// <summary>
    /// Names must match exactly, so instantiated prefabs carry the "(Clone)" suffix.
    /// </summary>
    protected static T[] All<T>(string name) => Engine.Live().Where(g => g.name == name).Select(g => g.GetComponent<T>()).ToArray();

    // An enemy of the level's EnemyList, put where a wave would bring it.
    protected Soldier Enemy(int kind, float x, float y) =>
        UnityEngine.Object.Instantiate(maker.EnemyList[kind], new Vector3(x, y, 0), Quaternion.identity).GetComponent<Soldier>();

    protected static string Click(string name)
    {
        var pixel = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
        // Invariant formatting keeps the dot as decimal separator under any culture, so 744.5
        // never turns into "744,5".
        return Run(FormattableString.Invariant($"click {pixel.x} {pixel.y}"));
    }

    // Runs frames until the condition holds, for at most the given seconds of game time.
    protected static bool Until(Func<bool> condition, float seconds)
    {
        // Counted at 60 frames per game second, so 0.3f allows 18 frames, each checked before it
        // runs.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            if (condition()) return true;
            Engine.Frame();
        }
        // The last frame gets a check of its own.
        return condition();
    }
}
