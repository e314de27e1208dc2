using UnityEngine;

public class DialogButton : MonoBehaviour {
	public event System.Action<GameObject> TouchDown_Click_Event;
	
	// A touch only counts while the button is enabled.
	void OnMouseDown () {
		if(enabled && TouchDown_Click_Event != null)
		{
			TouchDown_Click_Event(gameObject);
		}
	}
}
