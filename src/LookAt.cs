/*
 * Turns this transform so its forward axis points at the world point passed in.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
	public void Look(Vector3 dir){
        transform.LookAt(dir);
    }
}
