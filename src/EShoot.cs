using UnityEngine;

/// <summary>
/// Attached to objects that fire enemy shots.
/// </summary>
public class EShoot : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
