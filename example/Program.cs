// The engine's part: builds the scenes' objects, runs the frames and delivers a player's and the physics' input.
using System;
using UnityEngine;

public class Program
{
	/// <summary>
	/// References to the components the builders make, kept so Main and the tests can drive them.
	/// BuildLevel replaces the level's references each time it runs.
	/// </summary>
	public static HomeScreenButtons buttons;
	public static MenuDragon menuDragon;
	public static GameObject bomb, dragon;
	public static Shot sling;
	public static WinTrigger target;
	public static ChangeScreen tutorial;
	public static ShowScore gameOver;

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects, so it is in the scene at once.
	/// An inactive object gets no Awake, Start or Update from Engine.Step until something activates
	/// it.
	/// </summary>
	public static GameObject Make(string name, bool active = true)
	{
		GameObject made = new GameObject(name);
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Returns the new component, not its object, on a fresh active object.
	/// </summary>
	public static T Make<T>(string name) where T : Component, new()
	{
		return Make(name).AddComponent<T>();
	}

	static void Show(string what)
	{
		Console.WriteLine("> " + what);
	}

	static void Main()
	{
		// Set before the first Step, so scripts that read the screen size in Awake or Start see
		// 1280x720 rather than the default 800x480.
		Screen.width = 1280;
		Screen.height = 720;
		BuildHomeScreen();
		Engine.Step(3);
		menuDragon.transform.position = new Vector3(12, 0);
		// The collider's name equals menuDragon.direction, which is the contact that sends the
		// dragon back. The tests show a collider with any other name leaves it where it is.
		menuDragon.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>("Menu edge"));
		Show("menu dragon " + menuDragon.GetComponent<UI2DSprite>().sprite2D.name + " back at " + menuDragon.transform.position + ", scale " + Scaler.scale);
		// Two taps show the flag and the MainAudio volume flipping and then flipping back.
		for (int i = 0; i < 2; i++)
		{
			buttons.Mute();
			Show("mute " + GameTools.mute + ", volume " + GameObject.Find("MainAudio").audio.volume);
		}
		buttons.Rate();
		buttons.FB_Share();
		// Before sign-in a tap only asks to authenticate. The sign-in answer then marks the player
		// signed in, so the next tap can open the board.
		buttons.Leaderboard();
		GPGManager.authenticationSucceeded("player");
		buttons.Leaderboard();
		buttons.Play();
		Show("loader " + buttons.loader.activeSelf + ", menu " + buttons.menu.activeSelf);

		// Play's level load only destroys the objects that were not kept, so the level's objects
		// have to be made here.
		BuildLevel();
		Engine.Step();
		// Next hides the tutorial after its last page and releases the level. With two pages, this
		// prints page 0 and then page 1.
		while (tutorial.gameObject.activeSelf)
		{
			Show("paused " + GameTools.paused + ", tutorial page " + Array.FindIndex(tutorial.screens, page => page.activeSelf));
			tutorial.Next();
		}
		Show("paused " + GameTools.paused + ", dragons move " + GameTools.moveDragons);
		// Press, move the pointer, let two frames pass so the pointer can follow, then release to
		// throw.
		sling.gameObject.SendMessage("OnMouseDown");
		Input.mousePosition = new Vector3(-2, -1);
		Engine.Step(2);
		sling.gameObject.SendMessage("OnMouseUp");
		// No physics runs, so the hit is delivered by hand with the bomb's collider.
		target.gameObject.SendMessage("OnTriggerEnter2D", bomb.collider2D);
		// After the hit, the level reloads and destroys the bomb, and a destroyed object compares
		// equal to null. That is what ends this loop.
		while (bomb != null)
		{
			Engine.Step();
		}
		BuildLevel();
		Engine.Step();
		Show("score label " + target.scoreText.text);
		// Fifty frames of 0.02 seconds are one second of flight.
		Engine.Step(50);
		Show("dragon at " + dragon.transform.position);
		// Only a contact with the dragon, not with the bomb, opens the game-over window.
		GameObject.Find("End").SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = dragon });
		// One frame, so the now active window's scripts can fill its labels.
		Engine.Step();
		Show(gameOver.score.text + ", " + gameOver.bestScore.text + ", new high score " + gameOver.newHighScore.activeSelf);
	}

	public static void BuildHomeScreen()
	{
		Make<AudioSource>("MainAudio");
		Make<Loader>("Loader");
		Make<ShowAd>("Ad");
		buttons = Make<HomeScreenButtons>("Buttons");
		// The loader starts hidden and the menu starts shown, and Play swaps them.
		buttons.loader = Make("Loading", false);
		buttons.menu = Make("Menu");
		menuDragon = Make<MenuDragon>("Menu dragon");
		menuDragon.gameObject.AddComponent<UI2DSprite>();
		menuDragon.sprites = new[] { new Sprite { name = "wings up" }, new Sprite { name = "wings down" } };
		menuDragon.direction = "Menu edge";
		Scaler scaler = Make<Scaler>("Play button");
		// Screen aspect 1280/720 ≈ 1.778 over this 800/480 ≈ 1.667 gives a scale near 1.067.
		scaler.edithorWidth = 800;
		scaler.edithorHeight = 480;
	}

	// Level 1, built again each time it is loaded.
	public static void BuildLevel()
	{
		Console.WriteLine("== Level 1");
		gameOver = Make<ShowScore>("Game over");
		// Character.ShowGameOverWindow activates this window later.
		gameOver.gameObject.SetActive(false);
		gameOver.score = Make<UILabel>("Score label");
		gameOver.bestScore = Make<UILabel>("Best label");
		gameOver.gameBestScore = Make<UILabel>("Best number");
		gameOver.newHighScore = Make("New high score", false);
		bomb = Make("BOMB");
		bomb.AddComponent<Character>().gameOverWindow = gameOver.gameObject;
		bomb.AddComponent<SpriteRenderer>();
		bomb.AddComponent<AudioSource>();
		bomb.AddComponent<Collider2D>().enabled = false;
		// Zero until a throw, which sets it to 0.6.
		bomb.AddComponent<Rigidbody2D>().gravityScale = 0;
		sling = Make<Shot>("Sling");
		sling.target = bomb;
		sling.comparePos = Make("Rest").transform;
		sling.mouseFollow = Make("Pointer").transform;
		sling.comparePos_End = sling.mouseFollow;
		sling.drag = new AudioClip { name = "stretch" };
		sling.fly = new AudioClip { name = "whoosh" };
		target = Make<WinTrigger>("Target");
		target.gameObject.AddComponent<AudioSource>();
		target.gameObject.AddComponent<Collider2D>();
		target.scoreText = Make<TextMesh>("Score");
		target.scoreText.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "pop", length = 0.4f };
		target.bestScoreText = Make<TextMesh>("Best");
		target.explosion = Make("Explosion", false);
		// A hit detaches the explosion from the target and shows it.
		target.explosion.transform.parent = target.transform;
		target.bomb_cockroach = new[] { Make<SpriteRenderer>("Bomb sprite"), Make<SpriteRenderer>("Cockroach sprite") };
		dragon = Make("Dragon");
		// The tag is what sets the dragon apart from the bomb at the End.
		dragon.tag = "Dragon";
		TheDragon flight = dragon.AddComponent<TheDragon>();
		flight.main = true;
		flight.speed = 2;
		Make<DetectTheEnd>("End");
		tutorial = Make<ChangeScreen>("Tutorial");
		// Both pages start hidden. ChangeScreen.Start shows the page at currentIndex only while
		// the dragons are held.
		tutorial.screens = new[] { Make("How to throw", false), Make("How to win", false) };
		Make<MoveBackground>("Sky");
		// A second Loader: the tests show that a later copy destroys itself and the first one
		// stays.
		Make<Loader>("Loader");
	}
}
