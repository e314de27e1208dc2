using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the Unity host's part. It builds the level, gives the player's input frame by frame and
/// prints what the screen would show, one line a step; Debug.Log goes to standard error.
/// </summary>
static class Program {
	static Level level;
	static int frames;

	static void Main()
	{
		level = new Level();
		Play("standing still", () => frames >= 30);
		Input.mousePosition = new Vector3(100, 150, 0);
		Input.mouseHeld = true;
		Play("running at the deer", () => level.Tiger.animation.playing == "Attack");
		Play("the kill", () => level.Deer.tag == "Untagged");
		Play("control back", () => level.Cam1.enabled);
		level.JumpButton.SendMessage("OnMouseDown");
		Play("jump button", () => true);
		Play("on the water", () => Time.timeScale < 1);
		Play("past the water", () => Time.timeScale == 1 && level.Ape.transform.position.x > 45);
		Play("at the entry stair", () => GorrilaCollisionScript.HomeEntranceChek == 1);
		Play("the hunter's shield", () => level.Cam2.enabled);
		Play("the bullet's camera", () => Bullet() && Bullet().transform.GetChild(0).GetComponent<Camera>().enabled);
		Play("shot", () => level.AnimatedCam.enabled);
		Play("game over", () => Application.loadedLevelName != null);
		System.Console.WriteLine("GameOver: " + PlayerPrefs.GetString("GameOver") + ", level asked for: " + Application.loadedLevelName);
	}

	static GameObject Bullet()
	{
		return GameObject.Find("AS_Bullet(Clone)");
	}

	// Runs frames until the step is reached, at most 20 s of frames; the engine's physics would carry a live bullet forward.
	static void Play(string step, System.Func<bool> reached)
	{
		for (int n = 0; n < 1200 && (n == 0 || !reached()); n++)
		{
			GameObject bullet = Bullet();
			if (bullet) bullet.transform.position += bullet.transform.forward * 5f * Time.deltaTime;
			Engine.Frame();
			frames++;
		}
		GameObject score = GameObject.Find("Score(Clone)");
		string animals = string.Join(", ", new[] { level.Deer, level.Lion, level.Fox, level.Zebra }.Select(a => a.name + " " + a.animation.playing + (a.GetComponent<Way_Points>().enabled ? " walking" : "")));
		System.Console.WriteLine(string.Format("{0,-20} | ape {1} {2} | {3} | popup {4} | lion {5} deer {6} fox {7} | time x{8:F2} | camera {9} | bar {10:F2}",
			step, level.Ape.transform.position, level.Tiger.animation.playing, animals, score ? score.GetComponent<TextMesh>().text : "-",
			NewObjeciveScript.totalLionCount, NewObjeciveScript.totalDeerCount, NewObjeciveScript.totalFoxCount, Time.timeScale,
			level.AnimatedCam.enabled ? "animated" : level.Cam2.enabled ? "cam2" : "cam1", level.Bar.transform.localScale.x));
	}
}
