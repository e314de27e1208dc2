/*
 * Drives the player ape from an on-screen joystick and jump button through a CharacterController,
 * and wakes or calms the animals around it. Each Update first checks a 15-unit sphere on the
 * ShipsLayer layer. In that sphere, Enemy-tagged colliders get their Way_Points enabled; when the
 * sphere is empty, every animal gathered in Start is stopped and set to an idle clip chosen by its
 * name. It then scales speed by the stronger joystick axis, eases time scale back to 1, moves and
 * turns the ape, applies its own vertical fall, picks Walk, Run or Fight Idle and finally checks
 * for water underneath. Start must run first, since it fills the joystick, controller, layer mask
 * and animal list that Update reads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Unity adds a CharacterController when this script is attached, so the GetComponent call in Start
/// finds one.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class Gorrila : MonoBehaviour {
	 public float speed=5.0f;
	public GameObject moveJoystickObject;
	private JoyStick moveJoystick; 		
	public GameObject GorrilaObject;
	 private float finalSpeed;
	private CharacterController character;
	
	private Vector3 velocity;
	private int hitCount;
	private DialogButton jumpButton;
	 public float jumpSpeed=1.0f;
	private bool canJump=true;
	/// <summary>
	/// Only the y part is used: a jump sets it to jumpSpeed, the fall lowers it each frame, and
	/// landing resets it to 0.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
	public float radius=5;
	private float distance;
	int enemyLayer ;
	GameObject[] List_of_Animals;
	public Camera cam1,cam2;
	
	public int chek;
	public GameObject hunter;
	public Vector3 stuff;
	
	public	GameObject		camera;
	public	AudioClip		clickSound;
	AudioSource		mainAudioSource;
	// Use this for initialization
	void Start () {
		mainAudioSource = camera.GetComponent<AudioSource>();
		moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
		character = GetComponent<CharacterController>();		
		// GameObject.Find returns null if no object is named JumpButton, and the GetComponent call
		// on it then throws.
		jumpButton = GameObject.Find("JumpButton").GetComponent<DialogButton>();
		jumpButton.TouchDown_Click_Event += JumbButton_OnClick;
		// Builds a bit mask from the layer index; layer 8, for example, gives 1 << 8 = 256.
		enemyLayer = 1 << LayerMask.NameToLayer("ShipsLayer");
		// The list is gathered once, while tags can change later, so the loop below tests the tag
		// again before picking a clip.
		List_of_Animals = GameObject.FindGameObjectsWithTag ("Enemy");
		
	}	
	/// <summary>
	/// Bound to the on-screen jump button in Start; it only jumps while the joystick is enabled
	/// and the ape stands on the ground.
	/// </summary>
	public void JumbButton_OnClick(GameObject sender)
	{
		if(moveJoystick.joystickEnabled && character.isGrounded)
		{
			moveDirection.y = jumpSpeed;
			// A jump both sets the vertical speed used by Move and pushes GorrilaObject's
			// rigidbody up.
			GorrilaObject.rigidbody.AddForce(Vector3.up*5000.0f);
			GorrilaObject.animation.CrossFade("Jump");
		}
	}	
	
	// Update is called once per frame
    void Update () 
	{	
		Collider[] hitColider = Physics.OverlapSphere(GorrilaObject.transform.position,15f,enemyLayer);
		Debug.Log("hitColider"+hitColider.Length);
		if(hitColider.Length > 0)
		{
			for(int i=0;i<hitColider.Length;i++)
			{
				float distance = Vector3.Distance(hitColider[i].gameObject.transform.position,GorrilaObject.transform.position);
				// Distance is taken between transform positions, so a collider that reaches into
				// the sphere can still be 15 or more units away here and be skipped.
				if(distance < 15.0f )
				{
					if(hitColider[i].gameObject.tag == "Enemy" )
					{
						
						hitColider[i].GetComponent<Way_Points>().enabled = true;
					}
				}
			}
		}
		else
		{
			for(int i=0;i<List_of_Animals.Length;i++)
			{
			// Way_Points is turned off for every listed animal, whatever its current tag.
			List_of_Animals[i].gameObject.GetComponent<Way_Points>().enabled = false;
			if(List_of_Animals[i].gameObject.tag == "Enemy")
			{
				// Names must match exactly; any other name keeps its current animation.
				switch(List_of_Animals[i].gameObject.name)
				{
					case "LION":
						List_of_Animals[i].gameObject.animation.Play("idle");
						break;
					case "Deer":
						List_of_Animals[i].gameObject.animation.Play("Eating");
						break;
					case "BEAR":
						List_of_Animals[i].gameObject.animation.Play("4LegsRoar");
						break;
					case "Wolf":
						List_of_Animals[i].gameObject.animation.Play("Rest");
						break;
					case "HIPPOPOTAMUS":
						List_of_Animals[i].gameObject.animation.Play("idle2");
						break;
					case "cheetahh":
					case "panther":
						List_of_Animals[i].gameObject.animation.Play("Fight Idle");
						break;
					case "ZEBRA":
						List_of_Animals[i].gameObject.animation.Play("idleLookAround");
						break;
					case "ELEPHANT":
						List_of_Animals[i].gameObject.animation.Play("idleEat");
						break;
					case "Fox":
						List_of_Animals[i].gameObject.animation.Play("idle_eat");
						break;
				}
			}
			}
		}
	
		
		// Both axes become positive, so joystick (-0.3, 0.8) gives (0.3, 0.8) and, with the
		// default speed of 5, finalSpeed = 5 × 0.8 = 4.
		Vector2 position = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
	
		finalSpeed = speed * (position.x>position.y ? position.x : position.y);
		
		// Adds 0.03 per frame until 1, so from 0.9 it takes four frames: 0.93, 0.96, 0.99, then
		// 1.02 clamped to 1.
		if (Time.timeScale < 1) {
			Time.timeScale += 0.03f;
			if (Time.timeScale > 1)
			{
				Time.timeScale = 1;
			}
		}
		Vector3 forward = transform.TransformDirection(Vector3.forward);
				
		
			// finalSpeed is never negative, so the sign of joystick y alone decides forward or
			// backward.
			if( moveJoystick.GetPosition().y < 0 )
			{
				character.SimpleMove(forward * -finalSpeed);
			}
			else
			{
				character.SimpleMove(forward * finalSpeed);
			}
		
			// Turns by the joystick x value in degrees each frame.
			transform.Rotate( 0, moveJoystick.GetPosition().x, 0) ;			
			
			// Keyboard or controller jump, checked without the joystickEnabled test that the
			// button handler uses.
			if(Input.GetButtonDown ("Jump") && character.isGrounded)
			{
				moveDirection.y = jumpSpeed;
				GorrilaObject.rigidbody.AddForce(Vector3.up*5000.0f);
				GorrilaObject.animation.CrossFade("Jump");
			}			
			
			// Own gravity of 13 units per second squared on the vertical part, applied through
			// Move next to SimpleMove; landing stops the fall.
			moveDirection.y -= 13.0f * Time.deltaTime;
			
			character.Move(moveDirection * Time.deltaTime);
			// Resetting after Move makes the next fall start from zero.
			if(character.isGrounded) moveDirection.y = 0;
			
			if(Mathf.Abs(moveJoystick.GetPosition().y)>0)
			{
				// Walk only plays for a vertical input between 0 and 0.5 while not rising.
				if (Mathf.Abs(moveJoystick.GetPosition().y) < 0.5f && moveDirection.y <= 0)
				{
					GorrilaObject.animation.CrossFade("Walk");
				}
			}
			
			if (Mathf.Abs(moveJoystick.GetPosition().y) >= 0.5f)
			{
				GorrilaObject.animation["Run"].speed = 1.0f;
				
				// CheckRaycasting runs only when not rising; it plays Attack on an obstacle ahead
				// and returning true keeps Run from replacing it.
				if(moveDirection.y <= 0 && !CheckRaycasting())
				{
					GorrilaObject.animation.CrossFade("Run");
				}
			}
			else if (moveJoystick.GetPosition().y == 0 && moveDirection.y <= 0)
			{
				GorrilaObject.animation.CrossFade("Fight Idle");
				
			}
			// Runs last, so standing on water sets time scale to 0.9 again after this frame's 0.03
			// step.
			RayCastWater_Colision();
		
	}

	/// <summary>
	/// Shared by both raycasts and overwritten on each call.
	/// </summary>
	RaycastHit hit;
	public	bool CheckRaycasting()	
		{
		
				// The ray starts 2 units up and reaches 6 units forward.
				Vector3 pos = new Vector3(transform.position.x,transform.position.y+2,transform.position.z);
				Debug.DrawRay(pos,transform.forward*6,Color.red); 
				
				if(Physics.Raycast(pos, transform.TransformDirection(Vector3.forward),out hit, 6))
				{
					Debug.Log("Corocdile_ray hit object:"+hit.transform.name);
					if(hit.transform.tag == "Hurdle" || hit.transform.tag == "Enemy")
					{
						Debug.Log("Rayyyyyyyyyyyyyyyyyyyyyyyyyy");
						 GorrilaObject.animation.Play("Attack");
						return true;
					}
				}
				return false;
	}
	
	public bool RayCastWater_Colision()
		{
				// Starts 0.45 above the pivot and reaches 2.5 down, so it ends about 2.05 below
				// the pivot.
				float height = transform.position.y +0.45f;
			Vector3 center = new Vector3(transform.position.x, height, transform.position.z);
			if(Physics.Raycast(center, transform.TransformDirection(Vector3.down),out hit, 2.5f))
				{
					Debug.Log("ray hit object:"+hit.transform.name);
					if(hit.transform.tag == "water")
					{
						Time.timeScale = 0.9f;
						
						return true;
					}					
				}
				return false;
			}
	
	/// <summary>
	/// Shows cam2 instead of cam1 for one second of scaled time, then switches back.
	/// </summary>
	IEnumerator Came_Change()
	{
		cam1.enabled = false;
		cam2.enabled = true;
		yield return new WaitForSeconds (1);
		cam2.enabled = false;
		cam1.enabled = true;
	}
	
}
