using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads `KEYS SECONDS` lines from standard input: KEYS is none, or left, right, up, down and space
/// joined by +, held for SECONDS of game time. After each line it prints one status line.
/// </summary>
public static class Program {
    const float frameTime = 1 / 60f;

    public static void Main() {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.scenes.Add(Scene.Build);
        Load();

        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2 || !float.TryParse(parts[1], out float seconds)) {
                Console.Error.WriteLine("Expected KEYS SECONDS, such as: right+up 0.5");
                continue;
            }
            Play(parts[0], seconds);
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Loads scene 0 and runs its first frame.
    /// </summary>
    public static void Load() {
        Input.heldKeys.Clear();
        SceneManager.LoadScene(0);
        Engine.Frame(0);
    }

    public static void Play(string keys, float seconds) {
        Input.heldKeys.Clear();
        if (keys != "none")
            Input.heldKeys.UnionWith(keys.Split('+'));

        for (int frames = (int)Math.Round(seconds / frameTime); frames > 0; frames--) {
            Engine.Frame(frameTime);
        }
    }

    /// <summary>
    /// The UI texts on screen: active, with alpha above 0.
    /// </summary>
    public static string[] VisibleTexts() {
        return GameObject.FindObjectsOfType<Text>().Where(t => t.GetAlpha() > 0).Select(t => t.text).ToArray();
    }

    public static string Status() {
        Vector3 electron = GameObject.Find("Electron").transform.position;
        BaseObject[] inFlight = GameObject.FindObjectsOfType<BaseObject>();
        return string.Format("{0:0.00}s | {1} | energy bar {2:0.00} | electron ({3:0.00}, {4:0.00}) at {5:0.00} | nucleus {6} | in flight: {7} energy, {8} gamma",
            Time.time, string.Join(" ", VisibleTexts().Select(t => "\"" + t + "\"")),
            GameObject.Find("Energy Bar").GetComponent<Image>().fillAmount,
            electron.x, electron.y, electron.magnitude, Scene.nucleusMaterial.mainTexture.name,
            inFlight.Count(o => o.CompareTag(Tags.energyTag)), inFlight.Count(o => o.CompareTag(Tags.gamaTag)));
    }
}
