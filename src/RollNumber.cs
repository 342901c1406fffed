/*
 * Roll shows from at once, then Update moves the number linearly to to over the given seconds, cut
 * to an int; SetRoll rolls begin to end in one second.
 */
using UnityEngine;

/// <summary>
/// Counts the number on its TextMesh from one value to another.
/// </summary>
public class RollNumber : MonoBehaviour {
	public int begin;
	public int end;
	int from, to;
	float duration, sec;
	bool run;

	public void Roll(int from, int to, float seconds) {
		this.from = from;
		this.to = to;
		duration = seconds;
		sec = 0;
		run = true;
		GetComponent<TextMesh>().text = from + "";
	}

	public void SetRoll() {
		Roll(begin, end, 1f);
	}

	public void UpdateHighScore() {
		GetComponent<TextMesh>().text = PlayerPrefs.GetInt("HighScore" + GameManager.levelScene, 0) + "";
	}

	void Update () {
		if (!run) return;
		sec += Time.deltaTime;
		if (sec >= duration) {
			run = false;
			// Clamped, so the last frame shows to exactly; 0 to 100 over 1 s shows 50 at 0.5 s.
			sec = duration;
		}
		GetComponent<TextMesh>().text = (int)(from + (to - from) * (sec / duration)) + "";
	}
}
