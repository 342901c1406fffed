using UnityEngine;
using UnityEngine.UI;

public class ImageChange : MonoBehaviour {
	public Sprite[] sprites;
	bool fade;
	float fadeTime;
	float saveAlpha;

	public void ChangeImage(int index) {
		GetComponent<SpriteRenderer>().sprite = sprites[index];
	}

	public void ChangeImageUI(int index) {
		GetComponent<Image>().sprite = sprites[index];
	}

	/// <summary>
	/// Changes this image and every ImageChange below it, e.g. all parts of an enemy skin.
	/// </summary>
	public void ChangeAll(int index) {
		Below(transform, t => {
			ImageChange image = t.GetComponent<ImageChange>();
			if (image != null) image.ChangeImage(index);
		});
	}

	public void SetColorAll(Color color) {
		Below(transform, t => {
			SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
			if (sprite != null) sprite.color = color;
		});
	}

	static void Below(Transform t, System.Action<Transform> action) {
		action(t);
		for (int i = 0; i < t.childCount; i++)
			Below(t.GetChild(i), action);
	}

	/// <summary>
	/// Pulses the alpha until StopFade puts it back.
	/// </summary>
	public void Fade() {
		if (!fade) saveAlpha = GetComponent<SpriteRenderer>().color.a;
		fade = true;
		fadeTime = 0;
	}

	public void StopFade() {
		if (!fade) return;
		fade = false;
		SetAlpha(saveAlpha);
	}

	void Update () {
		if (!fade) return;
		fadeTime += Time.deltaTime;
		// Between 0.2 and full alpha, once a second.
		SetAlpha(0.6f + 0.4f * (float)System.Math.Cos(fadeTime * 2 * System.Math.PI));
	}

	void SetAlpha(float alpha) {
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}
}
