using UnityEngine;

/// <summary>
/// Component with no behaviour; it only marks or groups objects.
/// </summary>
public class CreateWaveRock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
