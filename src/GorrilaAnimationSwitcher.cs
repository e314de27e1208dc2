/*
 * onAnimationCompleteEvent picks a random clip from RandomAnimationNames and plays it on this
 * object by name; the array must not be empty, or indexing element 0 fails.
 */
using UnityEngine;

public class GorrilaAnimationSwitcher : MonoBehaviour
{
	public AnimationClip[] RandomAnimationNames;
	Gorrila gorrilaScript ;
	// Use this for initialization
	void Start () {
	gorrilaScript= transform.GetComponent<Gorrila>();	
	}
	
	public void onAnimationCompleteEvent()
	{
		int index = Random.Range(0, RandomAnimationNames.Length);
		Debug.Log ("OnAnimationCompleteEvent "+RandomAnimationNames[index].name);
		animation.Play(RandomAnimationNames[index].name);
	}
}
