/*
 * Shows the end-of-level score panel one step at a time. OnEnable works out the time-reduced bonus
 * and the total, and sets each RollNumber's target. It then starts a chain of Invoke calls that
 * reveals the score, time, bonus and total at fixed delays before showing the buttons. ShowTotal
 * compares the total with the level's stored high score and saves it when it is beaten. OnDisable
 * hides every part, so the next enable replays the sequence from a hidden state.
 */
using UnityEngine;
using DG.Tweening;

public class DialogWinController : MonoBehaviour
{
    private const int pointPerTime = 15;
    public GameObject obScore;
    public GameObject obTime;
    public GameObject obBonusScore;
    public GameObject obTotalScore;
    public GameObject obHighScore;

	public int bonusScore = 10000;

	public GameObject ui;

	public Score score;

	public TimeController time;

	private int highScore = 0;

	private int totalScore = 0;

	// The bonus as the scene set it, before any time penalty.
	private int startBonus;

	/// <summary>
	/// Awake runs before the first OnEnable, so startBonus is captured before any penalty is
	/// applied.
	/// </summary>
	private void Awake()
	{
		startBonus = bonusScore;
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
		// A scene bonus of zero skips the penalty, which leaves bonusScore at zero so ShowBonus
		// takes its short path.
		if (startBonus != 0)
		{
			// Each unit of timebonus costs 15 points, so 40 units turn 10000 into 10000 - 600 =
			// 9400. It is taken from the scene's bonus, so a later enable gives the same result.
			bonusScore = startBonus - time.timebonus * pointPerTime;
		}
		totalScore = score.score + bonusScore;
		obScore.GetComponent<RollNumber>().end = score.score;
		obScore.GetComponent<RollNumber>().SetRoll();
		obTime.GetComponent<RollNumber>().end = time.timebonus;
		obTime.GetComponent<RollNumber>().SetRoll();
		obBonusScore.GetComponent<RollNumber>().end = bonusScore;
		obBonusScore.GetComponent<RollNumber>().SetRoll();
		obTotalScore.GetComponent<RollNumber>().end = totalScore;
		obTotalScore.GetComponent<RollNumber>().SetRoll();
		Invoke("ShowScore", 1f);
	}

	private void Update()
	{
	}

	private void OnDisable()
	{
		DeactiveAll();
	}

	private void DeactiveAll()
	{
		obScore.SetActive(false);
		obTime.SetActive(false);
		obBonusScore.SetActive(false);
		obTotalScore.SetActive(false);
		obHighScore.SetActive(false);
        ui.SetActive(false);
    }

	private void ShowScore()
	{
		obScore.SetActive(true);
		obHighScore.SetActive(true);
		UpdateHighScore();
		Invoke("ShowTime", 1.25f);
	}

	private void ShowTime()
	{
		obTime.SetActive(true);
		Invoke("ShowBonus", 1.25f);
	}

	private void ShowBonus()
	{
		obBonusScore.SetActive(true);
		if (bonusScore == 0)
		{
			Invoke("ShowTotal", 0.5f);
			return;
		}
		// Sets the bonus display's starting value and passes timebonus, 0 and one second to the
		// time display's Roll; the one-second wait before ShowTotal matches that duration.
		obBonusScore.GetComponent<RollNumber>().begin = 10000;
		obTime.GetComponent<RollNumber>().Roll(time.timebonus, 0, 1f);
		Invoke("ShowTotal", 1f);
	}

	private void ShowTotal()
	{
		obTotalScore.SetActive(true);
		// The score is stored per level under "HighScore" plus the level number; the default of 0
		// means any positive total sets the first record.
		highScore = PlayerPrefs.GetInt("HighScore" + GameManager.levelScene, 0);
		// ShowUI is scheduled before the comparison, so the buttons appear whether or not a record
		// is set.
		Invoke("ShowUI", 1f);
		if (highScore < totalScore)
		{
			highScore = totalScore;
			// The record is saved locally before PutHighestScore is called, and the high score
			// display refreshes a second later.
			PlayerPrefs.SetInt("HighScore" + GameManager.levelScene, highScore);
            SingletonGame<GPSManager>.Instance.PutHighestScore();
            Invoke("UpdateHighScore", 1f);
		}
	}

	private void ShowUI()
	{
        ui.SetActive(true);
        Singleton<EventBackButton>.Instance.endGameSuccess = true;
    }

	private void UpdateHighScore()
	{
		obHighScore.GetComponent<RollNumber>().UpdateHighScore();
	}
}
