/*
 * Drifts the object endlessly. AutoMove tweens it one unit left or right over a random 2–2.5 s,
 * and also by a random amount on y. Its completion callback, EndMove, shifts the direction history
 * and starts the next step, while a separate yoyo rotation runs alongside.
 */
using UnityEngine;
using DG.Tweening;

public class ChickenHair : MonoBehaviour {
	public float timeChangeTrend, angleTrend;
	public float speedMove;
	private float time;
	/// <summary>
	/// x is the direction of the previous step, x1 of the current step and x2 of the next; 0 means
	/// left and 1 means right.
	/// </summary>
	private int x,x1,x2;
	// Use this for initialization
	void Start () {
		AutoMove ();
        // Must follow AutoMove, because the rotation duration reads time, which AutoMove sets.
        EndRot();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void AutoMove(){
		time = Random.Range (2f, 2.5f);
		x2 = Random.Range (0, 2);
		// Past ±3.6 the next step is forced back toward the centre.
		if (transform.position.x + 2 > 3.6f) {
			x2 = 0;	
		}
		if(transform.position.x-2 < -3.6f){
			x2 = 1;
		}

		// The ease follows the turns. Keeping direction on both sides is Linear. Coming out of a
		// turn is InQuad, heading into one is OutQuad, and both is InOutQuad.
		if (x2 == x1 && x == x1) {
			// 2*x1-1 maps 0 to -1 and 1 to +1.
			transform.DOMoveX(transform.position.x + (2*x1-1),time).SetEase(Ease.Linear).OnComplete(EndMove);
		}
		if(x2 == x1 && x != x1) {
			transform.DOMoveX(transform.position.x + (2*x1-1),time).SetEase(Ease.InQuad).OnComplete(EndMove);
		}
		if( x2 != x1 && x != x1){
			transform.DOMoveX(transform.position.x + (2*x1-1),time).SetEase(Ease.InOutQuad).OnComplete(EndMove);
		}
		if (x2 != x1 && x == x1) {
			transform.DOMoveX(transform.position.x + (2*x1-1),time).SetEase(Ease.OutQuad).OnComplete(EndMove);
		}



		transform.DOMoveY (transform.position.y + Random.Range (-2f, 0.1f), time).SetEase (Ease.Linear);
	}
	void EndMove(){
		x = x1;
		x1 = x2;
		AutoMove ();
	}
    void EndRot()
    {
        transform.DORotate(new Vector3(0, 0, -90), time, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(1000,LoopType.Yoyo);
    }
}
