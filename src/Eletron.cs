/*
 * Reads player input to rotate this transform about the z axis and to jump the eletron object
 * between three rings. A jump moves it by passPos and spends energy from EletronStats. It also
 * brightens the new ring sprite, dims the old one, fires Pulse and plays a sound. The movedUp and
 * movedDown latches allow one jump per press of the vertical axis.
 */
using UnityEngine;

public class Eletron : MonoBehaviour {
    [SerializeField] private GameObject eletron;
    [SerializeField] private EletronStats eletronStats;
    [SerializeField] private Pulse pulse;

    public float speed = 200f;
    public float speedMove = 500f;
    /// <summary>
    /// Step between rings; Start reuses the distance vector for this step after the first
    /// placement.
    /// </summary>
    public float passPos = 3.15f;
    public float minPos = 5;
    public float maxPos = 10;

    private Vector3 distance;
    private Vector3 rotationVector;
    private bool movedUp;
    private bool movedDown;
    private float rot;
    public float fracJourney;
    private int level = 1;

    [SerializeField] private SpriteRenderer[] spriteRings;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip jumpIn;
    [SerializeField] private AudioClip jumpOut;

    void Start () {
        // Places the eletron at minPos, on the first ring, which matches level 1.
        distance = new Vector3(minPos, 0, 0);
        eletron.transform.position = distance;

        distance = new Vector3(passPos, 0, 0);
    }

    void moveUp(Vector3 posStart) {        
        eletron.transform.localPosition += distance;

        // Ring sprites are indexed by level - 1; the ring being left drops to alpha 0.3 and the
        // new ring gets full alpha.
        spriteRings[level - 1].color = new Color(1, 1, 1, 0.3f);
        level++;
        spriteRings[level - 1].color = new Color(1, 1, 1, 1);

        pulse.PulseDestroyer();

        //Play clip
        audioSource.PlayOneShot(jumpOut);
    }

    void moveDown() {
        eletron.transform.localPosition -= distance;

        spriteRings[level - 1].color = new Color(1, 1, 1, 0.3f);
        level--;
        spriteRings[level - 1].color = new Color(1, 1, 1, 1);

        pulse.PulseDestroyer();

        //Play clip
        audioSource.PlayOneShot(jumpIn);
    }
	
	void Update () {
        if (Input.GetAxis("Horizontal") != 0) {
            // Degrees about z for this frame; because of the minus sign, a positive Horizontal
            // value turns clockwise.
            rot = Input.GetAxis("Horizontal") * -speed * Time.deltaTime;
            rotationVector = new Vector3(0, 0, rot);
            transform.Rotate(rotationVector);
        }

        // Releasing the vertical axis clears both latches, so the next press can jump again.
        if (Input.GetAxis("Vertical") == 0) {
            movedUp = false;
            movedDown = false;
        }

        if (Input.GetAxis("Vertical") > 0) {
            // Each jump adds 3.15 to local x by default, so from 5 it reads 8.15 and then 11.3,
            // and only the lower two rings pass the x < 10 check.
            if (eletron.transform.localPosition.x < maxPos && !movedUp) {
                if (level == 1) { 
                    // Climbing from level 1 or 2 costs one energy and needs at least two in stock.
                    if (eletronStats.Energy > 1) {
                        eletronStats.IncreaseEnergy(-1);
                        moveUp(eletron.transform.localPosition);
                        movedUp = true;
                    }
                }
                else if (level == 2) {
                    if (eletronStats.Energy > 1) {
                        eletronStats.IncreaseEnergy(-1);
                        moveUp(eletron.transform.localPosition);
                        movedUp = true;
                    }
                }
            }
        }

        if (Input.GetAxis("Vertical") < 0) {
            if (eletron.transform.localPosition.x > minPos && !movedDown) {
                if (level == 3) {
                    if (eletronStats.Energy > 1) {
                        eletronStats.IncreaseEnergy(-1);
                        moveDown();
                        movedDown = true;
                    }
                }
                else if (level == 2) {
                    // Dropping from level 2 to 1 costs two energy and needs at least three, while
                    // dropping from level 3 costs one.
                    if (eletronStats.Energy > 2) {
                        eletronStats.IncreaseEnergy(-2);
                        moveDown();
                        movedDown = true;
                    }
                }
            }
        }
    }
}
