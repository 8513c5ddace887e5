// A plain stand-in for the Unity engine: what src/ and Program.cs call, doing the work in small.
global using Vector3 = System.Numerics.Vector3;
global using Quaternion = System.Numerics.Quaternion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Maths
{
    extension(Vector3)
    {
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 right => new(1, 0, 0);
    }

    extension(Quaternion)
    {
        // Degrees; about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Quaternion.CreateFromYawPitchRoll(y / 57.29578f, x / 57.29578f, z / 57.29578f);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.Transform(point, rotation);
    }
}

public record struct Vector2(float x, float y);

public enum Color { blue }

public record struct Ray(Vector3 origin, Vector3 direction);
public record struct RaycastHit(Vector3 point, Collider collider);

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = default;
        float nearest = float.PositiveInfinity;
        // Each collider is tested as a box aligned to the world axes at its object's position,
        // with its rotation ignored, unlike Unity, whose colliders turn with their transform.
        foreach (Collider box in PlayerLoop.objects.Where(o => o.layer != LayerMask.NameToLayer("Ignore Raycast")).SelectMany(o => o.components.OfType<Collider>()))
        {
            // In the box from the last face the ray enters to the first it leaves.
            Vector3 a = (box.transform.position - box.size / 2 - ray.origin) / ray.direction;
            Vector3 b = (box.transform.position + box.size / 2 - ray.origin) / ray.direction;
            Vector3 enter = Vector3.Min(a, b), exit = Vector3.Max(a, b);
            float t = MathF.Max(enter.X, MathF.Max(enter.Y, enter.Z));
            if (t >= 0 && t <= MathF.Min(exit.X, MathF.Min(exit.Y, exit.Z)) && t < nearest)
            {
                nearest = t;
                hitInfo = new RaycastHit(ray.origin + ray.direction * t, box);
            }
        }
        return nearest < float.PositiveInfinity;
    }
}

public class Object
{
    public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.localPosition, original.transform.localRotation);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // Only the tag and a shallow copy of each component carry over, unlike Unity, which also
        // copies the layer and the child objects.
        var copy = new GameObject { tag = original.tag, transform = { localPosition = position, localRotation = rotation } };
        copy.components.AddRange(original.components.Select(c => (Component)c.MemberwiseClone()));
        copy.components.ForEach(c => c.gameObject = copy);
        PlayerLoop.objects.Add(copy);
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0) => obj.destroyTime = Time.time + t;
}

public class GameObject
{
    public string tag;
    public int layer;
    public Transform transform = new();
    public List<Component> components = [];
    public float? destroyTime;

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.objects.Find(o => o.tag == tag);
}

public class Transform
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.Identity;

    public Vector3 position => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
    public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
    public Vector3 forward => rotation * Vector3.forward;
    public void Translate(Vector3 translation) => localPosition += rotation * translation;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Collider : Component
{
    public Vector3 size;
}

public class LineRenderer : Component
{
    public Vector3 start, end;
    public void SetPosition(int index, Vector3 position) => (index == 0 ? ref start : ref end) = position;
}

public static class Input
{
    public static Dictionary<string, float> axes = [];
    public static string button;
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => button == buttonName;
}

public static class Time
{
    public static float time, deltaTime;
    public static int frameCount;
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
}

public static class LayerMask
{
    /// <summary>
    /// Only the first three built-in layers are known here, so names such as Water or UI give -1,
    /// unlike Unity, which gives their indices.
    /// </summary>
    public static int NameToLayer(string layerName) => Array.IndexOf(["Default", "TransparentFX", "Ignore Raycast"], layerName);
}

public static class Random
{
    // Inclusive at both ends.
    public static float Range(float min, float max) => min + System.Random.Shared.Next(16777217) / 16777216f * (max - min);
}

public static class Debug
{
    // Draws in the editor alone.
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class PlayerLoop
{
    public static List<GameObject> objects = [];
    static HashSet<MonoBehaviour> started = [];

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds;
        Time.time += seconds;
        Time.frameCount++;
        var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        scripts.Where(started.Add).ToList().ForEach(s => Call(s, "Start"));
        scripts.ForEach(s => Call(s, "Update"));
        objects.RemoveAll(o => o.destroyTime <= Time.time);
    }

    // Start and Update are private in the scripts, so found by name.
    static void Call(MonoBehaviour script, string name) => script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, null);
}
