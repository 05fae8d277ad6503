using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes on a temporary copy of the data folder.
public abstract class Play : IDisposable
{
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
        Application.dataPath = Path.Combine(folder, "Assets");
    }

    public void Dispose() => Directory.Delete(folder, true);

    protected static string Run(params string[] commands) => string.Concat(commands.Select(Program.Run));
    protected static void Open(string scene) => Program.Start(scene);
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static void Write(string file, string text) => File.WriteAllText(Path.Combine(Application.dataPath, file), text);
    protected static string Read(string file) => File.ReadAllText(Path.Combine(Application.dataPath, file));
}
