/*
 * Explode fills the direction array and enables the component, and Update then moves each proton
 * in a straight line away from the world origin; Update relies on that array being filled first.
 */
using UnityEngine;

public class AtomExplode : MonoBehaviour {
    [SerializeField] private Transform[] protons;

    Vector3[] directions;

    [SerializeField] private float speed = 10;

    public void Explode() {
        enabled = true;
        directions = new Vector3[protons.Length];

        for (int i = 0; i < protons.Length; i++) {
            // The normalized world position fixes each proton's outward direction at the moment of
            // the call.
            directions[i] = protons[i].position.normalized;
        }

    }

    void Update () {
        for (int i = 0; i < protons.Length; i++) {
            protons[i].Translate(directions[i] * Time.deltaTime * speed);
        }
    }
}
