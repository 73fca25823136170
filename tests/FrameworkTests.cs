/*
 * Exercises the framework's pieces (sound, pooling, localization, utilities, scene loading, UI
 * stacking and singletons) through small subclasses that open protected calls to the tests. The
 * tests share the engine world and the Enter, Load, Log and Scenes helpers of the other part of
 * this partial class. Sound, utility and achievement checks read what the code writes to the
 * console, captured by Log. Scene-bound checks advance time with Scenes.Wait.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SlowSceneManager : MSSceneManager<SlowSceneManager>
{
	/// <summary>
	/// Opens the protected LoadScene so a test can start a load with a fixed minimum loading time.
	/// </summary>
	public void Load(string sceneName)
	{
		// The scene-manager test brackets the 2 seconds: the loading scene is still shown after
		// 1.9 seconds and is gone after 2.1.
		LoadScene(sceneName, 2f);
	}
}

public class PanelUIController : MSUIController
{
	/// <summary>
	/// Lets Array.ForEach pass panels straight into the protected ShowUI.
	/// </summary>
	public void Show(MSUIBehaviour ui)
	{
		ShowUI(ui);
	}
}

/// <summary>
/// Two separate singleton types let one test check a pre-placed instance and an instance created on
/// demand side by side.
/// </summary>
public class FirstSingleton : MSSingleton<FirstSingleton>
{
}

public class SecondSingleton : MSSingleton<SecondSingleton>
{
}

/// <summary>
/// The framework's jobs, through callers of their own.
/// </summary>
public partial class Tests
{
	[Fact]
	public void SoundControllerPlaysOnlyWithItsVolumeOnAndAName()
	{
		SoundController sound = MSSingleton<SoundController>.instance;
		// Runs twice, once with both volumes on and once with both off, so the same calls show
		// both outcomes.
		Action calls = () =>
		{
			sound.PlayEffect("tap");
			// The empty name must produce no log line, which the expected list below checks.
			sound.PlayEffect("");
			sound.StopEffect("tap");
			sound.PauseMusic();
			sound.ResumeMusic();
			sound.StopMusic();
		};
		sound.effectVolume = 1;
		sound.musicVolume = 1;

		string[] log = Log(calls).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		// Each captured line starts with the "AudioController." prefix, which is cut off before
		// comparing.
		Assert.Equal(new[] { "Play tap", "Stop tap", "PauseMusic", "UnpauseMusic", "StopMusic" }, log.Select(line => line.Substring("AudioController.".Length)));
		sound.effectVolume = 0;
		sound.musicVolume = 0;
		// At volume 0 even PlayMusic must log nothing.
		Assert.Equal("", Log(calls) + Log(() => sound.PlayMusic("music")));
	}

	[Fact]
	public void PoolOnlyGrowsAndReusesDespawnedItems()
	{
		MSPool pool = new GameObject("TestPool", typeof(MSPool)).GetComponent<MSPool>();
		pool.poolObject = Host.Prefab("Item", typeof(MSBehaviour)).GetComponent<MSBehaviour>();

		Assert.Same(pool, MSPool.GetPoolByName("TestPool"));
		pool.poolSize = 3;
		// A smaller size is ignored: the pool never shrinks below the 3 it already holds.
		pool.poolSize = 2;
		Assert.Equal(3, pool.poolSize);
		// Four spawns from a pool of 3 grow it to 4, and all four items are distinct.
		MSBehaviour[] items = Enumerable.Range(0, 4).Select(i => pool.Spawn()).ToArray();
		Assert.Equal(4, pool.poolSize);
		Assert.All(items, item => Assert.Same(pool.transform, item.transform.parent));
		Assert.Equal(4, items.Distinct().Count());
		pool.Despawn(items[2]);
		// The despawned item comes back first instead of a new one being made.
		Assert.Same(items[2], pool.Spawn());
		pool.DespawnAll();
		// After DespawnAll, four spawns return exactly the original four items, and the pool does
		// not grow.
		Assert.Equal(items.Length, Enumerable.Range(0, 4).Select(i => pool.Spawn()).Intersect(items).Count());
		Assert.Equal(4, pool.poolSize);
	}

	[Fact]
	public void LocalizeShowsTheSheetsTextAndRefreshesOnChange()
	{
		Enter("StartScene");
		UILabel label = new GameObject("Label", typeof(UILabel)).GetComponent<UILabel>();
		MSLocalize localize = label.gameObject.AddComponent<MSLocalize>();

		localize.key = "greeting";
		localize.paramArray = new object[] { "you" };
		// The short wait lets the component pick up the new key and parameters.
		Scenes.Wait(0.1f);
		Assert.Equal("Hello you", label.text);
		localize.key = "missing";
		Scenes.Wait(0.1f);
		// An unknown key leaves the previous text in place.
		Assert.Equal("Hello you", label.text);
		localize.key = "title";
		localize.sheet = "Menu";
		localize.paramArray = null;
		Scenes.Wait(0.1f);
		Assert.Equal("Menu", label.text);

		UIInput input = new GameObject("Input", typeof(UIInput)).GetComponent<UIInput>();
		label.transform.parent = input.transform;
		input.label = label;
		// Once the label belongs to a UIInput, the localized text goes to the input's defaultText,
		// and the label keeps "Menu".
		localize.sheet = null;
		localize.key = "greeting";
		localize.paramArray = new object[] { "there" };
		Scenes.Wait(0.1f);
		Assert.Equal("Hello there", input.defaultText);
		Assert.Equal("Menu", label.text);
	}

	[Fact]
	public void UtilRandomRangeIncludesBothEndsAndFilesWorkForPathsAndUrls()
	{
		// Two hundred draws must yield both 0 and 1, so the upper bound is included.
		Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 200).Select(i => MSUtil.RandomRange(0, 1)).Distinct().OrderBy(i => i));
		Assert.Equal(3, MSUtil.RandomRange(3, 3));
		GameObject go = new GameObject("Active");
		Assert.True(MSUtil.IsActive(go));
		go.SetActive(false);
		Assert.False(MSUtil.IsActive(go));
		Assert.False(MSUtil.IsActive(null));
		Assert.False(MSUtil.IsTablet());
		Assert.Equal(BlockType.Right, MSUtil.StringToEnum<BlockType>("Right"));
		// Parsing is case-sensitive, so "right" fails.
		Assert.ThrowsAny<ArgumentException>(() => MSUtil.StringToEnum<BlockType>("right"));

		string path = Path.GetTempFileName();
		File.WriteAllText(path, "data");
		Assert.True(MSUtil.FileExist(path));
		Assert.True(MSUtil.FileExist("file://" + path));
		Assert.False(MSUtil.FileExist("file://" + path + ".missing"));
		MSUtil.CopyFileToPath("file://" + path, path + ".copy");
		Assert.Equal("data", File.ReadAllText(path + ".copy"));
		// A missing source is logged, and no target file is created.
		Assert.Contains("Cannot find source file", Log(() => MSUtil.CopyFileToPath(path + ".missing", path + ".other")));
		Assert.False(File.Exists(path + ".other"));
	}

	[Fact]
	public void SceneManagerShowsTheLoadingSceneForTheMinimumTimeAndIgnoresCallsMeanwhile()
	{
		Enter("StartScene");
		SlowSceneManager manager = MSSingleton<SlowSceneManager>.instance;

		manager.Load("GameScene");
		Scenes.Wait(0.5f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		// This call comes 0.5 seconds into the first load and is ignored: at 2.1 seconds the
		// result is GameScene, not StartScene.
		manager.Load("StartScene");
		Scenes.Wait(1.4f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Scenes.Wait(0.2f);
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	[Fact]
	public void UIControllerStacksPanelsAndBackHidesTheTopOneUntilItQuits()
	{
		PanelUIController controller = null;
		Host.scenes["PanelScene"] = () =>
		{
			controller = new GameObject("UI", typeof(PanelUIController)).GetComponent<PanelUIController>();
			controller.uiParent = new GameObject("Panels");
		};
		Enter("PanelScene");
		MSUIBehaviour[] panels = new[] { "A", "B", "C" }.Select(name => new GameObject(name, typeof(UIPanel), typeof(MSUIBehaviour)).GetComponent<MSUIBehaviour>()).ToArray();

		// Panels get depths 1, 2 and 3 in the order they are shown.
		Array.ForEach(panels, controller.Show);
		Assert.Equal(new[] { 1, 2, 3 }, panels.Select(panel => panel.depth));
		Assert.Same(controller.uiParent.transform, panels[0].transform.parent);
		// Closing the middle panel destroys it, and the remaining two are renumbered 0 and 1.
		panels[1].OnClose();
		Scenes.Wait(0.1f);
		Assert.True(panels[1] == null);
		Assert.Equal(new[] { 0, 1 }, new[] { panels[0].depth, panels[2].depth });
		// Each Escape closes the top panel. Once no panel is left, one more Escape quits.
		Scenes.Wait(0.1f, KeyCode.Escape);
		Assert.True(panels[2] == null);
		Assert.Equal(0, panels[0].depth);
		Scenes.Wait(0.1f, KeyCode.Escape);
		Assert.True(panels[0] == null);
		Assert.False(Host.quit);
		Scenes.Wait(0.1f, KeyCode.Escape);
		Assert.True(Host.quit);
	}

	[Fact]
	public void SingletonIsFoundOrCreatedOncePerTypeAndKeptThroughLoads()
	{
		FirstSingleton placed = new GameObject("Placed", typeof(FirstSingleton)).GetComponent<FirstSingleton>();

		Assert.Same(placed, MSSingleton<FirstSingleton>.instance);
		SecondSingleton created = MSSingleton<SecondSingleton>.instance;
		Assert.Equal("Singleton of SecondSingleton", created.name);
		// Both instances survive a scene load.
		Load("StartScene");
		Assert.Same(placed, MSSingleton<FirstSingleton>.instance);
		Assert.Same(created, MSSingleton<SecondSingleton>.instance);
		Assert.True(placed != null && created != null);
		Host.scenes["SingletonScene"] = () => new GameObject("Placed", typeof(FirstSingleton));
		// The scene places a second FirstSingleton. The first instance stays the one returned, and
		// only one copy remains.
		Load("SingletonScene");
		Assert.Same(placed, MSSingleton<FirstSingleton>.instance);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(FirstSingleton)));
	}
}
