/*
 * Each frame ManageHealthBar adds (-barScale, 0, 0) to HealthBar's local scale; with barScale at 0
 * the width stays as it is. Both bullet methods only forward to that call.
 */
using UnityEngine;

public class HealthBarManager : MonoBehaviour {

	public GameObject HealthBar;
	
	Renderer renderer;
	// Use this for initialization
	void Start () {
		renderer = HealthBar.GetComponent<Renderer>();
		
	}
	
	// Update is called once per frame
	void Update () {
		ManageHealthBar();
		
	}
	
	void ManageHealthBarSoldierBullet(){
		ManageHealthBar();
	}
	
	void ManageHealthBarHeliBullet(){
		ManageHealthBar();
	}
	
	public void ManageHealthBar(){
		float barScale = 0;
		if (HealthBar)
		{
			HealthBar.transform.localScale = HealthBar.transform.localScale + new Vector3(-barScale,0,0);
		} 
	}
}
