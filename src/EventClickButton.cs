using UnityEngine;

/// <summary>
/// Raises OnClickButton when the object is touched.
/// </summary>
public class EventClickButton : MonoBehaviour {
	public event System.Action OnClickButton;

	void OnMouseUpAsButton () {
		if (OnClickButton != null) OnClickButton();
	}
}
