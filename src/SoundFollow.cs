using UnityEngine;

public class SoundFollow : MonoBehaviour {

	/// <summary>
	/// Plays only while the Sound setting (toggled by ButtonController.Sound) is on.
	/// </summary>
	public void PlaySound () {
		if (PlayerPrefs.GetInt("Sound", 0) == 1)
			GetComponent<AudioSource>().Play();
	}
}
