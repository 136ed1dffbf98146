/*
 * Called on each eletron jump, it plays a particle burst and a sound, then sends every gamma ray
 * within radius straight away from the pulse centre; energy objects in range are left as they are.
 */
using UnityEngine;

public class Pulse : MonoBehaviour {
    [SerializeField] private LayerMask objectsLayer;
    [SerializeField] private ParticleSystem particle;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip pulse;
    [SerializeField] private AudioClip pushedObjectClip;

    [SerializeField] private float radius = 10;

    public void PulseDestroyer() {
        particle.Play();
        Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, radius, objectsLayer);

        //Play clip
        audioSource.PlayOneShot(pulse);

        if (col.Length > 0) {
            // One extra sound plays for the whole batch, not one per object.
            audioSource.PlayOneShot(pushedObjectClip);

            for (int i = 0; i < col.Length; i++) {
                if (col[i].CompareTag(Tags.gamaTag)) {
                    // Passing the unit offset to SetDirection keeps the ray at its normal speed.
                    Vector3 dir = col[i].transform.position - transform.position;
                    col[i].GetComponent<BaseObject>().SetDirection(dir.normalized);
                }
            }
        }
    }

    void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
