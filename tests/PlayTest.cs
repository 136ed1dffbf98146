using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads scene 0 through the host, holds keys and reads what a player would see.
/// </summary>
public abstract class PlayTest {
    protected const float frame = 1 / 60f;

    static PlayTest() {
        SceneManager.scenes.Add(Scene.Build);
    }

    protected PlayTest() {
        UnityEngine.Random.InitState(1);
        Program.Load();
    }

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static int ScoreShown => int.Parse(Text("Score Text"));
    protected static float EnergyBar => GameObject.Find("Energy Bar").GetComponent<Image>().fillAmount;
    protected static string NucleusTexture => Scene.nucleusMaterial.mainTexture.name;
    protected static Vector3 Electron => GameObject.Find("Electron").transform.position;

    protected static BaseObject[] InFlight(string tag) {
        return GameObject.FindObjectsOfType<BaseObject>().Where(o => o.CompareTag(tag)).ToArray();
    }

    /// <summary>
    /// Presses any key and plays on until the score first counts, which takes at most 2.5 s.
    /// </summary>
    protected static void StartGame() {
        Program.Play("space", 0.1f);
        for (int frames = 150; frames > 0 && Text("Score Text") == "0"; frames--) {
            Program.Play("none", frame);
        }
    }

    /// <summary>
    /// A tap: the key held, then released, since a held key jumps one ring only.
    /// </summary>
    protected static void Press(string key) {
        Program.Play(key, 0.1f);
        Program.Play("none", 0.1f);
    }

    /// <summary>
    /// Takes a free object made from the named prefab out of its pool and puts it in play at a point.
    /// </summary>
    protected static GameObject PutInPlay(string prefab, Vector3 at) {
        foreach (Transform pooled in GameObject.Find("Objects").transform) {
            if (!pooled.gameObject.activeSelf && pooled.name == prefab + "(Clone)") {
                pooled.position = at;
                pooled.gameObject.SetActive(true);
                return pooled.gameObject;
            }
        }
        throw new InvalidOperationException("No free " + prefab);
    }

    /// <summary>
    /// Puts an object from the named pool on the electron, and plays one frame.
    /// </summary>
    protected static GameObject Catch(string prefab) {
        GameObject caught = PutInPlay(prefab, Electron);
        Program.Play("none", frame);
        return caught;
    }
}
