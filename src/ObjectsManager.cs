/*
 * Keeps pools of energy and gamma ray objects and spawns them on a circle of the given radius
 * around the origin, aimed at the centre. Three coroutines run between StartObjectsManager and
 * StopObjectsManager. SpawnEnergy and SpawnGama pick a type from their index lists and reuse an
 * inactive pooled object or grow the pool, while AddIndex adds weighted type entries to those
 * lists every five seconds. Update shortens both spawn intervals over time, and EmitGama uses the
 * same gamma pools to send a ray outward from near the centre.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectsManager : MonoBehaviour {
    /// <summary>
    /// Energy prefabs: index 0 fills the small pool, and every other index fills the medium pool.
    /// </summary>
    [SerializeField] private GameObject[] energy;
    /// <summary>
    /// Gamma prefabs: index 0 goes to the small pool, 1 to the medium pool, and 2 or higher to the
    /// big pool; the pool-growth code instantiates indices 0 to 2 directly.
    /// </summary>
    [SerializeField] private GameObject[] gamaRay;
    [SerializeField] private Transform objectsParent;
    /// <summary>
    /// Spawn distance from the world origin; GamaRayObject deactivates rays once they pass 30
    /// units.
    /// </summary>
    [SerializeField] private float radius = 16;
    [SerializeField] private List<GameObject> smallEnergyObjects = new List<GameObject>();
    [SerializeField] private List<GameObject> medEnergyObjects = new List<GameObject>();
    /// <summary>
    /// SpawnEnergy samples these type entries uniformly, so a type's share of the entries sets its
    /// spawn odds; for example, entries 0, 1, 1 give type 1 two chances in three.
    /// </summary>
    [SerializeField] private List<int> energyIndexList = new List<int>();
    [SerializeField] private List<GameObject> smallGamaRayObjects = new List<GameObject>();
    [SerializeField] private List<GameObject> medGamaRayObjects = new List<GameObject>();
    [SerializeField] private List<GameObject> bigGamaRayObjects = new List<GameObject>();
    [SerializeField] private List<int> gamaIndexList = new List<int>();
    /// <summary>
    /// Number of copies made per prefab in Awake; pools grow past this number when needed.
    /// </summary>
    [SerializeField] private int ammountOfObjects = 10;

    /// <summary>
    /// Seconds removed from the base spawn interval for each second of play.
    /// </summary>
    [Range(0, 0.1f), SerializeField] private float timeEnergyFrequencyDecay;
    [Range(0, 0.1f), SerializeField] private float timeGamaFrequencyDecay;
    /// <summary>
    /// Base wait in seconds; each spawn waits a random time between this value and this value plus
    /// 2.
    /// </summary>
    [SerializeField] private float energySpawnTime = 4;
    [SerializeField] private float gamaSpawnTime = 10;

    /// <summary>
    /// Pools are built in Awake, so they exist before StartObjectsManager can run.
    /// </summary>
    void Awake() {
        InstantiateAllObjects();
    }

    void Update() {
        // For example, a decay of 0.05 lowers the energy interval from 4 to 1 after 60 seconds;
        // both intervals clamp at zero, which leaves a wait of 0 to 2 seconds.
        energySpawnTime -= timeEnergyFrequencyDecay * Time.deltaTime;
        gamaSpawnTime -= timeGamaFrequencyDecay * Time.deltaTime;

        if (energySpawnTime <= 0)
            energySpawnTime = 0;

        if (gamaSpawnTime <= 0)
            gamaSpawnTime = 0;
    }

    /// <summary>
    /// The coroutines are started by name so that StopObjectsManager can stop them by the same
    /// names.
    /// </summary>
    public void StartObjectsManager() {
        StartCoroutine("SpawnEnergy");
        StartCoroutine("SpawnGama");
        StartCoroutine("AddIndex");

        // Enabling the component turns on Update, so the intervals shrink only while a round runs.
        enabled = true;
    }

    public void StopObjectsManager() {
        StopCoroutine("SpawnEnergy");
        StopCoroutine("SpawnGama");
        StopCoroutine("AddIndex");
        
        Debug.Log("Stop objects");

        // Disabling the component freezes the intervals; objects already active keep moving, since
        // each one moves itself in its own Update.
        enabled = false;
    }

    /// <summary>
    /// Every five seconds it draws a number from 0 to 1 and adds entries. Below 0.2 it adds type 0
    /// to both lists. From 0.2 to below 0.5 it adds type 1 to both lists. Otherwise it adds type 2
    /// to the gamma list only. Over time the entries fill in roughly a 2:3 ratio of type 0 to type
    /// 1 for energy and 2:3:5 for gamma.
    /// </summary>
    IEnumerator AddIndex() {
        while (true) {
            yield return new WaitForSeconds(5);

            float rand = Random.Range(0.0f, 1.0f);

            if (rand >= 0 && rand < 0.2f) {
                energyIndexList.Add(0);
                gamaIndexList.Add(0);
            }
            else if (rand >= 0.2f && rand < 0.5f) {
                energyIndexList.Add(1);
                gamaIndexList.Add(1);
            }
            else if (rand >= 0.5f) {
                gamaIndexList.Add(2);
            }


        }
    }

    /// <summary>
    /// Makes ammountOfObjects inactive copies of each prefab under objectsParent and sorts them
    /// into pools by prefab index.
    /// </summary>
    void InstantiateAllObjects() {
        for (int i = 0; i < energy.Length; i++) {
            for (int j = 0; j < ammountOfObjects; j++) {
                GameObject obj2 = Instantiate(energy[i], Vector3.zero, Quaternion.identity);
                obj2.SetActive(false);
                obj2.transform.SetParent(objectsParent);

                if (i == 0)
                    smallEnergyObjects.Add(obj2);
                else
                    medEnergyObjects.Add(obj2);
            }
        }

        for (int i = 0; i < gamaRay.Length; i++) {
            for (int j = 0; j < ammountOfObjects; j++) {
                GameObject obj2 = Instantiate(gamaRay[i], Vector3.zero, Quaternion.identity);
                obj2.SetActive(false);
                obj2.transform.SetParent(objectsParent);

                if (i == 0)
                    smallGamaRayObjects.Add(obj2);
                else if (i == 1)
                    medGamaRayObjects.Add(obj2);
                else
                    bigGamaRayObjects.Add(obj2);
            }
        }
    }

    /// <summary>
    /// Spawns one energy object immediately, then another after each random wait, until the
    /// coroutine is stopped.
    /// </summary>
    IEnumerator SpawnEnergy () {
        while (true) {
            float angle = Random.Range(0f, 360f);
            // Converts degrees to radians for Mathf.Cos and Mathf.Sin; the spawn point lies on the
            // circle of the given radius in the z = 0 plane.
            angle *= Mathf.PI / 180;

            // The int overload excludes its upper bound, so every entry can be picked.
            int index = energyIndexList[Random.Range(0, energyIndexList.Count)];

            // Index 0 uses the small pool, and any other value uses the medium pool.
            if (index == 0) {
                for (int i = 0; i < smallEnergyObjects.Count; i++) {
                    // The first inactive object is used: it is moved to the spawn point, activated
                    // and aimed at the origin.
                    if (!smallEnergyObjects[i].activeSelf) {
                        smallEnergyObjects[i].transform.position = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0);
                        smallEnergyObjects[i].SetActive(true);
                        // Negating the normalized position gives a unit vector toward the origin;
                        // for example, a spawn at (16, 0, 0) gets the direction (-1, 0, 0).
                        smallEnergyObjects[i].GetComponent<BaseObject>().SetDirection(-smallEnergyObjects[i].transform.position.normalized);
                        break;
                    }
                    else if (i == smallEnergyObjects.Count - 1) {
                        GameObject obj2 = Instantiate(energy[0], new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0), Quaternion.identity);
                        obj2.transform.SetParent(objectsParent);
                        obj2.GetComponent<BaseObject>().SetDirection(-obj2.transform.position.normalized);
                        smallEnergyObjects.Add(obj2);
                        break;
                    }
                }
            }
            else {
                for (int i = 0; i < medEnergyObjects.Count; i++) {
                    if (!medEnergyObjects[i].activeSelf) {
                        medEnergyObjects[i].transform.position = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0);
                        medEnergyObjects[i].SetActive(true);
                        medEnergyObjects[i].GetComponent<BaseObject>().SetDirection(-medEnergyObjects[i].transform.position.normalized);
                        break;
                    }
                    else if (i == medEnergyObjects.Count - 1) {
                        GameObject obj2 = Instantiate(energy[1], new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0), Quaternion.identity);
                        obj2.transform.SetParent(objectsParent);
                        obj2.GetComponent<BaseObject>().SetDirection(-obj2.transform.position.normalized);
                        medEnergyObjects.Add(obj2);
                        break;
                    }
                }
            }

            Debug.LogWarning("Obj manager coroutine running!");

            // The interval is read at each wait, so the decay from Update applies to later spawns;
            // for example, a base of 4 gives a wait of 4 to 6 seconds.
            yield return new WaitForSeconds(Random.Range(energySpawnTime, energySpawnTime + 2));
        }
    }

    /// <summary>
    /// Works like SpawnEnergy but waits first, so the first gamma ray appears after gamaSpawnTime
    /// to gamaSpawnTime plus 2 seconds, and it chooses among three pools.
    /// </summary>
    IEnumerator SpawnGama () {
        while (true) {
            yield return new WaitForSeconds(Random.Range(gamaSpawnTime, gamaSpawnTime + 2));

            float angle = Random.Range(0f, 360f);
            angle *= Mathf.PI / 180;

            int index = gamaIndexList[Random.Range(0, gamaIndexList.Count)];

            // Index 0 uses the small pool, 1 the medium pool, and any other value the big pool.
            if (index == 0) {
                for (int i = 0; i < smallGamaRayObjects.Count; i++) {
                    if (!smallGamaRayObjects[i].activeSelf) {
                        smallGamaRayObjects[i].transform.position = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0);
                        smallGamaRayObjects[i].SetActive(true);
                        smallGamaRayObjects[i].GetComponent<BaseObject>().SetDirection(-smallGamaRayObjects[i].transform.position.normalized);
                        break;
                    }
                    else if (i == smallGamaRayObjects.Count - 1) {
                        GameObject obj2 = Instantiate(gamaRay[0], new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0), Quaternion.identity);
                        obj2.transform.SetParent(objectsParent);
                        obj2.GetComponent<BaseObject>().SetDirection(-obj2.transform.position.normalized);
                        smallGamaRayObjects.Add(obj2);
                        break;
                    }
                }
            }
            else if (index == 1) {
                for (int i = 0; i < medGamaRayObjects.Count; i++) {
                    if (!medGamaRayObjects[i].activeSelf) {
                        medGamaRayObjects[i].transform.position = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0);
                        medGamaRayObjects[i].SetActive(true);
                        medGamaRayObjects[i].GetComponent<BaseObject>().SetDirection(-medGamaRayObjects[i].transform.position.normalized);
                        break;
                    }
                    else if (i == medGamaRayObjects.Count - 1) {
                        GameObject obj2 = Instantiate(gamaRay[1], new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0), Quaternion.identity);
                        obj2.transform.SetParent(objectsParent);
                        obj2.GetComponent<BaseObject>().SetDirection(-obj2.transform.position.normalized);
                        medGamaRayObjects.Add(obj2);
                        break;
                    }
                }
            }
            else {
                for (int i = 0; i < bigGamaRayObjects.Count; i++) {
                    if (!bigGamaRayObjects[i].activeSelf) {
                        bigGamaRayObjects[i].transform.position = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0);
                        bigGamaRayObjects[i].SetActive(true);
                        bigGamaRayObjects[i].GetComponent<BaseObject>().SetDirection(-bigGamaRayObjects[i].transform.position.normalized);
                        break;
                    }
                    else if (i == bigGamaRayObjects.Count - 1) {
                        GameObject obj2 = Instantiate(gamaRay[2], new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0), Quaternion.identity);
                        obj2.transform.SetParent(objectsParent);
                        obj2.GetComponent<BaseObject>().SetDirection(-obj2.transform.position.normalized);
                        bigGamaRayObjects.Add(obj2);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends a gamma ray of the given type outward at a random angle, reusing an inactive pooled
    /// ray or growing the pool; Atom calls this when a ray reaches the nucleus.
    /// </summary>
    public void EmitGama(int type) {
        float angle = Random.Range(0f, 360f);
        angle *= Mathf.PI / 180;
        // Unit vector at the chosen angle, used both for the start point and for the outward
        // direction.
        Vector3 pos = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);

        if (type == 0) {
            for (int j = 0; j < smallGamaRayObjects.Count; j++) {
                if (!smallGamaRayObjects[j].activeSelf) {
                    // The ray starts two units from the world origin and moves away along pos
                    // until GamaRayObject deactivates it past 30 units.
                    smallGamaRayObjects[j].transform.position = pos * 2;
                    smallGamaRayObjects[j].SetActive(true);
                    smallGamaRayObjects[j].GetComponent<BaseObject>().SetDirection(pos);
                    break;
                }
                else if (j == smallGamaRayObjects.Count - 1) {
                    GameObject obj2 = Instantiate(gamaRay[0], pos * 2, Quaternion.identity);
                    obj2.transform.SetParent(objectsParent);
                    obj2.GetComponent<BaseObject>().SetDirection(pos);
                    smallGamaRayObjects.Add(obj2);
                    break;
                }
            }
        }
        else if (type == 1) {
            for (int j = 0; j < medGamaRayObjects.Count; j++) {
                if (!medGamaRayObjects[j].activeSelf) {
                    medGamaRayObjects[j].transform.position = pos * 2;
                    medGamaRayObjects[j].SetActive(true);
                    medGamaRayObjects[j].GetComponent<BaseObject>().SetDirection(pos);
                    break;
                }
                else if (j == medGamaRayObjects.Count - 1) {
                    GameObject obj2 = Instantiate(gamaRay[1], pos * 2, Quaternion.identity);
                    obj2.transform.SetParent(objectsParent);
                    obj2.GetComponent<BaseObject>().SetDirection(pos);
                    medGamaRayObjects.Add(obj2);
                    break;
                }
            }
        }
        else {
            for (int j = 0; j < bigGamaRayObjects.Count; j++) {
                if (!bigGamaRayObjects[j].activeSelf) {
                    bigGamaRayObjects[j].transform.position = pos * 2;
                    bigGamaRayObjects[j].SetActive(true);
                    bigGamaRayObjects[j].GetComponent<BaseObject>().SetDirection(pos);
                    break;
                }
                else if (j == bigGamaRayObjects.Count - 1) {
                    GameObject obj2 = Instantiate(gamaRay[2], pos * 2, Quaternion.identity);
                    obj2.transform.SetParent(objectsParent);
                    obj2.GetComponent<BaseObject>().SetDirection(pos);
                    bigGamaRayObjects.Add(obj2);
                    break;
                }
            }
        }
            
    }
}
