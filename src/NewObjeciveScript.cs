/*
 * Three static counters, for lions, deer and foxes, shared by all instances; they start at zero.
 */
using UnityEngine;

public class NewObjeciveScript : MonoBehaviour {
	public static int totalLionCount;
	public static int totalDeerCount;
	public static int totalFoxCount;
}
