/*
 * Registers a builder for each of four scene names with Host; Register has to run before any scene
 * loads, since Host logs an error for names it has no builder for. Each builder makes the scene's
 * controller and UI objects through Build, links the child objects and components the controllers
 * read, and records that scene's typed commands in _buttons. Build clears _buttons first, so only
 * the commands of the scene built last exist. Command runs a wait, a back key or a visible button,
 * advances a quarter second of frames, and returns Status, which in GameScene adds the countdown,
 * blocks, tutorial and game-over labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the part of Unity's scene files: builds each scene's objects, components and links, and maps
/// the typed commands to the buttons of the scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Set only when GameScene is built and never cleared, so Status checks the loaded level name
	/// before reading it.
	/// </summary>
	public static GameSceneController game;

	/// <summary>
	/// Maps a command name to a visibility test and an action; a command whose test is false gets
	/// the same reply as an unknown one.
	/// </summary>
	private static readonly Dictionary<string, (Func<bool> shown, Action click)> _buttons = new Dictionary<string, (Func<bool>, Action)>();

	public static void Register()
	{
		Host.scenes["SplashScene"] = () => Build<SplashSceneController, SplashSceneUIController>();
		Host.scenes["LoadingScene"] = () => Build<LoadingSceneController, LoadingSceneUIController>();
		Host.scenes["StartScene"] = BuildStartScene;
		Host.scenes["GameScene"] = BuildGameScene;
	}

	/// <summary>
	/// Objects start active, so with active false SetActive turns them off before any component
	/// exists, and components added later get no Awake until the object is activated.
	/// </summary>
	private static GameObject NewObject(string name, Component parent, bool active)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Each component gets its own new object; its Awake and OnEnable run inside AddComponent when
	/// that object is active in the hierarchy.
	/// </summary>
	private static T Add<T>(string name, Component parent = null, bool active = true) where T : Component
	{
		return NewObject(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// The old scene's commands are cleared first; the scene controller's object is made before the
	/// UI controller's, and each is named after its type.
	/// </summary>
	private static (TScene, TUI) Build<TScene, TUI>() where TScene : MSSceneController where TUI : MSUIController
	{
		_buttons.Clear();
		return (Add<TScene>(typeof(TScene).Name), Add<TUI>(typeof(TUI).Name));
	}

	/// <summary>
	/// A second registration under the same command replaces the first; without a shown test the
	/// button counts as always visible.
	/// </summary>
	private static void Button(string command, Action click, Func<bool> shown = null)
	{
		_buttons[command] = (shown ?? (() => true), click);
	}

	/// <summary>
	/// The toggles are assigned after the UI controller's Awake and OnEnable have run inside Add,
	/// so only its Start and later calls see them.
	/// </summary>
	private static void BuildStartScene()
	{
		(_, StartSceneUIController ui) = Build<StartSceneController, StartSceneUIController>();
		ui.musicToggle = Add<UIToggle>("MusicToggle", ui);
		ui.effectToggle = Add<UIToggle>("EffectToggle", ui);
		Button("classic", ui.OnClassicButtonClicked);
		Button("dash", ui.OnDashButtonClicked);
		// The value is flipped before the handler runs, so the handler reads the new state.
		Button("music", () => { ui.musicToggle.value = !ui.musicToggle.value; ui.OnMusicToggleClicked(); });
		Button("effects", () => { ui.effectToggle.value = !ui.effectToggle.value; ui.OnEffectToggleClicked(); });
		Button("leaderboard", ui.OnLeaderboardButtonClicked);
		Button("achievements", ui.OnAchievementsButtonClicked);
		Button("rate", ui.OnRateUsClicked);
		Button("moreapps", ui.OnMoreAppsButtonClicked);
	}

	/// <summary>
	/// The controller's fields are filled after its Awake has run; the countdown digits, game-over
	/// panel and tutorial start inactive.
	/// </summary>
	private static void BuildGameScene()
	{
		(game, _) = Build<GameSceneController, GameSceneUIController>();
		game.three = NewObject("3", game, false);
		game.two = NewObject("2", game, false);
		game.one = NewObject("1", game, false);
		game.timeLabel = Add<UILabel>("Time", game);
		game.leftButton = Add<UIButton>("LeftButton", game);
		game.rightButton = Add<UIButton>("RightButton", game);

		Tower tower = game.darumaTower = Add<Tower>("Tower", game);
		tower.size = 6;
		tower.blockParent = Add<UIGrid>("Blocks", tower);
		// The grid places child i at y = -cellHeight * i, so -100 stacks blocks upward: child 2
		// sits at y = 200.
		tower.blockParent.cellHeight = -100f;
		// The template is an asset, never active in the hierarchy, so its Block gets no Awake;
		// copies made by Instantiate do.
		tower.blockPrefab = Host.Prefab("Block", typeof(Block)).GetComponent<Block>();

		UIGameOver gameOver = game.uiGameOver = Add<UIGameOver>("UIGameOver", game, false);
		gameOver.bestLabel = Add<UILabel>("Best", gameOver);
		gameOver.scoreLabel = Add<UILabel>("Score", gameOver);
		gameOver.missLabel = Add<UILabel>("Miss", gameOver);
		gameOver.hitLabel = Add<UILabel>("Hit", gameOver);

		UITutorial tutorial = game.uiTutorial = Add<UITutorial>("UITutorial", game, false);
		tutorial.tutorial1 = NewObject("Tutorial1", tutorial, false);
		tutorial.tutorial2 = NewObject("Tutorial2", tutorial, false);

		// left and right work only while their UIButton is enabled; tap, replay and quit only
		// while their panel object is itself active.
		Button("left", game.OnLeftButtonClicked, () => game.leftButton.isEnabled);
		Button("right", game.OnRightButtonClicked, () => game.rightButton.isEnabled);
		Button("tap", tutorial.OnScreenClicked, () => tutorial.gameObject.activeSelf);
		Button("replay", gameOver.OnReplayButtonClicked, () => gameOver.gameObject.activeSelf);
		Button("quit", gameOver.OnQuitButtonClicked, () => gameOver.gameObject.activeSelf);
	}

	/// <summary>
	/// Runs seconds of 1/60 s frames, the first with the keys released.
	/// </summary>
	public static void Wait(float seconds, params KeyCode[] keys)
	{
		// The frame count is seconds * 60 rounded: 0.25 gives 15 frames and 0 gives none. Keys go
		// only with the first frame, because Host.Frame clears them after each frame.
		for (int i = 0; i < Math.Round(seconds * 60); i++)
		{
			Host.Frame(1f / 60f, i == 0 ? keys : new KeyCode[0]);
		}
	}

	/// <summary>
	/// Runs one typed command and a quarter second of frames, then returns the status line.
	/// </summary>
	public static string Command(string line)
	{
		// Repeated spaces are dropped; a blank line gives an empty command, which matches no
		// button and is rejected without running frames.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.FirstOrDefault() ?? "";
		KeyCode[] keys = new KeyCode[0];

		// A bare "wait" falls through to the button lookup and is rejected; the number is parsed
		// with invariant culture, and "wait 2" runs 120 frames before the common quarter second.
		if (command == "wait" && words.Length > 1)
		{
			Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
		}
		else if (command == "back")
		{
			// Escape goes with the first of the 15 frames below, where Input.GetKeyUp reports it
			// for that frame only.
			keys = new[] { KeyCode.Escape };
		}
		else if (_buttons.TryGetValue(command, out var button) && button.shown())
		{
			button.click();
		}
		else
		{
			return "no " + command + " button here now";
		}

		// Every accepted command, wait included, ends with 15 frames, so coroutines and scene
		// loads it queued run before the status is read.
		Wait(0.25f, keys);
		return Status();
	}

	public static string Status()
	{
		string status = Application.loadedLevelName;

		if (status != "GameScene" || game == null)
		{
			return status;
		}

		UITutorial tutorial = game.uiTutorial;
		UIGameOver gameOver = game.uiGameOver;
		// The first active of 3, 2 and 1 is shown; "-" when none is.
		GameObject count = new[] { game.three, game.two, game.one }.FirstOrDefault(go => go.activeSelf);
		// Only active children of the grid are listed, in child order, lowest first, each as L or
		// R.
		string blocks = string.Concat(game.darumaTower.blockParent.GetChildList().Select(t => t.GetComponent<Block>().type == BlockType.Left ? "L" : "R"));

		status += " | time " + game.timeLabel.text + " | count " + (count == null ? "-" : count.name) + " | blocks " + blocks;
		status += " | buttons " + (game.leftButton.isEnabled ? "on" : "off");
		// "-" when the panel is off, else 2 or 1 for the page shown (page 2 checked first), and 0
		// when neither page is active.
		status += " | tutorial " + (!tutorial.gameObject.activeSelf ? "-" : tutorial.tutorial2.activeSelf ? "2" : tutorial.tutorial1.activeSelf ? "1" : "0");

		if (gameOver.gameObject.activeSelf)
		{
			status += " | best " + gameOver.bestLabel.text + " score " + gameOver.scoreLabel.text + " miss " + gameOver.missLabel.text + " hit " + gameOver.hitLabel.text + "%";
		}

		return status;
	}
}
