using UnityEngine;

public class BaseObject : MonoBehaviour {
    [SerializeField] private float speed = 5;
    [SerializeField] private Vector3 direction;
    [SerializeField] private LookAt lookAt;
    [SerializeField] private int type;

    public Vector3 Direction { get { return direction; } }
    public int Type { get { return type; } }

	protected virtual void Update () {
        // Speed scales with the length of direction; the spawners and Pulse pass unit vectors.
        transform.Translate(direction * speed * Time.deltaTime);
	}

    public void SetDirection(Vector3 dir) {
        direction = dir;
        lookAt.Look(Direction);
    }
}
