/*
 * Tracks nucleus health, mirrors it to the UI and swaps the nucleus texture as health falls;
 * reaching zero runs the one-time end sequence through GameController, Atom and AtomExplode.
 */
using UnityEngine;

public class AtomStats : MonoBehaviour {
    [SerializeField] private int health = 10;
    [SerializeField] private UIManager uiManager;
    [SerializeField] private GameController gameController;
    [SerializeField] private ParticleSystem particleExplode;
    [SerializeField] private Texture[] damageTextures;
    [SerializeField] private Material nucleoMat;
    [SerializeField] private AtomExplode atomExplode;
    [SerializeField] private Atom atom;
    [SerializeField] private AudioClip explodeClip;

    bool gameEnded;

    void Start () {
        uiManager.ChangeAtomLife(health);
        nucleoMat.mainTexture = damageTextures[5];
    }

    public void RemoveHealth(int amount) {
        health -= amount;
        // Integer division maps health to a texture: 10 gives 5, 7 gives 3 and 1 gives 0, and C#
        // truncates toward zero, so -1 also gives 0.
        nucleoMat.mainTexture = damageTextures[health/2];

        if (health <= 0) {
            // gameEnded stops the end sequence from running again on later hits.
            if (!gameEnded) {
                gameEnded = true;
                particleExplode.Play();
                gameController.EndGame();
                atom.enabled = false;
                atomExplode.Explode();
                GetComponent<AudioSource>().PlayOneShot(explodeClip);
            }

            health = 0;
        }

        uiManager.ChangeAtomLife(health);
    }
}
