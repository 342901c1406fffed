using UnityEngine;

/// <summary>
/// Starts its run after delayStart seconds, or at once when the delay is zero.
/// </summary>
public class EMovePathBezier : MonoBehaviour {
    public string pathName;
	public float speed;
	public float delayStart;
	// Use this for initialization
	void Start () {
		if(delayStart == 0){
			StartRun();
		}
		else{
			Invoke("StartRun",delayStart);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}	

	void StartRun(){
		
	}
}
