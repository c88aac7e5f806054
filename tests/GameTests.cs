/*
 * Drives the example game through Program.Command as typed input, then checks the live scene, the
 * static Vidas values and the lines the stubs print. Restart resets the engine's statics (the
 * PlayerPrefs cache, Time, the quit flag, the screen size and the level list) and sends console
 * output to this test's writer, so Said counts only lines printed during this test. Load also
 * deletes the saved prefs file, so no record carries over from earlier runs.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	StringWriter output = new StringWriter();

	// A new run of the example's level, with no record saved
	void Load (int level) {
		File.Delete("PlayerPrefs.txt");
		Restart(level);
	}

	void Restart (int level) {
		// Nulling the private cache makes PlayerPrefs read the file again on next use, so after a
		// restart only what Save wrote is seen.
		typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Console.SetOut(output);
		Time.time = 0;
		Time.timeScale = 1;
		Engine.quit = false;
		Screen.SetResolution(480, 800, true);
		Program.Register();
		Engine.Load(level);
	}

	void Run (params string[] commands) {
		foreach (string command in commands) Program.Command(command);
	}

	GameObject Find (string name) {
		return Engine.Live().Find(delegate (GameObject o) { return o.name == name; });
	}

	int Count (string name) {
		return Engine.Live().FindAll(delegate (GameObject o) { return o.name == name; }).Count;
	}

	int Said (string line) {
		// Trimming drops the carriage return that WriteLine leaves before each newline on Windows;
		// only whole lines equal to the text are counted.
		return Array.FindAll(output.ToString().Split('\n'), delegate (string l) { return l.Trim() == line; }).Length;
	}

	float Alpha (string name) {
		// Reading material returns the renderer's own copy, made at first use, so this looks at
		// the same copy any script already took.
		return Find(name).GetComponent<Renderer>().material.color.a;
	}

	[Fact]
	public void RoundWaitsPausedUntilTheFirstClickAndEscapeQuitsBeforeIt () {
		Load(0);
		// Before the first click the game is expected to stay paused at time scale 0, with both
		// prompts fully opaque.
		Run("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Alpha("GetReady"));
		Assert.Equal(1, Alpha("Tap"));
		// After the click the prompts have faded and escape does not quit; in a fresh run, escape
		// before any click quits, so quit is printed exactly once.
		Run("click", "wait 1.1", "escape");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Alpha("GetReady") <= 0 && Alpha("Tap") <= 0);
		Assert.False(Engine.quit);
		Load(0);
		Run("escape");
		Assert.True(Engine.quit);
		Assert.Equal(1, Said("quit"));
	}

	[Fact]
	public void DoubleAdIsAskedForOnceARun () {
		// The private static is reset by reflection so earlier tests do not affect the count; the
		// reload asked through Application.LoadLevel happens at the end of the next frame, and
		// across both loads "ad 0" may be printed only once.
		typeof(Vidas).GetField("first", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Load(0);
		Run("wait 0.1");
		Application.LoadLevel(0);
		Run("wait 0.1");
		Assert.Equal(1, Said("ad 0"));
	}

	[Fact]
	public void BirdsSpawnFlyLeftLaughOnceAndCostALifePastFinish () {
		Load(0);
		// The screen is expected to have become 800x1280 within the first second, and no bird may
		// spawn while the game is paused.
		Run("wait 1");
		Assert.Equal(800, Screen.width);
		Assert.Equal(1280, Screen.height);
		Assert.Equal(0, Count("Bird"));
		// A bird is copied at the spawner's x of 4 on the click and moves at speed -2, so one
		// second of 60 frames of 1/60 s brings it to about 4 - 2 = 2.
		Run("click", "wait 1");
		Assert.Equal(1, Count("Bird"));
		Assert.InRange(Find("Bird").transform.position.x, 1.9f, 2.1f);
		Assert.Equal(-2, Find("Bird").GetComponent<MoveBirds>().speed);
		// By 1.6 s a second bird has spawned; 1.5 s later the first laughs once without yet
		// costing a life, and a second after that it has crossed Finish at -4, gone and cost the
		// third life.
		Run("wait 0.6");
		Assert.Equal(2, Count("Bird"));
		Run("wait 1.5");
		Assert.Equal(1, Said("sound risa"));
		Assert.Equal(0, Count("SpentLife3"));
		Run("wait 1");
		Assert.Equal(2, Count("Bird"));
		Assert.Equal(0, Count("Life3"));
		Assert.Equal(1, Count("SpentLife3"));
		Assert.True(Find("Bird").transform.position.x > -4);
	}

	[Fact]
	public void ThreeLostLivesEndTheGameAndAClickASecondLaterReplays () {
		Load(0);
		// Three birds passing Finish in 7.5 s end the game, with one vibration and all lives
		// spent.
		Run("click", "wait 7.5");
		Assert.Equal(1, Said("vibrate"));
		Assert.True(Vidas.gameOver);
		Assert.Equal(0, Count("Life1") + Count("Life2") + Count("Life3"));
		Assert.Equal(3, Count("SpentLife1") + Count("SpentLife2") + Count("SpentLife3"));
		float x = Find("Bird").transform.position.x;
		int birds = Count("Bird");
		// After game over birds neither move nor spawn, the GameOver overlay rises above y 1 with
		// alpha past 1, and the score panel comes to y 0 showing score 0 and the record text.
		Run("wait 1.5");
		Assert.Equal(x, Find("Bird").transform.position.x);
		Assert.Equal(birds, Count("Bird"));
		Assert.True(Alpha("GameOver") > 1);
		Assert.True(Find("GameOver").transform.position.y > 1);
		Assert.Equal(0, Find("ScorePanel").transform.position.y);
		Assert.Equal("0", Find("ScoreText").GetComponent<GUIText>().text);
		Assert.True(Find("RecordText").GetComponent<GUIText>().enabled);
		// A click right after game over must not replay; a second later escape quits, and once
		// quit is cleared a click starts a new paused round with its lives back.
		Run("click");
		Assert.Equal(0, Count("Life3"));
		Run("wait 1", "escape");
		Assert.True(Engine.quit);
		Engine.quit = false;
		Run("click", "wait 0.1");
		Assert.Equal(1, Count("Life3"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RecordIsReplacedOnlyWhenBeatenAndSurvivesARestart () {
		Load(0);
		// Two seconds after the click the bird is at x 0, where the centre click hits it, so score
		// and record become 1; the record is then zeroed in memory to show that Restart reads it
		// back from the file, and a later game of 0 points leaves it at 1.
		Run("click", "wait 2", "click", "wait 7");
		Assert.Equal(1, Vidas.record);
		Vidas.record = 0;
		Restart(0);
		Run("wait 0.1");
		Assert.Equal(1, Vidas.record);
		Run("click", "wait 7.5");
		Assert.True(Vidas.gameOver);
		Vidas.record = 0;
		Restart(0);
		Run("wait 0.1");
		Assert.Equal(1, Vidas.record);
	}

	[Fact]
	public void ScoreAndRecordTextsShowTheirValues () {
		Load(0);
		Run("wait 0.1");
		// Setting the statics directly shows that the texts follow them within a frame.
		Vidas.score = 5;
		Vidas.record = 7;
		Run("wait 0.1");
		Assert.Equal("5", Find("ScoreText").GetComponent<GUIText>().text);
		Assert.Equal("7", Find("RecordText").GetComponent<GUIText>().text);
	}

	[Fact]
	public void AShotAtABirdsCentreScoresAndAtAWingBringsItDown () {
		Load(0);
		// The first click fires before any bird exists, so only the shot sound plays.
		Run("click");
		Assert.Equal(1, Said("sound shoot"));
		Assert.Equal(0, Said("sound matado") + Said("sound desplumado"));
		// At 2 s the bird's centre box, 0.5 wide around x 0, is under the centre ray, so it scores
		// and leaves a DeadBird copy that is gone 3.1 s later.
		Run("wait 2", "click");
		Assert.Equal(1, Vidas.score);
		Assert.Equal(1, Said("sound matado"));
		Assert.Equal(1, Count("Bird"));
		Assert.Equal(1, Count("DeadBird"));
		Run("wait 3.1");
		Assert.Equal(0, Count("DeadBird"));
		Load(0);
		// At about 1.7 s the bird is near x 0.6, so its centre box spans about 0.35 to 0.85 and
		// the left wing 0.6 behind it sits under the ray at x 0: no score, feathers that last
		// about 2 s, and a falling bird that costs a life once gone.
		Run("click", "wait 1.7", "click");
		Assert.Equal(0, Vidas.score);
		Assert.Equal(1, Said("sound desplumado"));
		Assert.Equal(1, Count("Bird"));
		Assert.Equal(1, Count("FallingBird"));
		Assert.Equal(1, Count("Feathers"));
		Run("wait 2.1");
		Assert.Equal(0, Count("Feathers"));
		Assert.Equal(1, Count("FallingBird"));
		Run("wait 1");
		Assert.Equal(0, Count("FallingBird"));
		Assert.Equal(1, Count("SpentLife3"));
	}

	[Fact]
	public void AShotInLevelOneScoresAndLeavesBones () {
		Load(1);
		// Level 1's single box of side 1 is hit at the centre, leaving bones between x -0.5 and
		// 0.5 on the z 0 plane.
		Run("click", "wait 2", "click");
		Assert.Equal(1, Vidas.score);
		Assert.Equal(1, Said("sound matado"));
		Assert.Equal(1, Count("Bird"));
		Assert.InRange(Find("Bones").transform.position.x, -0.5f, 0.5f);
		Assert.Equal(0, Find("Bones").transform.position.z);
	}

	[Theory]
	[InlineData(ScrollDirection.LeftToRight, -0.1f, 0)]
	[InlineData(ScrollDirection.DownToUp, 0, -0.1f)]
	[InlineData(ScrollDirection.LeftToRightAndDownToUp, -0.1f, -0.1f)]
	public void BackgroundScrollsOnlyWhilePlaying (ScrollDirection direction, float x, float y) {
		Load(0);
		// The offset must stay put while paused and move by the expected amount over the first
		// second of play, compared to three decimal places.
		Find("Background").GetComponent<ShiftTexture>().direction = direction;
		Run("wait 0.1");
		Material mat = Find("Background").GetComponent<Renderer>().material;
		Vector2 paused = mat.mainTextureOffset;
		Run("wait 1");
		Assert.Equal(paused, mat.mainTextureOffset);
		Run("click", "wait 1");
		Assert.Equal(paused.x + x, mat.mainTextureOffset.x, 3);
		Assert.Equal(paused.y + y, mat.mainTextureOffset.y, 3);
	}

	[Theory]
	[InlineData(ImageStretchEnum.FitWidth, false, ImageAlignmentEnum.Center, 800, 1280, false, 0.625f, 1, 0)]
	[InlineData(ImageStretchEnum.FitWidth, true, ImageAlignmentEnum.Top, 800, 1280, false, 0.625f, 2, -5)]
	[InlineData(ImageStretchEnum.FitHeight, false, ImageAlignmentEnum.Center, 300, 400, false, 2, 1, 0)]
	[InlineData(ImageStretchEnum.FitHeight, true, ImageAlignmentEnum.Center, 300, 400, false, 1, 1, 0)]
	[InlineData(ImageStretchEnum.FitWidthAndHeight, false, ImageAlignmentEnum.Center, 800, 1280, false, 0.625f, 1, 0)]
	[InlineData(ImageStretchEnum.FitWidthAndHeight, true, ImageAlignmentEnum.Center, 800, 1280, false, 1, 1, 0)]
	[InlineData(ImageStretchEnum.FitWidthAndHeight, true, ImageAlignmentEnum.Bottom, 1280, 800, false, 1.6f, 4, 15)]
	[InlineData(ImageStretchEnum.FitWidthAndHeight, false, ImageAlignmentEnum.Top, 800, 1280, true, 1.25f, 3, -10)]
	public void PlaneIsStretchedToTheScreenOnce (ImageStretchEnum mode, bool keepAspect, ImageAlignmentEnum alignment, int width, int height, bool custom, float x, float y, float top) {
		// The stretch runs in the first frames and then switches itself off; it is re-enabled with
		// new settings and a new screen size, and "wait 0.02" rounds to one frame, in which it
		// must apply once and switch off again.
		Load(0);
		Run("wait 0.1");
		ImageStretch stretch = Find("Background").GetComponent<ImageStretch>();
		Assert.False(stretch.enabled);
		stretch.mode = mode;
		stretch.maintainAspectRatio = keepAspect;
		stretch.alignment = alignment;
		stretch.customScale = custom;
		stretch.x = 2;
		stretch.y = 3;
		Screen.SetResolution(width, height, true);
		stretch.enabled = true;
		Run("wait 0.02");
		Transform t = Find("Background").transform;
		Assert.Equal(x, t.localScale.x, 3);
		Assert.Equal(y, t.localScale.y, 3);
		Assert.Equal(top, t.position.y, 3);
		Assert.False(stretch.enabled);
	}

	[Theory]
	[InlineData(ImageStretchEnum.FitWidth, 800, 100)]
	[InlineData(ImageStretchEnum.FitHeight, 300, 1280)]
	[InlineData(ImageStretchEnum.FitWidthAndHeight, 800, 1280)]
	[InlineData(ImageStretchEnum.None, 300, 100)]
	public void SpriteIsSizedFromThePixelPerfectCamera (ImageStretchEnum mode, float width, float height) {
		// The title starts at 300x100 from Build; a stretched side is expected to take the
		// screen's 800 width or the pixel-perfect camera's 1280 height, and any stretch sets
		// customSize.
		Load(0);
		Find("Title").GetComponent<ImageStretch>().mode = mode;
		Run("wait 0.1");
		exSprite sprite = Find("Title").GetComponent<exSprite>();
		Assert.Equal(width, sprite.width);
		Assert.Equal(height, sprite.height);
		Assert.Equal(mode != ImageStretchEnum.None, sprite.customSize);
	}

	[Fact]
	public void PrivacyButtonOpensItsPageOnlyWhenClicked () {
		Load(0);
		// The click at (100, 100) misses every box; the click at (656, 1152) at 800x1280 lands on
		// the privacy button's box at world (2, 4).
		Run("wait 0.1", "click 100 100");
		Assert.Equal(0, Said("open http://www.studio.example/privacy-policy.html"));
		Run("click 656 1152");
		Assert.Equal(1, Said("open http://www.studio.example/privacy-policy.html"));
	}
}
