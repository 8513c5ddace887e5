// The engine's part: builds the scene and plays a frame a typed line.
using System.Linq;
using TMPro;
using UnityEngine;

// ReadLine gives null at the end of input, which ends the loop. Each line plays one frame and then
// prints the player, every target and every tracer.
var player = Scene();
while (System.Console.ReadLine() is string line)
{
    Play(line);
    System.Console.WriteLine(string.Join("\n", [
        $"{player.frameRate.text} fps, at {player.transform.position:0.00} facing {player.mainCamera.transform.forward:0.00}",
        .. Find<EnemyScript>().Select(enemy => $"target at {enemy.transform.position:0.00}, health {enemy.health}"),
        .. Find<LineRenderer>().Select(tracer => $"tracer from {tracer.start:0.00} to {tracer.end:0.00}")]));
}

public partial class Program
{
    public static PlayerController Scene()
    {
        // The object list and the clock are static, so clearing them lets each call start a fresh
        // scene at time 0.
        PlayerLoop.objects.Clear();
        Time.time = Time.frameCount = 0;
        var player = Add("Player", new(0, 1, 0), new(1, 2, 1)).AddComponent<PlayerController>();
        player.player = player.gameObject;
        // The camera is never registered, so raycasts and the frame loop skip it. With the player
        // at height 1, the camera sits at 1.6.
        player.mainCamera = new GameObject { transform = { localPosition = new(0, 0.6f, 0), parent = player.transform } };
        // Under the eyes: only a steep shot down hits it.
        player.gun = Add("Gun", new(0, 0.2f, 0.8f), new(0.2f, 0.2f, 0.6f));
        player.gun.transform.parent = player.transform;
        player.bulletTracer = new GameObject { components = { new LineRenderer(), new DestroyAfterDelay { delay = 0.2f } } };
        player.frameRate = new TextMeshProUGUI();
        // A wall behind the targets stops missed shots.
        Add(null, new(0, 5, 20), new(40, 10, 1)).AddComponent<SpawnManager>().enemy =
            new GameObject { tag = "Enemy", components = { new Collider { size = Vector3.One }, new EnemyScript { health = 100 } } };
        return player;
    }

    static GameObject Add(string tag, Vector3 position, Vector3 size) =>
        Object.Instantiate(new GameObject { tag = tag, components = { new Collider { size = size } } }, position, Quaternion.Identity);

    public static void Play(string line)
    {
        string[] words = line.Split();
        // Zip stops after the four names without parsing a fifth word, so a trailing Fire1 is
        // never read as a number. Axes not given read as 0.
        Input.axes = new[] { "Mouse X", "Mouse Y", "Horizontal", "Vertical" }.Zip(words[1..].Select(float.Parse)).ToDictionary();
        Input.button = words.ElementAtOrDefault(5);
        PlayerLoop.Frame(float.Parse(words[0]));
    }

    /// <summary>
    /// Templates kept out of the object list, such as the tracer and the enemy, are never found.
    /// </summary>
    public static T[] Find<T>() => [.. PlayerLoop.objects.SelectMany(o => o.components).OfType<T>()];
}
