using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the app anew, with its own data folder and repeatable random numbers.</summary>
public abstract class Play
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;

    protected Play()
    {
        Engine.Reset();
        Random.InitState(7);
        Application.persistentDataPath = data;
        Scenes.Install();
    }

    protected string SaveFile => Path.Combine(data, "vrs.dat");

    protected void Saved(float level, float score) => File.WriteAllText(SaveFile, $"{{\"level\":{level},\"score\":{score}}}");

    /// <summary>Loads the scene and runs the frame that starts its scripts.</summary>
    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    protected static Text Label(string name) => Engine.All<Text>().Find(t => t.name == name);

    protected static string Shows(string name) => Label(name)?.text;

    protected static int Count(string name) => Engine.Objects.Count(g => g.name == name);

    protected static int Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    protected static GameObject[] Aliens() => new[] { "CommandShip", "Fighter", "Bomber" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

    /// <summary>Ten hits, as ten shots of the gun give, and the frame that ends the target.</summary>
    protected static void Kill(GameObject target)
    {
        for (int i = 0; i < 10; i++)
        {
            target.GetComponent<EnemyHealth>().TakeDamage(1);
        }
        Engine.Frame();
    }

    protected static StringWriter Output()
    {
        var output = new StringWriter();
        System.Console.SetOut(output);
        return output;
    }
}
