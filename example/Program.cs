// The start: with no Unity here, this console program does the engine's part. It loads the
// scene that the scripts expect, calls Awake and Start, then reads commands from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
  public static void Main (string[] args)
  {
    // Each argument is a PlayerPrefs entry KEY=VALUE, saved before the scripts wake.
    var game = Load(args);
    string line;
    while ((line = Console.ReadLine()) != null) Do(game, line);
    Do(game, "show");
  }

  // Saves the PlayerPrefs KEY=VALUE on a fresh start, then loads the scene.
  public static GameObject Load (params string[] prefs)
  {
    // PlayerPrefs is static, so without this a second Load in one process would keep the earlier
    // keys.
    PlayerPrefs.DeleteAll();
    foreach (var pref in prefs) Save(pref);
    var game = new GameObject("Game");
    // Builds Game > Player > Camera; the two sound objects below hang under Camera.
    var camera = Add("Camera", Add("Player", game, "CharContoller"), "Animator", "CameraController");
    var controller = camera.GetComponents<CameraController>()[0];
    // These fields are filled before Awake and Start, so the scripts find them already set.
    controller.btnso = Add("ButtonSound", camera, "AudioSource").GetComponents<AudioSource>()[0];
    controller.beso = Add("BeepSound", camera, "AudioSource").GetComponents<AudioSource>()[0];
    controller.road = Add("Road", game).transform;
    Add("Box", game, "BoxControll");
    // CarF is tagged fwd and CarB bck; each gets a child named car holding HitF or HitB with
    // CarCread.
    foreach (var (car, tag, hit) in new[] { ("CarF", "fwd", "HitF"), ("CarB", "bck", "HitB") })
    {
      var o = Add(car, game, "CarControll");
      o.tag = tag;
      Add(hit, Add("car", o), "CarCread");
    }
    // Every script gets Awake before any script gets Start.
    Call(All(game.transform), "Awake");
    Call(All(game.transform), "Start");
    return game;
  }

  // One command: NAME MESSAGE [INT ...], frames N, trigger NAME, set KEY=VALUE or show.
  public static void Do (GameObject game, string line)
  {
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A word that is not an integer becomes null, so 'Camera Play x' is rejected below.
    var nums = w.Skip(2).Select(s => int.TryParse(s, out var n) ? n : (int?)null).ToArray();
    // 'trigger HitF' names its object in the second word, every other command in the first.
    var name = w.Length < 2 ? null : w[w[0] == "trigger" ? 1 : 0];
    var target = name == null ? null : Find(game, name);
    // Keyword commands are tried first; a message then carries nothing, one int, or all ints as
    // one int[], since SendMessage takes a single value: 'Camera GamePaused 1200 45 3' sends
    // {1200, 45, 3}.
    if (w.Length == 1 && w[0] == "show")
    {
      Show(game.transform, "");
      Console.WriteLine("timeScale " + Time.timeScale);
    }
    else if (w.Length == 2 && w[0] == "frames" && int.TryParse(w[1], out var frames))
      for (; frames > 0; frames--) Call(All(game.transform), "Update");
    else if (w.Length == 2 && w[0] == "set" && w[1].Contains('=')) Save(w[1]);
    else if (w.Length < 2 || nums.Contains(null)) Console.WriteLine("Can't read: " + line);
    else if (target == null) Console.WriteLine("No object named " + name);
    else if (w[0] == "trigger" && w.Length == 2) Call(new[] { target.transform }, "OnTriggerEnter", new Collider());
    else if (nums.Length == 0) target.SendMessage(w[1]);
    else if (nums.Length == 1) target.SendMessage(w[1], nums[0].Value);
    else target.SendMessage(w[1], nums.Select(n => n.Value).ToArray());
  }

  public static GameObject Find (GameObject game, string name)
  {
    // The first match in depth-first order wins; objects detached from Game are never found.
    return All(game.transform).Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
  }

  static GameObject Add (string name, GameObject parent, params string[] scripts)
  {
    var o = new GameObject(name);
    o.transform.parent = parent.transform;
    foreach (var script in scripts) o.AddComponent(script);
    return o;
  }

  static IEnumerable<Transform> All (Transform t)
  {
    return new[] { t }.Concat(t.Cast<Transform>().SelectMany(All));
  }

  static void Call (IEnumerable<Transform> objects, string method, params object[] args)
  {
    // ToArray gathers every script before any call, so scripts added or removed meanwhile don't
    // alter this pass; scripts without a public method of that name are skipped.
    foreach (var script in objects.SelectMany(t => t.gameObject.GetComponents<MonoBehaviour>()).ToArray())
      script.GetType().GetMethod(method)?.Invoke(script, args);
  }

  static void Save (string pref)
  {
    // Splits at the first '=' only, so 'a=b=c' gives key a and value b=c.
    var kv = pref.Split('=', 2);
    if (int.TryParse(kv[1], out var n)) PlayerPrefs.SetInt(kv[0], n);
    else PlayerPrefs.SetString(kv[0], kv[1]);
  }

  static void Show (Transform t, string indent)
  {
    Vector3 p = t.localPosition;
    Quaternion r = t.localRotation;
    Console.WriteLine(indent + t.gameObject.name + " " + t.tag + " (" + Numbers(p.x, p.y, p.z) + ") (" + Numbers(r.x, r.y, r.z, r.w) + ") "
      + string.Join(" ", t.gameObject.GetComponents<Component>().Select(c => c.name)));
    foreach (Transform child in t) Show(child, indent + "  ");
  }

  static string Numbers (params float[] values)
  {
    // Adding 0 turns a rounded -0 into 0, so -0.0001 prints as 0.
    return string.Join(", ", values.Select(v => Math.Round(v, 3) + 0));
  }
}
