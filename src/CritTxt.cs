using UnityEngine;
using DG.Tweening;

public class CritTxt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	public void SetText(string txt){
	// Floats up 1 unit over 0.7 s, then goes back to the pool instead of being destroyed.
	GetComponent<TextMesh>().text = "!" + txt;
		transform.DOMoveY (transform.position.y + 1, 0.7f).OnComplete(EndShow);
	}
	void EndShow(){
		PoolUtils.Despawn(transform);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
