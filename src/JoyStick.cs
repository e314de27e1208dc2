using UnityEngine;

public class JoyStick : MonoBehaviour {
	public bool joystickEnabled = true;
	// The stick's centre on the screen and how far the pointer may go from it, in pixels.
	public Vector2 center;
	public float radius = 50f;
	Vector2 position;
	
	// Update is called once per frame
	void Update () {
		position = Vector2.zero;
		if(Input.GetMouseButton(0))
		{
			position.x = Mathf.Clamp((Input.mousePosition.x - center.x) / radius, -1f, 1f);
			position.y = Mathf.Clamp((Input.mousePosition.y - center.y) / radius, -1f, 1f);
		}
	}
	
	public Vector2 GetPosition()
	{
		return position;
	}
}
