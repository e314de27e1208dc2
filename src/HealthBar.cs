/*
 * Shrinks this object's x scale as a countdown that starts at 100 seconds and loads the Game Over
 * scene once the scale goes below zero. While the scale is between 0.7 and 0.8, it shows a prompt
 * to kill one named Enemy, taking names in turn through index i from the objects found in Start. A
 * kill reported through GorrilaCollisionScript's event whose name matches refills the time and
 * clears the prompt.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
	public float timeBarValue;
	public float totalTime;
	public GameObject Blinking_Button;
	public TextMesh Blink;
	GameObject lifeAndTimeBar;
	bool consumeLifeFlag;
	/// <summary>
	/// Static so other scripts can read it; Start resets it to 100.
	/// </summary>
	public	 static float mytime = 100f;
	float timebarOffsetx;
	 GameObject[] Health_Increasing_Animals ;
	
	 public static bool Health_Increasing_Animals_bool;
	public static string Health_Increasing_Animals_name;
	public int i;
	// Use this for initialization
	void Start () {
		Health_Increasing_Animals_name=string.Empty;
		mytime = 100;
		totalTime = mytime;
		timeBarValue = this.gameObject.transform.localScale.x;
		Health_Increasing_Animals_bool = false;
		lifeAndTimeBar = GameObject.Find("life and time");
		Health_Increasing_Animals = GameObject.FindGameObjectsWithTag("Enemy");
		i=0;
		GorrilaCollisionScript.GoatCollisionWithObjectType_ += Animal_Killed;
	}
	
	void OnDestroy () {
		GorrilaCollisionScript.GoatCollisionWithObjectType_ -= Animal_Killed;
	}
	
	// Killing the animal asked for brings health back and lets the next prompt come.
	void Animal_Killed(GameObject animal) {
		if(animal.name == Health_Increasing_Animals_name)
		{
			mytime = totalTime;
			Health_Increasing_Animals_bool = false;
			Blinking_Button.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		gameCalculation ();
		Debug.Log("iii"+i);
		
	}
	
	public void gameCalculation() 
	{

		// Tests last frame's scale, so the scene loads on the frame after the scale turns
		// negative.
		if(this.gameObject.transform.localScale.x >= 0.0f) {
			mytime = mytime - Time.deltaTime;
			// With totalTime 100 and mytime 75, x becomes about 0.75; the 0.7–0.8 band is 20 to 30
			// seconds without a refill.
			timeBarValue = (mytime - Time.deltaTime) / totalTime;
			this.gameObject.transform.localScale = new Vector3(timeBarValue, 1, 1);
			
			if(this.gameObject.transform.localScale.x > 0.7f)
		{	
			// Health_Increasing_Animals_bool allows only one prompt at a time, and i must stay
			// within the found objects.
			if(this.gameObject.transform.localScale.x < 0.8f && !Health_Increasing_Animals_bool && i < Health_Increasing_Animals.Length)
			{
				
				Health_Increasing_Animals_name = Health_Increasing_Animals[i].name;
				Blinking_Button.SetActive(true);
				Blink.text = "       Kill "+Health_Increasing_Animals[i].name+"\nTo increase Health";
				Blink.GetComponentInChildren<SpriteRenderer>().enabled = true;
				i++;
				
				
				Health_Increasing_Animals_bool = true;
				Debug.Log("inside life");
				
			}
			
		}
		}
		else 
		{
			
			
			 PlayerPrefs.SetString("GameOver","over");
			 PlayerPrefs.Save();
				Application.LoadLevel("Game Over");
			
		}
		// After four prompts the index wraps to 0 and the wanted name is cleared.
		if(i == 4)
		{i =0;
			Health_Increasing_Animals_name=string.Empty;}
		
		
	}
}
