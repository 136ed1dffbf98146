/*
 * Each frame spins the nucleus and checks whether a pooled object on objectsLayer covers its
 * centre point. A hit object is deactivated. A gamma ray is re-emitted outward through
 * ObjectsManager and costs one health through AtomStats, while an energy object adds 50 to Score.
 */
using UnityEngine;

public class Atom : MonoBehaviour {
    [SerializeField] private LayerMask objectsLayer;
    [SerializeField] private ObjectsManager objectsManager;
    [SerializeField] private AtomStats atomStats;
    [SerializeField] private Score score;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip[] badHit;
    [SerializeField] private AudioClip[] goodHit;

    [SerializeField] private float rotSpeed = 1f;

    private Vector3 rotationVector;

    void Start () {
        // Per-frame spin in degrees, with each axis picked once from the range 0 to rotSpeed.
        rotationVector = new Vector3(Random.Range(0, rotSpeed), Random.Range(0, rotSpeed), Random.Range(0, rotSpeed));
    }

    void Update () {
        transform.Rotate(rotationVector);

        Collider2D col = Physics2D.OverlapPoint(transform.position, objectsLayer);

        if (col) {
            col.gameObject.SetActive(false);
            // Type indexes badHit or goodHit, so each clip array needs one entry per object type
            // that can reach the atom.
            int type = col.GetComponent<BaseObject>().Type;

            if (col.CompareTag(Tags.gamaTag)) {
                objectsManager.EmitGama(col.GetComponent<GamaRayObject>().Type);
                atomStats.RemoveHealth(1);

                //play clip
                audioSource.PlayOneShot(badHit[type]);
            }
            else if (col.CompareTag(Tags.energyTag)){
                score.IncreaseScore(50);

                //play clip
                audioSource.PlayOneShot(goodHit[type]);
            }
        }
    }

    void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, 0.01f);
    }
}
