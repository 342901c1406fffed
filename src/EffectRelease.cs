using UnityEngine;

/// <summary>
/// Returns a pooled effect after time seconds.
/// </summary>
public class EffectRelease : MonoBehaviour {
	public float time = 1f;
	float time2;
	// Use this for initialization
	void Start () {
        time2 = time;
	}
	
	// Update is called once per frame
	void Update () {
        time2 -= Time.deltaTime;
		if(time2 < 0){
			Destroy();
		}
	}
	void Destroy(){
		// The timer is reset before despawn so a reused instance runs for the full time again.
		time2 = time;
		PoolUtils.Despawn(transform);
	}
}
