/*
 * Keeps the first instance alive across scene loads and destroys every later copy, using a static
 * flag.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
    static bool instanced = false;

    void Awake () {
	    if (!instanced) {
            instanced = true;
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
        }
	}
}
