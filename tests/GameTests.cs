/*
 * Drives the game through Program's builders and the engine loop, and checks both the console log
 * and the static game state. The constructor wipes the engine, sends Console into a fresh writer
 * and sets GameTools' flags, so every test starts the same way. Count then tallies the log lines
 * that contain a text. Frames advance only through Engine.Step, at 0.02 seconds each, so each wait
 * is written as a number of frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

// Game state is static: one test at a time, each from a clean start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Collects Debug.Log output too, including every plug-in call, since those print their
	/// arguments.
	/// </summary>
	StringWriter log = new StringWriter();

	public GameTests()
	{
		// Destroys every object and clears routines, saved values and time.
		// ChangeScreen.currentIndex and Scaler.scale are left alone, so a test that depends on
		// them sets them itself.
		Engine.Reset();
		Console.SetOut(log);
		GameTools.score = GameTools.bestScore = 0;
		GameTools.paused = GameTools.mute = false;
		// With dragons moving by default, a level's tutorial hides itself unless a test clears
		// this flag.
		GameTools.moveDragons = true;
		PlayGameServices.signedIn = false;
	}

	int Count(string text)
	{
		// Counts matching lines, not occurrences: a line that holds the text twice counts once.
		return log.ToString().Split('\n').Count(line => line.Contains(text));
	}

	[Fact]
	public void HomeScreenStartResetsThePageAsksForTheSignInLogAndReadsTheBest()
	{
		// Starting at 2 shows that the home screen's Start puts the page back to 0.
		ChangeScreen.currentIndex = 2;
		PlayerPrefs.SetInt("BestScore", 7);
		BuildHomeScreen();
		Engine.Step();
		Assert.Equal(0, ChangeScreen.currentIndex);
		Assert.Equal(7, GameTools.bestScore);
		Assert.Equal(1, Count("PlayGameServices.enableDebugLog(True)"));
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, false)]
	[InlineData(true, true)]
	public void PlayHoldsLevelOneOnlyBeforeTheTutorialAndAboutAlways(bool tutorialSaved, bool about)
	{
		if (tutorialSaved)
			PlayerPrefs.SetString("Tutorial", "Done");
		BuildHomeScreen();
		GameTools.score = 4;
		if (about)
			buttons.About();
		else
			buttons.Play();
		// Held unless the tutorial is saved and Play was pressed. Of the three rows, only (true,
		// false) leaves the level running.
		Assert.Equal(!tutorialSaved || about, GameTools.paused);
		Assert.Equal(GameTools.paused, !GameTools.moveDragons);
		// The score set to 4 above goes back to 0 for the new game.
		Assert.Equal(0, GameTools.score);
		Assert.True(buttons.loader.activeSelf && !buttons.menu.activeSelf);
		Assert.Equal(1, Count("Application.LoadLevel(1)"));
	}

	[Fact]
	public void TutorialStepsThroughItsPagesWhileTheLevelIsHeldThenReleasesIt()
	{
		// Dragons are held, so the tutorial shows its first page.
		GameTools.moveDragons = false;
		BuildLevel();
		Engine.Step();
		Assert.True(tutorial.screens[0].activeSelf);
		tutorial.Next();
		Assert.True(tutorial.screens[1].activeSelf && !tutorial.screens[0].activeSelf);
		tutorial.Next();
		Assert.False(tutorial.screens[1].activeSelf || tutorial.gameObject.activeSelf);
		Assert.True(GameTools.moveDragons && !GameTools.paused);
		Assert.Equal("Done", PlayerPrefs.GetString("Tutorial", "*"));
	}

	[Fact]
	public void TutorialHidesItselfWhileTheLevelIsNotHeld()
	{
		BuildLevel();
		Engine.Step();
		Assert.False(tutorial.gameObject.activeSelf || tutorial.screens[0].activeSelf);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LeaderboardOpensOnceSignedInHoweverManyTapsCameBefore(bool signedIn)
	{
		PlayGameServices.signedIn = signedIn;
		BuildHomeScreen();
		buttons.Leaderboard();
		buttons.Leaderboard();
		// Each tap either asks to authenticate or opens the board, giving 2 of one and 0 of the
		// other.
		Assert.Equal(signedIn ? 0 : 2, Count("authenticate()"));
		Assert.Equal(signedIn ? 2 : 0, Count("showLeaderboard(YOUR_LEADERBOARD_ID, AllTime)"));
		GPGManager.authenticationSucceeded("player");
		// Already signed in, the sign-in answer opens nothing more, so the count stays 2.
		// Otherwise the two waiting taps open a single board.
		Assert.Equal(signedIn ? 2 : 1, Count("showLeaderboard"));
	}

	[Fact]
	public void ShareAndRateHandOnTheirDetails()
	{
		BuildHomeScreen();
		buttons.FB_Share();
		buttons.Rate();
		// string.Join prints each dictionary entry as a KeyValuePair, in the form [key, value].
		foreach (string detail in new[] { "[link, game.example]", "[name, ", "[picture, http://images.example/share.jpg]", "[caption, ", "[description, " })
			Assert.Contains(detail, log.ToString());
		Assert.Equal(1, Count("Application.OpenURL(https://play.google.com/store/apps/details?id=com.example.game"));
	}

	[Fact]
	public void MuteFlipsAndSetsTheMainVolume()
	{
		BuildHomeScreen();
		AudioSource main = GameObject.Find("MainAudio").audio;
		buttons.Mute();
		// Muting sets the MainAudio volume to 0, and unmuting restores it to 1.
		Assert.True(GameTools.mute && main.volume == 0);
		buttons.Mute();
		Assert.True(!GameTools.mute && main.volume == 1);
	}

	[Fact]
	public void FirstLoaderAndAdOutliveLevelLoadsAndLaterCopiesDestroyThemselves()
	{
		BuildHomeScreen();
		Engine.Step();
		// The first Loader is kept across Play's level load. Find returns the first active object
		// with that name, which is still this one.
		Loader loader = Loader.Instance;
		buttons.Play();
		BuildLevel();
		ShowAd adCopy = Make<ShowAd>("Ad");
		Engine.Step();
		Assert.True(loader != null && loader == GameObject.Find("Loader").GetComponent<Loader>());
		// The later Ad copy compares equal to null once it has destroyed itself, and the banner is
		// created only once.
		Assert.True(adCopy == null && ShowAd.Instance != null);
		Assert.Equal(1, Count("AdMobAndroid.createBanner(YOUR_ADMOB_AD_UNIT_ID, phone320x50, BottomCenter)"));
	}

	[Theory]
	[InlineData("background", "(2.00, 1.00, 1.00)", "(2.00, 1.00, 0.00)")]
	[InlineData("both", "(2.00, 2.00, 1.00)", "(2.00, 1.00, 0.00)")]
	[InlineData("button", "(1.00, 1.00, 1.00)", "(1.00, 1.00, 0.00)")]
	[InlineData("plain", "(1.00, 1.00, 1.00)", "(2.00, 1.00, 1.00)")]
	public void ScalerScalesOnceByScreenAspectOverEditorAspect(string mode, string scale, string position)
	{
		// Screen aspect 200/100 over editor aspect 100/100 gives a scale of 2.
		Screen.width = 200;
		Screen.height = 100;
		Scaler scaler = Make<Scaler>("Scaled");
		scaler.edithorWidth = scaler.edithorHeight = 100;
		scaler.background = mode == "background";
		scaler.both = mode == "both";
		scaler.button = mode == "button";
		scaler.whenToScale = scaler.both ? Scaler.WhenToScale.OnStart : Scaler.WhenToScale.OnAwake;
		scaler.transform.localPosition = new Vector3(1, 1, 1);
		// Two frames, so both the OnAwake and OnStart timings have run. Starting from (1,1,1),
		// background gives x scale 2 and position (2,1,0); both also scales y; button keeps the
		// scale and gives (1,1,0); plain gives (2,1,1).
		Engine.Step(2);
		Assert.Equal(2, Scaler.scale);
		Assert.Equal(scale, scaler.transform.localScale.ToString());
		Assert.Equal(position, scaler.transform.localPosition.ToString());
	}

	[Fact]
	public void MenuDragonShowsEachSpriteForAFrameAndLoopsBackOnItsCollider()
	{
		BuildHomeScreen();
		menuDragon.transform.position = new Vector3(5, 1);
		// A second dragon with an empty sprite array runs in the same frames.
		Make<MenuDragon>("Still dragon").sprites = new Sprite[0];
		// One sprite per frame: the first, the second, then the first again.
		foreach (int shown in new[] { 0, 1, 0 })
		{
			Engine.Step();
			Assert.Same(menuDragon.sprites[shown], menuDragon.GetComponent<UI2DSprite>().sprite2D);
		}
		menuDragon.transform.position = new Vector3(-5, 1);
		// A collider with a different name leaves x at -5, and one named as direction sets it to
		// 5.
		menuDragon.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>("Other edge"));
		Assert.Equal(-5, menuDragon.transform.position.x);
		menuDragon.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>(menuDragon.direction));
		Assert.Equal(5, menuDragon.transform.position.x);
	}

	[Fact]
	public void IdleBobsUpToItsHeightBackAndAgain()
	{
		Idle idle = Make<Idle>("Idle");
		idle.height = 2;
		idle.speed = 50;
		idle.interpolationMax = 1.5f;
		idle.transform.position = new Vector3(0, 1);
		// At speed 50 each frame reaches an end: starting at y 1, it rises to 1 + height = 3,
		// drops back to 1, stays at 1 for one frame, then rises to 3 again.
		foreach (float height in new float[] { 3, 1, 1, 3 })
		{
			Engine.Step();
			Assert.Equal(height, idle.transform.position.y);
		}
	}

	[Fact]
	public void BackgroundMovesRightOnAnyContact()
	{
		BuildLevel();
		GameObject background = GameObject.Find("Sky");
		background.transform.position = new Vector3(-30, 2);
		background.SendMessage("OnTriggerEnter2D", bomb.collider2D);
		// From (-30, 2), any contact, here the bomb's collider, puts the background at x 5 and z
		// 0.
		Assert.Equal("(5.00, 2.00, 0.00)", background.transform.position.ToString());
	}

	[Theory]
	[InlineData(30, 2f)]
	[InlineData(40, 2.2f)]
	public void MainDragonDropsSpeedsUpPastThirtyAndFliesOnASineWhileDragonsMove(int score, float speed)
	{
		GameTools.score = score;
		GameTools.moveDragons = false;
		// Scaler.scale is static, so it is set here rather than taken from an earlier test.
		Scaler.scale = 2;
		BuildLevel();
		// The dragons are held, so these frames only place the dragon somewhere with y between -6
		// and 0.
		Engine.Step(2);
		Vector3 placed = dragon.transform.position;
		Assert.InRange(placed.y, -6, 0);
		Assert.Equal(speed, dragon.GetComponent<TheDragon>().speed, 5);
		GameTools.moveDragons = true;
		Engine.Step(2);
		// Two frames of 0.02 seconds at speed 2 give x = 0.08. The y offset is sin(0.04) × 0.25 ≈
		// 0.01.
		Assert.Equal(0.04f * speed, dragon.transform.position.x, 5);
		Assert.Equal(placed.y + Mathf.Sin(0.02f * speed) * 0.25f, dragon.transform.position.y, 5);
	}

	[Theory]
	[InlineData(false, -30, 1)]
	[InlineData(false, 0.1f, 0)]
	[InlineData(true, -30, 0)]
	public void SlingThrowsAgainstTheDragUnlessReleasedNearTheRestOrPaused(bool paused, float pointerX, int throws)
	{
		BuildLevel();
		SpriteRenderer sprite = bomb.GetComponent<SpriteRenderer>();
		GameTools.paused = paused;
		sling.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(paused, sprite.enabled);
		Assert.Equal(paused ? 0 : 1, Count("BOMB: AudioSource.Play(stretch)"));
		Input.mousePosition = new Vector3(pointerX, 0, 5);
		Engine.Step();
		// The pointer follows the mouse, but not past x = -10, so -30 gives -10 and 0.1 stays 0.1.
		// While paused it stays at 0.
		Assert.Equal(paused ? 0 : Math.Max(pointerX, -10), sling.mouseFollow.position.x);
		Engine.Step(2);
		sling.gameObject.SendMessage("OnMouseUp");
		Assert.True(sprite.enabled);
		// A throw sets gravity to 0.6 and pushes with x 270000. A release near the rest, or any
		// release while paused, does neither.
		Assert.Equal(throws * 0.6f, bomb.rigidbody2D.gravityScale);
		Assert.Equal(throws, Count("BOMB: Rigidbody2D.AddForce(270000.00, "));
		Assert.Equal(throws, Count("BOMB: AudioSource.Play(whoosh)"));
	}

	[Fact]
	public void HittingTheTargetScoresOnceAndReloadsTheLevelAfterTheClip()
	{
		GameTools.score = 2;
		GameTools.bestScore = 5;
		// The reload is expected as level 1 because loadedLevel is 1.
		Application.loadedLevel = 1;
		BuildLevel();
		Engine.Step();
		Assert.Equal("2 5", target.scoreText.text + " " + target.bestScoreText.text);
		target.gameObject.SendMessage("OnTriggerEnter2D", bomb.collider2D);
		Assert.False(target.collider2D.enabled);
		Assert.Equal(3, GameTools.score);
		// One sound, one vibration and one pop of the score label, three lines in all.
		Assert.Equal(3, Count("Target: AudioSource.Play(") + Count("Handheld.Vibrate()") + Count("Score: Animation.Play(pop)"));
		Assert.True(target.explosion.transform.parent == null && target.explosion.activeSelf);
		Assert.False(target.bomb_cockroach[0].enabled || target.bomb_cockroach[1].enabled);
		// At 0.1 seconds the label still shows 2, by 0.3 seconds it shows 3, and the level reloads
		// only between 0.3 and 0.5 seconds.
		Engine.Step(5);
		Assert.Equal("2", target.scoreText.text);
		Engine.Step(10);
		Assert.Equal("3", target.scoreText.text);
		Assert.Equal(0, Count("LoadLevel"));
		Engine.Step(10);
		Assert.Equal(1, Count("Application.LoadLevel(1)"));
	}

	[Fact]
	public void AGroundedTargetIgnoresContacts()
	{
		BuildLevel();
		// A grounded target leaves its collider on and the score at 0.
		target.isGrounded = true;
		target.gameObject.SendMessage("OnTriggerEnter2D", bomb.collider2D);
		Assert.True(target.collider2D.enabled);
		Assert.Equal(0, GameTools.score);
	}

	[Theory]
	[InlineData(4, 4, true)]
	[InlineData(3, 3, false)]
	public void OnlyADragonAtTheEndShowsTheGameOverWindowWhichSavesOnlyAHigherBest(int score, int best, bool newHighScore)
	{
		// With 3 saved, a score of 4 saves a new best of 4 and shows the mark, while 3 keeps 3 and
		// shows no mark.
		PlayerPrefs.SetInt("BestScore", 3);
		GameTools.score = score;
		BuildLevel();
		GameObject end = GameObject.Find("End");
		// The bomb reaching the End neither pauses the game nor opens the window.
		end.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = bomb });
		Assert.False(GameTools.paused || gameOver.gameObject.activeSelf);
		end.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = dragon });
		// One frame, so the now active window's scripts can fill its labels.
		Engine.Step();
		Assert.True(GameTools.paused);
		Assert.Equal("Score: " + score + " Best Score: " + best + " " + best, gameOver.score.text + " " + gameOver.bestScore.text + " " + gameOver.gameBestScore.text);
		Assert.Equal(best, PlayerPrefs.GetInt("BestScore", 0));
		Assert.Equal(newHighScore, gameOver.newHighScore.activeSelf);
	}

	[Fact]
	public void ClickShrinksTowardTheTargetGrowsBackThenRunsTheAction()
	{
		GameTools button = Make<GameTools>("Button");
		float smallest = 1, scaleAtAction = 0;
		// Over thirty frames the scale shrinks to 0.5, grows back to 1, and only then the action
		// runs.
		button.StartCoroutine(GameTools.Click(button.transform, new Vector3(0.5f, 0.5f, 1), () => scaleAtAction = button.transform.localScale.x));
		for (int i = 0; i < 30; i++)
		{
			Engine.Step();
			smallest = Math.Min(smallest, button.transform.localScale.x);
		}
		Assert.Equal(0.5f, smallest, 2);
		Assert.Equal(1f, scaleAtAction, 2);
	}

	[Fact]
	public void AbsDifferenceComparesMagnitudes()
	{
		// The magnitudes 3 and 5 differ by 2.
		Assert.Equal(2, GameTools.AbsDifference(-3, 5));
	}
}
