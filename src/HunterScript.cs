/*
 * Lets a hunter shoot the ape. Update scans a 15-unit sphere on the ShipsLayer_Hunter layer, and
 * when a collider lies within 11 units the hunter faces the ape and Hunter_Attack runs. That
 * coroutine waits 4 seconds and, unless the hunter was struck in the meantime, kills the ape,
 * spawns blood, sends the hunter running on its Way_Points and loads Game Over 5 seconds later. A
 * collider named Tiger hitting a hunt-tagged hunter sets Hunter_Collision_Chek to 1, which ends
 * scanning and blocks the shot, and plays the hunter's death while the cameras swap for 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class HunterScript : MonoBehaviour {
	
	int enemyHunter ;
	public GameObject Gorrila_Object;
	public bool Hunter_Bool;
	public Camera Cam2,CamMain;
	
	public int Hunter_Collision_Chek;
	
	/// <summary>
	/// Set to 1 once the death sequence has run, so the endless loop cannot run it again.
	/// </summary>
	public int Animation_Playing;
	
	public GameObject Blood;
	// Use this for initialization
	void Start () {
		Hunter_Bool = false;
		Hunter_Collision_Chek = 0;
		Animation_Playing = 0;
		Debug.Log("HunterBool"+Hunter_Bool);
		enemyHunter = 1 << LayerMask.NameToLayer("ShipsLayer_Hunter");
	}
	
	IEnumerator Hunter_Attack(){
		
		// While Hunter_Bool is false this yields once per frame.
		while(true)
		{
			
			if(Hunter_Bool)
			{
				// Scaled time, so anything that slows time scale stretches the 4 seconds.
				yield return new WaitForSeconds(4);
				if(Hunter_Bool && Hunter_Collision_Chek != 1)
				{
					CamMain.enabled = false;
					Cam2.enabled=true;
					Gorrila_Object.GetComponentInParent<Gorrila>().enabled = false;
					if(Animation_Playing != 1){
					Gorrila_Object.animation.Play ("Death2");
					Gorrila_Object.GetComponent<BoxCollider>().enabled = false;
					Animation_Playing = 1;
					
					GameObject bld  = (GameObject)Instantiate(Blood,Gorrila_Object.transform.position,Gorrila_Object.transform.rotation);
					Destroy(bld,1f);
					
					this.gameObject.animation.Play("Run");
					this.gameObject.GetComponent<Way_Points>().enabled = true;
					this.gameObject.GetComponent<BoxCollider>().enabled = false;
					
					StartCoroutine(GameOver());}
					Debug.Log("8Seconds");
				}
			}
			else
			{
				yield  return null;
			}
		}
	}
	IEnumerator GameOver(){
		yield return new WaitForSeconds(5);
		PlayerPrefs.SetString("GameOver","over");
		PlayerPrefs.Save();
		Application.LoadLevel("Game Over");}	
	
	
	// Update is called once per frame
	void Update () {
		if(Hunter_Collision_Chek != 1)
		{
			Collider[] hitColider = Physics.OverlapSphere(this.gameObject.transform.position,15f,enemyHunter);
			Debug.Log("hitColider_Hunter"+hitColider.Length);
			if(hitColider.Length > 0)
			{
				for(int i=0;i<hitColider.Length;i++)
				{
					// Within 11 units it starts Hunter_Attack once, until the ape moves away.
					float distance = Vector3.Distance(hitColider[i].gameObject.transform.position,this.gameObject.transform.position);
					Debug.Log("dis_hunter"+distance);
					if(distance < 11.0f )
					{
						Debug.Log ("Near");
						if(!Hunter_Bool)
						{
							Hunter_Bool = true;
							// Started by name so that StopCoroutine("Hunter_Attack") can end it.
							StartCoroutine("Hunter_Attack");
						}
						this.gameObject.transform.LookAt(Gorrila_Object.transform);
					}
					else{
						Debug.Log ("Far");
						Hunter_Bool = false;
						StopCoroutine("Hunter_Attack");}
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision collidingOne)
	{
		Debug.Log("ok");
		if(collidingOne.collider.name.Equals("Tiger") && this.gameObject.tag == "hunt")
		{
			Gorrila_Object.GetComponentInParent<Gorrila>().enabled=false;
			CamMain.enabled = false;
			Cam2.enabled = true;
			Hunter_Collision_Chek = 1;
			
			StartCoroutine(Came_Change());
			
			Gorrila_Object.animation.PlayQueued ("Attack2",QueueMode.PlayNow);
			Gorrila_Object.animation.PlayQueued ("Clean");
			this.gameObject.animation.PlayQueued ("Daying_on_belt", QueueMode.PlayNow);
			// Plays the hunter's death at a tenth of its normal speed.
			this.gameObject.animation["Daying_on_belt"].speed = 0.1f;
		}
		
	}
	
	/// <summary>
	/// After 3 seconds the main camera and the ape's control return.
	/// </summary>
	IEnumerator Came_Change() {
		yield return new WaitForSeconds(3);
		Cam2.enabled=false;
		CamMain.enabled=true;
		Gorrila_Object.GetComponentInParent<Gorrila>().enabled=true;
	}
}
