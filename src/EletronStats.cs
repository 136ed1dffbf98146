/*
 * Absorbs at most one pooled object touching the eletron per frame and adjusts energy and score by
 * its tag. Energy stays clamped between 0 and maxEnergy and is mirrored to the UI. Eletron also
 * spends energy through IncreaseEnergy.
 */
using UnityEngine;

public class EletronStats : MonoBehaviour {
    [SerializeField] private LayerMask objectsLayer;
    [SerializeField] private float radius;
    [SerializeField] private int maxEnergy = 10;
    [SerializeField] private UIManager uiManager;
    [SerializeField] private Score score;
    [SerializeField] private int energy;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip energyAbsorbClip;
    [SerializeField] private AudioClip gamaAbsorbClip;

    public int Energy { get { return energy; } }

    void Start () {
        uiManager.ChangeEnergyBarValue(energy, maxEnergy);
	}

    void Update() {
        Collider2D col = Physics2D.OverlapCircle(transform.position, radius, objectsLayer);

        if (col) {
            if(col.CompareTag(Tags.energyTag)) {
                // Type 0 energy restores one point, and any other type restores two.
                if (col.GetComponent<BaseObject>().Type == 0)
                    IncreaseEnergy(1);
                else
                    IncreaseEnergy(2);

                audioSource.PlayOneShot(energyAbsorbClip);
                score.IncreaseScore(50);
            }
            else if (col.CompareTag(Tags.gamaTag)) {
                // A gamma ray drains one energy and takes 100 points.
                IncreaseEnergy(-1);
                audioSource.PlayOneShot(gamaAbsorbClip);
                score.IncreaseScore(-100);
            }
            // Every collider found on objectsLayer is deactivated, whatever its tag, which returns
            // it to ObjectsManager's pool.
            col.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Negative values spend energy; for example, with maxEnergy 10 and energy 9, adding 2 gives 10
    /// and adding -20 gives 0.
    /// </summary>
    public void IncreaseEnergy(int value) {
        energy += value;

        if (energy < 0)
            energy = 0;

        if (energy > maxEnergy)
            energy = maxEnergy;

        uiManager.ChangeEnergyBarValue(energy, maxEnergy);
    }

    void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
