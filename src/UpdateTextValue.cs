using UnityEngine;

/// <summary>
/// Shows a control setting: the drag mode, or the drag position when position is set.
/// </summary>
public class UpdateTextValue : MonoBehaviour {
	public bool position;
	// Text for each value: touch and drag, or one for each drag position.
	public string[] values;

	void Start () {
		UpdateText();
	}

	public void UpdateText() {
		int index = position ? ItemManager.positionDrag : (ItemManager.isDrag ? 1 : 0);
		GetComponent<TextMesh>().text = values[index];
	}
}
