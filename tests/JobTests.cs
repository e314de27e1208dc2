/*
 * Drives the game's scripts through whole frames and checks one behaviour per test. Each test
 * builds a fresh Level, then steers it by setting input, moving the ape or writing HealthBar's
 * statics. It then plays a counted number of frames and asserts on positions, playing clips, tags,
 * enabled flags, Time.timeScale and PlayerPrefs. Engine.Reset runs in the constructor before the
 * level is built and again in Dispose after the test. Where timing matters, frame counts are
 * chosen to assert just before and just after an event.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds the start's level and plays the stand-in's frames, one job a test.</summary>
public class JobTests : System.IDisposable {
	/// <summary>
	/// Rebuilt for every test, since xUnit creates a new instance of the class for each test it
	/// runs.
	/// </summary>
	readonly Level level;

	public JobTests()
	{
		Engine.Reset();
		level = new Level();
		// One frame runs before any test body, so every test starts from a level that has already
		// been through its first frame.
		Frames(1);
	}

	/// <summary>
	/// xUnit calls this after each test, so the reset also follows tests that fail partway.
	/// </summary>
	public void Dispose() { Engine.Reset(); }

	// The collision event reaches HealthBar, which restores health for the animal it asked for.
	static void AskFor(string name)
	{
		HealthBar.Health_Increasing_Animals_name = name;
		// Health drops to 50 so a test can see a kill raise it, as the Kill and Hunter tests
		// expect 100 afterwards.
		HealthBar.mytime = 50;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	static void Stick(float x, float y)
	{
		// Maps a deflection in -1..1 to a pointer position around (100, 100) at 50 pixels per
		// unit: Stick(0, 1) gives (100, 150) and Stick(1, 0) gives (150, 100).
		Input.mousePosition = new Vector3(100 + 50 * x, 100 + 50 * y, 0);
		// Nothing here releases the pointer, so it stays held for the rest of the test.
		Input.mouseHeld = true;
	}

	/// <summary>
	/// Only x and z are given; y is always set to 0.
	/// </summary>
	void PutApe(float x, float z) { level.Ape.transform.position = new Vector3(x, 0, z); }

	string Clip(GameObject obj) { return obj.animation.playing; }

	/// <summary>
	/// An animal counts as walking while its Way_Points component is enabled.
	/// </summary>
	bool Walks(GameObject animal) { return animal.GetComponent<Way_Points>().enabled; }

	/// <summary>
	/// Full forward for 60 frames should bring the ape near x = 5, and 60 frames at -0.4 should
	/// bring it back to about x = 3, two units back. A sideways stick must turn it to face -z
	/// within 90 frames, and y above 1.99 after one frame checks that a fall begins from rest.
	/// </summary>
	[Fact]
	public void Move_RunsWalksBackAndTurnsWithTheStick()
	{
		Stick(0, 1);
		Frames(60);
		Assert.InRange(level.Ape.transform.position.x, 4.9f, 5.1f);
		Assert.Equal("Run", Clip(level.Tiger));
		Stick(0, -0.4f);
		Frames(60);
		Assert.InRange(level.Ape.transform.position.x, 2.9f, 3.1f);
		Assert.Equal("Walk", Clip(level.Tiger));
		Stick(1, 0);
		Frames(90);
		Assert.InRange(level.Ape.transform.forward.z, -1f, -0.99f);
		Assert.Equal("Fight Idle", Clip(level.Tiger));
		// Off a ledge, the fall starts from rest.
		level.Ape.transform.position = new Vector3(0, 2, 0);
		Frames(1);
		Assert.True(level.Ape.transform.position.y > 1.99f);
	}

	/// <summary>
	/// The first press gives an upward force of 5000. Presses with the button disabled, then with
	/// the stick disabled, must add nothing, so the force is still 5000. The Jump input then adds
	/// another 5000 to reach 10000.
	/// </summary>
	[Fact]
	public void Jump_OnlyWhileTheButtonAndTheStickAreEnabled()
	{
		level.JumpButton.SendMessage("OnMouseDown");
		Frames(1);
		Assert.Equal("Jump", Clip(level.Tiger));
		Assert.True(level.Ape.transform.position.y > 0);
		Frames(10);
		level.JumpButton.GetComponent<DialogButton>().enabled = false;
		level.JumpButton.SendMessage("OnMouseDown");
		level.JumpButton.GetComponent<DialogButton>().enabled = true;
		level.Stick.GetComponent<JoyStick>().joystickEnabled = false;
		level.JumpButton.SendMessage("OnMouseDown");
		Assert.Equal(5000f, level.Tiger.rigidbody.force.y);
		Input.PressButton("Jump");
		Frames(1);
		Assert.Equal(10000f, level.Tiger.rigidbody.force.y);
	}

	/// <summary>
	/// Starting clips are checked in the order of the array. With the ape at x = 10 the deer must
	/// walk past x = 20.4 within 30 frames, and moving the ape far off must stop every animal after
	/// one frame.
	/// </summary>
	[Fact]
	public void Animals_IdleWhenFarAndWalkWhenNear()
	{
		GameObject[] animals = { level.Deer, level.Lion, level.Fox, level.Zebra };
		Assert.Equal(new[] { "Eating", "idle", "idle_eat", "idleLookAround" }, animals.Select(Clip));
		PutApe(10, 0);
		Frames(30);
		Assert.True(Walks(level.Deer) && level.Deer.transform.position.x > 20.4f);
		PutApe(-100, -100);
		Frames(1);
		Assert.DoesNotContain(animals, Walks);
	}

	/// <summary>
	/// The deer's collider is widened to 9 by 3 by 1 and the lion placed near the ape at (4, 0);
	/// only the lion is expected to start walking.
	/// </summary>
	[Fact]
	public void Animals_InRangeWakeWhenTheFirstColliderFoundIsFarther()
	{
		level.Deer.GetComponent<BoxCollider>().size = new Vector3(9, 3, 1);
		level.Lion.transform.position = new Vector3(8, 1, 5);
		PutApe(4, 0);
		Frames(1);
		Assert.True(Walks(level.Lion));
		Assert.False(Walks(level.Deer));
	}

	[Fact]
	public void Attack_PlaysWhenRunningAtAnAnimalAhead()
	{
		PutApe(15, 0);
		Stick(0, 1);
		// Stops on the first frame showing Attack, after at most 120 frames, so the asserts see
		// that frame's state.
		for (int i = 0; i < 120 && Clip(level.Tiger) != "Attack"; i++) Frames(1);
		Assert.Equal("Attack", Clip(level.Tiger));
		Assert.Equal("Enemy", level.Deer.tag);
	}

	[Fact]
	public void Water_SlowsTimeThatThenRecovers()
	{
		PutApe(40, 0);
		Frames(1);
		// The third argument compares to three decimal places: 0.9 at x = 40, 0.93 at x = 30, then
		// exactly 1 after three more frames.
		Assert.Equal(0.9f, Time.timeScale, 3);
		PutApe(30, 0);
		Frames(1);
		Assert.Equal(0.93f, Time.timeScale, 3);
		Frames(3);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Kill_ScoresCountsAndGivesControlBackAfterTwoSeconds()
	{
		// Read before the kill so the test checks an increase of one rather than a fixed total.
		int foxes = NewObjeciveScript.totalFoxCount;
		AskFor("Fox");
		PutApe(59.2f, -14);
		Frames(1);
		Assert.False(level.Ape.GetComponent<Gorrila>().enabled || level.Cam1.enabled || level.Hint.activeSelf || level.JumpButton.GetComponent<DialogButton>().enabled);
		Assert.Equal("Untagged", level.Fox.tag);
		Assert.Equal("death", Clip(level.Fox));
		Assert.Equal(foxes + 1, NewObjeciveScript.totalFoxCount);
		Assert.Equal(100, HealthBar.mytime);
		GameObject popup = GameObject.Find("Score(Clone)");
		Assert.Equal("15", popup.GetComponent<TextMesh>().text);
		// After 65 frames the popup has scaled to 0.4 and faded to alpha 0. After 60 more, control
		// is back and the popup is destroyed; a destroyed Unity object converts to false.
		Frames(65);
		Assert.Equal(0.4f, popup.transform.localScale.x, 3);
		Assert.Equal(0f, popup.GetComponent<TextMesh>().color.a);
		Frames(60);
		Assert.True(level.Ape.GetComponent<Gorrila>().enabled && level.Cam1.enabled && level.Hint.activeSelf && level.JumpButton.GetComponent<DialogButton>().enabled);
		Assert.False(popup);
	}

	[Fact]
	public void Hunter_TouchShowsTheAttackButtonScoresOnceAndLeavingHidesIt()
	{
		AskFor("Hunter");
		PutApe(70.6f, 0);
		Frames(1);
		Assert.Equal(100, HealthBar.mytime);
		Assert.True(level.AttackButton.activeSelf && level.AttackButton.renderer.enabled && level.Hunter.GetComponent<SoldierScript>().enabled);
		PutApe(75, 0);
		Frames(1);
		Assert.False(level.AttackButton.activeSelf);
		AskFor("Hunter");
		PutApe(70.6f, 0);
		Frames(1);
		// The second touch leaves health at 50, so the hunter scores only once; precision 0 rounds
		// before comparing.
		Assert.Equal(50, HealthBar.mytime, 0);
	}

	[Fact]
	public void Shield_FiresABulletWhoseCameraComesOnAfterATenthOfASecond()
	{
		PutApe(67.8f, 0);
		Frames(1);
		Assert.False(level.Ape.GetComponent<Gorrila>().enabled || level.JumpButton.activeSelf || level.Hint.activeSelf || level.Stick.activeSelf);
		Assert.Equal(0.1f, Time.timeScale);
		Assert.Equal("Fire", level.Cam2.audio.clip.name);
		Camera bulletCamera = GameObject.Find("AS_Bullet(Clone)").GetComponentInChildren<Camera>();
		Assert.False(bulletCamera.enabled);
		Frames(62);
		Assert.True(bulletCamera.enabled);
	}

	[Fact]
	public void Bullet_KillsTheApeAndEndsTheGame()
	{
		// Spawned at the tiger's position so it hits on the first frame; the game-over level loads
		// 31 frames later, and the blood is gone 12 frames after that.
		GameObject bullet = (GameObject)Object.Instantiate(level.Bullet, level.Tiger.transform.position, Quaternion.identity);
		Frames(1);
		Assert.True(level.AnimatedCam.enabled && !bullet && GameObject.Find("Blood(Clone)"));
		Assert.Equal("Death Back", Clip(level.Tiger));
		Assert.Equal("Gorrilla Death", level.Cam1.audio.clip.name);
		Frames(31);
		Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
		Frames(12);
		Assert.Null(GameObject.Find("Blood(Clone)"));
	}

	[Fact]
	public void HomeEntrance_IsMarkedOnlyWhileTouched()
	{
		PutApe(50, 0);
		Frames(1);
		Assert.Equal(1, GorrilaCollisionScript.HomeEntranceChek);
		PutApe(55, 0);
		Frames(1);
		Assert.Equal(0, GorrilaCollisionScript.HomeEntranceChek);
	}

	[Fact]
	public void RandomIdle_PlaysAClipOfTheList()
	{
		// Sends the completion message directly; the idle is picked at random, so either listed
		// clip passes.
		level.Tiger.SendMessage("onAnimationCompleteEvent");
		Assert.Contains(Clip(level.Tiger), new[] { "Idle", "Chest Beat" });
	}

	[Fact]
	public void HealthBar_PromptsForAnAnimalWhoseKillRestoresHealth()
	{
		// At 79.5 the prompt must name the deer. Killing the deer at x = 19.2 hides it and
		// restores health above 99, and the next prompt names the lion.
		HealthBar.mytime = 79.5f;
		Frames(1);
		Assert.True(level.Blinking_Button.activeSelf && level.Blink.GetComponentInChildren<SpriteRenderer>().enabled);
		Assert.Contains("Kill Deer", level.Blink.text);
		PutApe(19.2f, 0);
		Frames(1);
		Assert.False(level.Blinking_Button.activeSelf);
		Assert.True(HealthBar.mytime > 99);
		HealthBar.mytime = 79.5f;
		Frames(1);
		Assert.Contains("Kill LION", level.Blink.text);
	}

	[Fact]
	public void HealthBar_RunningOutEndsTheGame()
	{
		// 0.05 of health must run out within five frames.
		HealthBar.mytime = 0.05f;
		Frames(5);
		Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void HealthBarManager_LeavesTheBarAsItIs()
	{
		// HealthBar is disabled so its own frames cannot move the scale; the message alone must
		// leave it unchanged.
		level.Bar.GetComponent<HealthBar>().enabled = false;
		float scale = level.Bar.transform.localScale.x;
		Frames(5);
		level.Bar.SendMessage("ManageHealthBarSoldierBullet");
		Assert.Equal(scale, level.Bar.transform.localScale.x);
	}

	[Fact]
	public void Hunter_KillsTheApeThatStaysNearForFourSeconds()
	{
		PutApe(70, 8);
		// 235 frames at (70, 8) must not kill the ape, but 245 must. Afterwards the collider is
		// off, the hunter walks, and the game-over level loads within 300 frames.
		Frames(235);
		Assert.NotEqual("Death2", Clip(level.Tiger));
		Frames(10);
		Assert.Equal("Death2", Clip(level.Tiger));
		Assert.False(level.Tiger.GetComponent<BoxCollider>().enabled);
		Assert.True(Walks(level.Hunter));
		Frames(300);
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void Hunter_ForgetsTheAttackWhenTheApeMovesAway()
	{
		PutApe(70, 8);
		// 60 frames near, 10 away, then 180 near: 240 near in all, past the 235 that did not kill,
		// yet no death, since leaving resets the count.
		Frames(60);
		PutApe(70, 13);
		Frames(10);
		PutApe(70, 8);
		Frames(180);
		Assert.NotEqual("Death2", Clip(level.Tiger));
	}

	[Fact]
	public void Hunter_DiesWhenTheTigerTouchesIt()
	{
		PutApe(70.6f, 0);
		// Touching the hunter plays its death clip at speed 0.1 and the tiger's Attack2 under
		// Cam2. After 181 frames, Cam1 and movement return.
		Frames(1);
		Assert.Equal("Daying_on_belt", Clip(level.Hunter));
		Assert.Equal(0.1f, level.Hunter.animation["Daying_on_belt"].speed);
		Assert.Equal("Attack2", Clip(level.Tiger));
		Assert.True(level.Cam2.enabled && !level.Ape.GetComponent<Gorrila>().enabled);
		Frames(181);
		Assert.True(level.Cam1.enabled && level.Ape.GetComponent<Gorrila>().enabled);
	}
}
