using UnityEngine;

public class SoldierScript : MonoBehaviour {
	public Transform target;
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target);
	}
}
