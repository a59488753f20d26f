// Stand-in for the Unity engine, which no registry serves and which is not rebuilt here:
// only the members that the scripts in src/ and the example call. What the engine would
// show or play, and each message that no script receives, is printed to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public struct Vector3
  {
    public float x, y, z;

    public Vector3 (float x, float y, float z)
    {
      this.x = x; this.y = y; this.z = z;
    }
  }

  public struct Quaternion
  {
    public float x, y, z, w;

    public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

    // From degrees, turned about z, then x, then y.
    public Vector3 eulerAngles
    {
      set
      {
        double h = Math.PI / 360;
        float cx = (float)Math.Cos(value.x * h), sx = (float)Math.Sin(value.x * h);
        float cy = (float)Math.Cos(value.y * h), sy = (float)Math.Sin(value.y * h);
        float cz = (float)Math.Cos(value.z * h), sz = (float)Math.Sin(value.z * h);
        x = cy * sx * cz + sy * cx * sz;
        y = sy * cx * cz - cy * sx * sz;
        z = cy * cx * sz - sy * sx * cz;
        w = cy * cx * cz + sy * sx * sz;
      }
    }
  }

  public class Object
  {
    public string name;

    // A component leaves its GameObject, a GameObject leaves its parent.
    public static void Destroy (Object obj)
    {
      // Takes effect at once and only detaches a GameObject, which keeps its scripts; Unity
      // removes the object itself after the current frame's updates.
      if (obj is GameObject o) o.transform.parent = null;
      else if (obj is Component c) c.gameObject.components.Remove(c);
    }

    /// <summary>
    /// Gives an empty GameObject with no parent, components or children, where Unity copies the
    /// original.
    /// </summary>
    public static Object Instantiate (Object original)
    {
      return new GameObject(original.name + "(Clone)");
    }
  }

  public class GameObject : Object
  {
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();

    public GameObject (string name)
    {
      this.name = name;
      transform = new Transform { gameObject = this };
    }

    // A class of that name where a loaded assembly holds one, else a placeholder script carrying the name.
    public Component AddComponent (string className)
    {
      var type = AppDomain.CurrentDomain.GetAssemblies()
        .Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className))
        .FirstOrDefault(t => t != null && t.IsSubclassOf(typeof(Component)));
      var c = type == null ? new MonoBehaviour() : (Component)Activator.CreateInstance(type);
      c.name = className;
      c.gameObject = this;
      components.Add(c);
      return c;
    }

    public T[] GetComponents<T> ()
    {
      return components.OfType<T>().ToArray();
    }

    /// <summary>
    /// Runs any enumerator a method returns to its end at once, and with no receiver prints the
    /// call, where Unity logs an error.
    /// </summary>
    public void SendMessage (string methodName, object value = null)
    {
      bool received = false;
      foreach (var c in GetComponents<MonoBehaviour>())
      {
        var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null) continue;
        received = true;
        var run = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
        while (run != null && run.MoveNext()) { }
      }
      if (!received)
        Console.WriteLine(name + ": " + methodName + (value == null ? "" : " " + (value is int[] a ? string.Join(",", a) : value)));
    }
  }

  public class Component : Object
  {
    public GameObject gameObject;

    public Transform transform { get { return gameObject.transform; } }

    public string tag { get { return gameObject.tag; } }

    public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }

    public Component GetComponent (Type type)
    {
      return gameObject.components.FirstOrDefault(type.IsInstanceOfType);
    }

    public Component GetComponent (string type)
    {
      return gameObject.components.FirstOrDefault(c => c.name == type);
    }

    public void SendMessage (string methodName, object value = null)
    {
      gameObject.SendMessage(methodName, value);
    }
  }

  public class MonoBehaviour : Component { }

  public class Collider : Component { }

  public class Transform : Component, IEnumerable
  {
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    private Transform parentTransform;
    private readonly List<Transform> children = new List<Transform>();

    public Transform parent
    {
      get { return parentTransform; }
      set
      {
        if (parentTransform != null) parentTransform.children.Remove(this);
        parentTransform = value;
        if (value != null) value.children.Add(this);
      }
    }

    public Transform root { get { return parent == null ? this : parent.root; } }

    /// <summary>
    /// Searches direct children by name only; Unity's Find also follows paths with slashes.
    /// </summary>
    public Transform Find (string name)
    {
      return children.FirstOrDefault(t => t.gameObject.name == name);
    }

    public IEnumerator GetEnumerator ()
    {
      return children.ToArray().GetEnumerator();
    }
  }

  public class Animator : Component
  {
    public void Play (string stateName)
    {
      Console.WriteLine(gameObject.name + " plays " + stateName);
    }
  }

  public class AudioClip : Object { }

  public class AudioSource : Component
  {
    public AudioClip clip;

    public void Play ()
    {
      Console.WriteLine(gameObject.name + " plays" + (clip == null ? "" : " " + clip.name));
    }
  }

  public static class Resources
  {
    // The file under the Resources folder beside the running program whose path without extension is path.
    public static Object Load (string path)
    {
      var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
      var dir = Path.GetDirectoryName(file);
      var found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
      if (found == null) return null;
      var name = Path.GetFileNameWithoutExtension(found);
      if (found.EndsWith(".prefab")) return new GameObject(name);
      if (found.EndsWith(".wav")) return new AudioClip { name = name };
      return null;
    }
  }

  public class WaitForSeconds
  {
    /// <summary>
    /// Ignores seconds, so nothing waits, unlike in Unity.
    /// </summary>
    public WaitForSeconds (float seconds) { }
  }

  public static class PlayerPrefs
  {
    /// <summary>
    /// Held in memory only; Unity saves PlayerPrefs to disk.
    /// </summary>
    private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public static int GetInt (string key)
    {
      return values.TryGetValue(key, out var v) && v is int i ? i : 0;
    }

    public static string GetString (string key)
    {
      return values.TryGetValue(key, out var v) && v is string s ? s : "";
    }

    public static void SetInt (string key, int value) { Save(key, value); }

    public static void SetString (string key, string value) { Save(key, value); }

    private static void Save (string key, object value)
    {
      values[key] = value;
      Console.WriteLine("PlayerPrefs " + key + " = " + value);
    }

    public static void DeleteAll () { values.Clear(); }
  }

  public static class Application
  {
    public static int targetFrameRate;

    public static void LoadLevel (int index)
    {
      Console.WriteLine("Level " + index + " loaded");
    }
  }

  public static class Time
  {
    public static float timeScale = 1;
  }
}
