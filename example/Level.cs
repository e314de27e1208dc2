/*
 * Builds the scene's objects in the constructor, each one made before a script field is set to it:
 * the cameras and on-screen controls, an inactive prefab holder, the four animals, the water and
 * the stair, then the ape with its Tiger child, the hunter and the health bar. Scripts added here
 * get their Start on the first Engine.Frame, after all these fields are already set. The public
 * fields hand the objects to the caller.
 */
using UnityEngine;

/// <summary>
/// The small level, built in code with the stand-in: only the objects, components and field values that the
/// scripts look up or use, with blank art. The ape starts at the origin facing +x; the deer, the water, the
/// entry stair and the hunter lie ahead on its way.
/// </summary>
public class Level {
	public GameObject Ape, Tiger, Stick, JumpButton, Hint, AttackButton, Blinking_Button, Bar, Hunter, Bullet;
	public GameObject Deer, Lion, Fox, Zebra;
	public Camera Cam1, Cam2, AnimatedCam;
	public TextMesh Blink;

	/// <summary>
	/// The parent is set before localPosition, so the given position is relative to the parent: the
	/// parent setter keeps the new object at the world origin, then localPosition overwrites it.
	/// For example, the Muzzle at (0, 0, -1) under the shield ends one unit behind the shield along
	/// the shield's facing.
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		GameObject obj = new GameObject(name) { tag = tag };
		obj.transform.parent = parent == null ? null : parent.transform;
		obj.transform.localPosition = position;
		obj.transform.localRotation = Quaternion.identity;
		return obj;
	}

	/// <summary>
	/// Each camera sits 5 up and 10 back from its parent, which is the world here, with an
	/// AudioSource on the same object. Cam1 and Cam2 share the MainCamera tag, and Camera.main
	/// returns the first enabled one, so only Cam1 counts until the cameras are switched.
	/// </summary>
	static Camera MakeCamera(string name, GameObject parent, string tag, bool on)
	{
		Camera cam = Make(name, new Vector3(0, 5, -10), parent, tag).AddComponent<Camera>();
		cam.gameObject.AddComponent<AudioSource>();
		cam.enabled = on;
		return cam;
	}

	static GameObject Box(GameObject obj, Vector3 size)
	{
		obj.AddComponent<BoxCollider>().size = size;
		return obj;
	}

	/// <summary>
	/// An animal is a pair: a parent at (x, 0, z) that carries the score tag, and an Enemy-tagged
	/// child one unit up that carries the 1 by 3 by 1 box and the animation. Its waypoints are
	/// world positions; for the deer they are (23, 1, 0) and back to (20, 1, 0). Way_Points starts
	/// disabled, so the animal stands still until a script enables it.
	/// </summary>
	static GameObject Animal(string name, string scoreTag, float x, float z)
	{
		GameObject animal = Make(name, new Vector3(0, 1, 0), Make(name + " parent", new Vector3(x, 0, z), null, scoreTag), "Enemy");
		// Here the first layer name asked for gets 8, so ShipsLayer is 8 and the Tiger's
		// ShipsLayer_Hunter is 9.
		animal.layer = LayerMask.NameToLayer("ShipsLayer");
		Box(animal, new Vector3(1, 3, 1)).AddComponent<Animation>();
		Way_Points way = animal.AddComponent<Way_Points>();
		way.waypoints = new Vector3[] { new Vector3(x + 3, 1, z), new Vector3(x, 1, z) };
		way.enabled = false;
		return animal;
	}

	public Level()
	{
		Cam1 = MakeCamera("Main Camera", null, "MainCamera", true);
		Cam2 = MakeCamera("cam2", null, "MainCamera", false);
		AnimatedCam = MakeCamera("Animated Camera", null, "Untagged", false);
		Stick = Make("JoyStick", Vector3.zero);
		JoyStick joyStick = Stick.AddComponent<JoyStick>();
		// With the default radius of 50, a pointer at (100, 150) gives a stick position of (0, 1).
		joyStick.center = new Vector2(100, 100);
		JumpButton = Make("JumpButton", Vector3.zero);
		JumpButton.AddComponent<DialogButton>();
		Hint = Make("Hint", Vector3.zero);
		AttackButton = Make("AttackButton", Vector3.zero);
		// The button starts with its renderer off and the object inactive.
		AttackButton.AddComponent<Renderer>().enabled = false;
		AttackButton.SetActive(false);

		// Prefabs lie under an inactive holder, so only their copies take part.
		GameObject prefabs = Make("Prefabs", Vector3.zero);
		// The popup sits 3 units above wherever a copy is placed, and its renderer is off.
		GameObject score = Make("Score", new Vector3(0, 3, 0), prefabs);
		score.AddComponent<TextMesh>();
		score.AddComponent<Renderer>().enabled = false;
		GameObject blood = Make("Blood", Vector3.zero, prefabs);
		// The bullet's only child is its camera, so on a copy that camera is reached as
		// GetChild(0).
		Bullet = Box(Make("AS_Bullet", Vector3.zero, prefabs, "Bullet"), new Vector3(0.3f, 0.3f, 0.3f));
		Make("Bullet Camera", new Vector3(0, 0.5f, -2), Bullet).AddComponent<Camera>().enabled = false;
		// The holder is deactivated after its children are made, so Find, Update and colliders
		// skip them. Instantiate copies with no parent and keeps the child's own activeSelf, so
		// the copies are live.
		prefabs.SetActive(false);

		// The deer lies 20 units ahead on the ape's way; the zebra is 40 units behind it, off that
		// way.
		Deer = Animal("Deer", "deer", 20, 0);
		Lion = Animal("LION", "lion", 25, 14);
		Fox = Animal("Fox", "fox", 60, -14);
		Zebra = Animal("ZEBRA", "zebra", -40, 10);
		// The water box spans x 37 to 43 and is only 0.2 high. It has no Rigidbody, so only a box
		// with one, such as the Tiger's, can touch it.
		Box(Make("Water", new Vector3(40, 0, 0), null, "water"), new Vector3(6, 0.2f, 6));
		// The stair box spans x 49.5 to 50.5 and y 0.5 to 1.5.
		Box(Make("Entry Stair", new Vector3(50, 1, 0)), new Vector3(1, 1, 4));

		Ape = Make("Ape", Vector3.zero);
		// A 90 degree turn about y takes forward (0, 0, 1) to (1, 0, 0).
		Ape.transform.rotation = Quaternion.Euler(0, 90, 0);
		Ape.AddComponent<CharacterController>();
		// The Tiger child carries the scripts and the Rigidbody that collisions need. Because it
		// sits under the Ape, its box never counts as touching the Ape's CharacterController.
		Tiger = Make("Tiger", new Vector3(0, 1, 0), Ape);
		Tiger.layer = LayerMask.NameToLayer("ShipsLayer_Hunter");
		Tiger.AddComponent<Animation>();
		Tiger.AddComponent<Rigidbody>();
		Tiger.AddComponent<BoxCollider>();
		GorrilaCollisionScript collisions = Tiger.AddComponent<GorrilaCollisionScript>();
		collisions.scoreObject = score;
		collisions.bullet = Bullet;
		collisions.Blood = blood;
		collisions.cam1 = Cam1;
		collisions.cam2 = Cam2;
		collisions.AnimatedCam = AnimatedCam;
		collisions.AttackButton = AttackButton;
		collisions.hintBtn = Hint;
		collisions.Joystick_Obj = Stick;
		collisions.JumpBtn = JumpButton;
		collisions.FireSound = new AudioClip { name = "Fire" };
		collisions.Gorrilla_DeathSound = new AudioClip { name = "Gorrilla Death" };
		Tiger.AddComponent<GorrilaAnimationSwitcher>().RandomAnimationNames = new AnimationClip[] { new AnimationClip { name = "Idle" }, new AnimationClip { name = "Chest Beat" } };
		// Gorrila goes on the Ape, the root that moves, and is handed the Tiger and both cameras.
		Gorrila gorrila = Ape.AddComponent<Gorrila>();
		gorrila.moveJoystickObject = Stick;
		gorrila.GorrilaObject = Tiger;
		gorrila.cam1 = Cam1;
		gorrila.cam2 = Cam2;
		gorrila.camera = Cam1.gameObject;

		// The hunter stands facing the ape's way, its shield a step ahead and the muzzle behind the shield.
		Hunter = Box(Make("Hunter", new Vector3(0, 1, 0), Make("Hunter parent", new Vector3(70, 0, 0), null, "hunter_parent"), "hunt"), Vector3.one);
		// Turned -90 degrees about y, the hunter faces -x. So the shield at local (0, 0, 1.5)
		// lands at (68.5, 1, 0), and the muzzle, one unit behind the shield, lands at (69.5, 1,
		// 0).
		Hunter.transform.rotation = Quaternion.Euler(0, -90, 0);
		Hunter.AddComponent<Animation>();
		// Both the hunter's walk and its turning toward the Tiger stay off until a script enables
		// them.
		Hunter.AddComponent<Way_Points>().waypoints = new Vector3[] { new Vector3(80, 1, 0), new Vector3(80, 1, 10) };
		Hunter.GetComponent<Way_Points>().enabled = false;
		SoldierScript soldier = Hunter.AddComponent<SoldierScript>();
		soldier.target = Tiger.transform;
		soldier.enabled = false;
		HunterScript hunterScript = Hunter.AddComponent<HunterScript>();
		hunterScript.Gorrila_Object = Tiger;
		hunterScript.Cam2 = Cam2;
		hunterScript.CamMain = Cam1;
		hunterScript.Blood = blood;
		GameObject shield = Box(Make("Shield", new Vector3(0, 0, 1.5f), Hunter, "sheild"), new Vector3(0.5f, 1.8f, 2));
		Make("Muzzle", new Vector3(0, 0, -1), shield);

		// The host prints the bar's localScale.x as its length.
		Bar = Make("life and time", new Vector3(0, 8, 0));
		Blinking_Button = Make("Blinking_Button", Vector3.zero);
		// Blinking_Button starts inactive, and the sprite under the Blink text starts hidden.
		Blinking_Button.SetActive(false);
		Blink = Make("Blink", Vector3.zero).AddComponent<TextMesh>();
		Make("Blink Sprite", Vector3.zero, Blink.gameObject).AddComponent<SpriteRenderer>().enabled = false;
		HealthBar healthBar = Bar.AddComponent<HealthBar>();
		healthBar.Blinking_Button = Blinking_Button;
		healthBar.Blink = Blink;
		// The manager is pointed at the bar's own object.
		Bar.AddComponent<HealthBarManager>().HealthBar = Bar;
	}
}
