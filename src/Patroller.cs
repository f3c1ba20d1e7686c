/*
 * Moves the object back and forth along its local x axis across movementRange, centered on where
 * it starts, at speed units per second. The two end points are fixed in world space when Start
 * runs.
 */
using UnityEngine;

public class Patroller : MonoBehaviour {
	public float movementRange;
	public float speed;

	private Vector3 startBound;
	private Vector3 endBound;
	public Vector3 destination;
	
	public bool forward;
	public bool started;
	// Use this for initialization
	void Start () {
		startBound = transform.TransformPoint(-movementRange / 2, 0, 0);
		endBound = transform.TransformPoint(movementRange / 2, 0, 0);
		destination = endBound;
		forward = true;
		started = true;
	}
	
	// Update is called once per frame
	void Update () {
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, destination, step);
		// The exact comparison works because MoveTowards returns the target itself once the
		// remaining distance is no more than the step.
		if(transform.position.Equals(destination)) {
			if(forward) {
				destination = startBound;
				forward = !forward;
			} else {
				destination = endBound;
				forward = !forward;
			}
		}
	}
	
    void OnDrawGizmosSelected() {
		// Until Start has run, the bounds are recomputed on every gizmo draw, so editor changes to
		// movementRange show at once.
		if(!started) {
			startBound = transform.TransformPoint(-movementRange / 2, 0, 0);
       		endBound = transform.TransformPoint(movementRange / 2, 0, 0);
		}
		
		Gizmos.DrawLine(transform.position, startBound);
		Gizmos.DrawLine(transform.position, endBound);
    }
}
