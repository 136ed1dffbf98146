/*
 * Moves like any BaseObject and deactivates itself, back into the pool, once it is more than 30
 * units from the world origin.
 */
using UnityEngine;

public class GamaRayObject : BaseObject {

    protected override void Update() {
        base.Update();

        if (transform.position.magnitude > 30)
            gameObject.SetActive(false);
    }
}
