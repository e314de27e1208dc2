using UnityEngine;

public class Way_Points : MonoBehaviour {
	public Vector3[] waypoints;
	public float speed = 1.0f;
	int current;
	
	// Update is called once per frame
	void Update () {
		// Walks to the next waypoint facing it, and loops back to the first after the last.
		Vector3 target = waypoints[current];
		transform.rotation = Quaternion.LookRotation(target - transform.position);
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if(Vector3.Distance(transform.position, target) == 0)
		{
			current = (current + 1) % waypoints.Length;
		}
	}
}
