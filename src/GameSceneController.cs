/*
 * Runs one timed tapping round. A tutorial or a three-two-one countdown comes first, then the left
 * and right buttons are enabled, and each tap asks the tower to knock a block to that side. A hit
 * adds to the score, while a miss adds a miss and costs one second. Update drains the shared timer
 * only between the end of the countdown and game over. When the timer reaches zero, the records
 * are saved and the totals go to the game-over panel. Setup resets all round state each time the
 * controller is entered.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameSceneController : MSSceneController
{
	public GameObject one;
	public GameObject two;
	public GameObject three;
	public Tower darumaTower;
	public UILabel timeLabel;
	public UIButton leftButton;
	public UIButton rightButton;
	public UIGameOver uiGameOver;
	public UITutorial uiTutorial;

	private ObscuredInt _best;
	private ObscuredInt _score;
	private ObscuredInt _miss;
	private float _timeLeft;
	private bool _isGameOver;
	private bool _isGameStarted;
	private bool _isTutorialCompleted;

	public float timeLeft
	{
		get { return _timeLeft; }
		private set
		{
			_timeLeft = value;
			// Every write, including the miss penalty, refreshes the label with two decimals at
			// once.
			timeLabel.text = string.Format("{0:F2}", _timeLeft);
		}
	}

	protected override void Setup()
	{
		base.Setup();

		_best = ObscuredPrefs.GetInt(GameSettings.BestScoreKey, 0);
		_isTutorialCompleted = ObscuredPrefs.GetBool(GameSettings.TutorialCompletedKey, false);
		_score = 0;
		_miss = 0;
		_timeLeft = 20f;  // Always set to 20 seconds
		_isGameOver = false;
		_isGameStarted = false;
	}
	
	protected override void OnEnter()
	{
		base.OnEnter();

		leftButton.isEnabled = false;
		rightButton.isEnabled = false;
		// OnEnter shows the raw starting value, and the two-decimal format appears only after the
		// first write through timeLeft.
		timeLabel.text = _timeLeft.ToString();

		if (!_isTutorialCompleted)
		{
			uiTutorial.gameObject.SetActive(true);
		}
		else
		{
			CountDown();
		}

		MSSingleton<AdsController>.instance.CacheAds();
	}
	
	protected override void Update()
	{
		if (_isGameStarted && !_isGameOver)
		{
			// Clamping at zero also catches a miss penalty that pushed the timer below zero: at
			// 0.6 s a miss leaves -0.4, and the next frame yields 0 and ends the round.
			timeLeft = Mathf.Max(0f, timeLeft - Time.deltaTime);

			if (timeLeft == 0f)
			{
				GameOver();
			}
		}
	}

	public void OnLeftButtonClicked()
	{
		HandleTap(true);
	}

	public void OnRightButtonClicked()
	{
		HandleTap(false);
	}

	void HandleTap(bool toLeft)
	{
		// Taps are ignored while the tower holds more than size blocks.
		if (darumaTower.canSpawnBlock)
		{
			if (darumaTower.Hit(toLeft))
			{
				_score++;
			}
			else
			{
				_miss++;
				timeLeft--;
			}
		}
	}

	public void CountDown()
	{
		StartCoroutine(CountDownCo());
	}

	private IEnumerator CountDownCo()
	{
		yield return new WaitForSeconds(0.5f);

		three.SetActive(true);
		yield return new WaitForSeconds(1f);
		three.SetActive(false);
		
		two.SetActive(true);
		yield return new WaitForSeconds(1f);
		two.SetActive(false);
		
		one.SetActive(true);
		yield return new WaitForSeconds(1f);
		one.SetActive(false);

		leftButton.isEnabled = true;
		rightButton.isEnabled = true;

		// This is set last, so the timer starts draining only after the final number is hidden and
		// the buttons are live; disabling the controller stops this coroutine through DoExit.
		_isGameStarted = true;
	}

	void GameOver()
	{
		_isGameOver = true;
		leftButton.isEnabled = false;
		rightButton.isEnabled = false;

		if (_score > _best)
		{
			_best = _score;
			ObscuredPrefs.SetInt(GameSettings.BestScoreKey, _best);
			ObscuredPrefs.Save();
		}

		// A separate record counts only rounds without a single miss, and it is compared with its
		// own stored value rather than with _best.
		if (_miss == 0)
		{
			int bestNoMiss = ObscuredPrefs.GetInt(GameSettings.BestNoMissScoreKey, 0);

			if (_score > bestNoMiss)
			{
				ObscuredPrefs.SetInt(GameSettings.BestNoMissScoreKey, _score);
				ObscuredPrefs.Save();
			}
		}

		// The totals must be set before activation, because the panel reads them in its OnEnter.
		uiGameOver.best = _best;
		uiGameOver.score = _score;
		uiGameOver.miss = _miss;

		uiGameOver.gameObject.SetActive(true);
	}
}
