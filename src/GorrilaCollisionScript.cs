/*
 * Reacts to the ape's collisions. A shield hit starts a slowed shot sequence, touching a hunter
 * shows the attack button, Enemy or Hurdle contact scores and, for Enemy, runs a kill scene,
 * building colliders set a home flag, and a Bullet hit ends the game. Other scripts see this
 * through static fields and the static GoatCollisionWithObjectType_ event, which HealthBar
 * subscribes to. goatCollidedWithObjectType only sets score, which DisplayTextOnCollision then
 * shows. lastHitObject keeps the same collider from scoring twice in a row.
 */
using UnityEngine;
using System.Collections;

public class GorrilaCollisionScript : MonoBehaviour {
	private int score = 0;
	public GameObject scoreObject;	
	static public int col_chek=0;
	private GameObject lastHitObject;
	Gorrila gorrilaScript;
	public GameObject bullet;
	public GameObject Blood;
	public Camera cam1,cam2;
	public GameObject healthBar;
	public TextMesh Health_Increasing_Animals_text;
	public GameObject Blinking_Button;
	public GameObject AttackButton;
	public int AttackButtonChek;
	public static int HomeEntranceChek;
	public static  int BuletChek;
	/// <summary>
	/// Raised with the hit GameObject; HealthBar.Animal_Killed compares its name with the animal it
	/// asked for.
	/// </summary>
	static public	event	System.Action<GameObject>	GoatCollisionWithObjectType_;
	public	Camera  AnimatedCam;
	public AudioClip FireSound;
	public	GameObject	hintBtn;
	public AudioClip Gorrilla_DeathSound;
	public GameObject Joystick_Obj;
	public GameObject JumpBtn;
	
	// Use this for initialization
	void Start () {
		AttackButtonChek = 0;
		HomeEntranceChek = 0;
		BuletChek = 0;
		// GetComponentInParent also checks this object itself.
		gorrilaScript = transform.GetComponentInParent<Gorrila>();
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so at time scale 0.1 the 0.1 s wait lasts about one real
	/// second before the bullet's first child camera is turned on.
	/// </summary>
	IEnumerator Bullet_Creator(){
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds(0.1f);
		// Finds the bullet by the name Unity gives a clone of a prefab named AS_Bullet.
		GameObject.Find("AS_Bullet(Clone)").transform.GetChild(0).GetComponent<Camera>().enabled	= true;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		
		Debug.Log("colision detected"+collision.gameObject.name);
		if(collision.collider.tag == "sheild")
		{
			collision.collider.gameObject.transform.parent.LookAt(this.gameObject.transform);
			this.gameObject.GetComponentInParent<Gorrila>().enabled = false;
			
			cam1.enabled=false;
			cam2.enabled=true;
			this.gameObject.transform.LookAt(collision.transform.parent);
			GameObject.FindWithTag("hunt").transform.LookAt(this.gameObject.transform);
			// A value of 1 skips the hunt branch and keeps the attack button hidden in Update and
			// OnCollisionExit.
			AttackButtonChek = 1;
			Instantiate(bullet,collision.collider.gameObject.transform.GetChild(0).position,collision.collider.gameObject.transform.GetChild(0).rotation);
			BuletChek = 1;
			StartCoroutine(Bullet_Creator());
			Time.timeScale = 0.1f;
			Camera.main.audio.PlayOneShot(FireSound);
			JumpBtn.SetActive(false);
			hintBtn.SetActive(false);
			Joystick_Obj.SetActive(false);
			
			Debug.Log("i am");
		}
		
		if(collision.collider.tag == "hunt" && AttackButtonChek != 1)
		{
			AttackButton.SetActive(true);
			AttackButton.renderer.enabled = true;
			collision.collider.gameObject.GetComponent<SoldierScript>().enabled = true;
			Debug.Log("hunt");
			if(collision.collider.gameObject != lastHitObject) {
				lastHitObject = collision.collider.gameObject;
				// Score is chosen from the parent's tag, not the collider's own tag.
				goatCollidedWithObjectType(collision.gameObject.transform.parent.tag);
				
				GoatCollisionWithObjectType_(collision.gameObject);
				
			}
		}	
		
		
		
		if(collision.collider.tag == "Hurdle" || collision.collider.tag == "Enemy")
		{
			
			Debug.Log("ParentOfCollionedOnbject :"+collision.transform.parent.name);
			if(collision.collider.tag == "Enemy")
			{
				this.gameObject.transform.LookAt(collision.collider.gameObject.transform);
				this.gameObject.GetComponentInParent<Gorrila>().enabled = false;
				cam1.enabled=false;
				cam2.enabled=true;
				// Once untagged, the animal no longer matches the Enemy branch here or in
				// Gorrila.Update.
				collision.gameObject.tag = "Untagged";
				GameObject.Find("JumpButton").GetComponent<DialogButton>().enabled=false;
				hintBtn.SetActive(false);
				// After two seconds Collision_Cam_Delay gives back the cameras, control, jump
				// button and hint.
				StartCoroutine(Collision_Cam_Delay());
				Debug.Log("okzz");
			}
			
			
			// Only the last object is remembered, so hitting two objects in turn scores both each
			// time.
			if(collision.collider.gameObject != lastHitObject) {
				lastHitObject = collision.collider.gameObject;
				goatCollidedWithObjectType(collision.gameObject.transform.parent.tag);
				DisplayTextOnCollision();
				GoatCollisionWithObjectType_(collision.gameObject);				
			}
			
			// Kills are matched by exact name; the clip is "death" for LION and Fox but "Death"
			// for Deer.
			if(collision.collider.gameObject.name.Equals("LION"))
			{
			this.gameObject.animation.PlayQueued ("Attack",QueueMode.PlayNow);
			this.gameObject.animation.PlayQueued ("Attack Combo In Place");
			collision.collider.gameObject.GetComponent<Way_Points>().enabled = false;
				collision.collider.gameObject.animation.Stop();
			collision.collider.gameObject.animation.Play ("death");
			collision.collider.gameObject.animation["death"].speed = 0.5f;
				NewObjeciveScript.totalLionCount +=1;
			}
			

			if(collision.collider.gameObject.name.Equals("Deer"))
			{
				this.gameObject.animation.PlayQueued ("Attack",QueueMode.PlayNow);
				this.gameObject.animation.PlayQueued ("Attack Combo In Place");
				collision.collider.gameObject.GetComponent<Way_Points>().enabled = false;
				collision.collider.gameObject.animation.Stop();
				collision.collider.gameObject.animation.Play ("Death");
				collision.collider.gameObject.animation["Death"].speed = 0.5f;
				NewObjeciveScript.totalDeerCount +=1;
			}


			if(collision.collider.gameObject.name.Equals("Fox"))
			{
				
				this.gameObject.animation.PlayQueued ("Attack",QueueMode.PlayNow);
				this.gameObject.animation.PlayQueued ("Attack Combo In Place");
				collision.collider.gameObject.GetComponent<Way_Points>().enabled = false;
				collision.collider.gameObject.animation.Stop();
				collision.collider.gameObject.animation.Play ("death");
				NewObjeciveScript.totalFoxCount +=1;
						
			}

		}
		
		
		// Set on entering either collider and cleared in OnCollisionExit, which also accepts
		// MainBuilding Interior.
		if(collision.collider.gameObject.name.Equals("Entry Stair") || collision.collider.gameObject.name.Equals("MainBuilding Outer"))
		{
			HomeEntranceChek = 1;
			Debug.Log("Home"+HomeEntranceChek);
			
		}
		
		if(collision.collider.tag == "Bullet")
		{
			AnimatedCam.enabled = true;
			// Destroy takes effect at the end of the frame, so the bullet's child is still
			// readable on the next line.
			Destroy(collision.collider.gameObject);
			GameObject bld  = (GameObject)Instantiate(Blood,collision.collider.gameObject.transform.GetChild(0).position,collision.collider.gameObject.transform.GetChild(0).rotation);
			this.gameObject.animation.Play("Death Back");
			Destroy(bld,0.7f);
			
			StartCoroutine(GameOver());
			Camera.main.audio.PlayOneShot(Gorrilla_DeathSound);
		}
		
	}
	/// <summary>
	/// Waits 0.5 scaled seconds, stores GameOver as "over", then loads the Game Over scene.
	/// </summary>
	IEnumerator GameOver(){
		yield return new WaitForSeconds(0.5f);
		PlayerPrefs.SetString("GameOver","over");
		PlayerPrefs.Save();
		Application.LoadLevel("Game Over");}
	
	void OnCollisionExit(Collision collision)
	{
		if(AttackButtonChek != 1)
		{
			AttackButton.SetActive(false);
		}
		if(collision.collider.gameObject.name.Equals("Entry Stair") || collision.collider.gameObject.name.Equals("MainBuilding Outer") || collision.collider.gameObject.name.Equals("MainBuilding Interior"))
		{
			HomeEntranceChek = 0;
			Debug.Log("Home"+HomeEntranceChek);
			
		}
	}
	
	
	private void DisplayTextOnCollision(){
		GameObject scoretxt = (GameObject)Instantiate(scoreObject,scoreObject.transform.position,scoreObject.transform.rotation);
		scoretxt.renderer.enabled=true;
		TextMesh textMesh = scoretxt.GetComponent<TextMesh>();
		// Shows whatever score the last matching tag set; it starts at 0 and an unknown tag leaves
		// it unchanged.
		textMesh.text = ""+score;
		
		
		//Text Tween Code
		iTween.ScaleTo(scoretxt,iTween.Hash("x",0.4F,"y",0.4F,"time",0.3F,"easetype",iTween.EaseType.easeOutBack));
		// Drifts right by 0.1 to 0.9 units and up by 1 over one second while fading out.
		iTween.MoveTo(scoretxt,iTween.Hash("x",scoretxt.transform.position.x+(Random.Range(1f,9f)/10),"y",scoretxt.transform.position.y+1,"time",1F,"easetype",iTween.EaseType.easeOutBack));
		iTween.FadeTo(scoretxt,iTween.Hash("alpha",0,"time",1F));
		
		Destroy(scoretxt,2F);
	}
	
	public void goatCollidedWithObjectType(string tag){
		// Tags must match exactly; an unlisted tag keeps the previous score.
		switch (tag)
		{
		case "zebra":
			score = 10;
			break;
		case "lion":
			score = 20;
			break;
		case "elephent":
			score = 25;
			break;
		case "uncatagory":
			score = 30;
			break;
		case "hipo":
			score = 35;
			break;
		case "deer":
			score = 10;
			break;
		case "panther":
			score = 15;
			break;
		case "beer":
			score = 20;
			break;
		case "cheetah":
			score = 25;
			break;
		case "wolf":
			score = 15;
			break;
			
		case "hunter_parent":
			score = 15;
			break;
			
		case "gorila":
			score = 15;
			break;

			
		case "fox":
			score = 15;
			break;
		}
	}
	
	IEnumerator Collision_Cam_Delay() {
		yield return new WaitForSeconds(2);
		cam1.enabled = true;
		cam2.enabled = false;
		// Clears the LookAt turn made when the enemy was hit.
		this.gameObject.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		this.gameObject.GetComponentInParent<Gorrila>().enabled = true;
		GameObject.Find("JumpButton").GetComponent<DialogButton>().enabled=true;
		hintBtn.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(AttackButtonChek == 1)
		{
			AttackButton.SetActive(false);
		}
		
	}
	
}
