/*
 * Moves an enemy bullet straight down at speed each frame. It removes the bullet once it leaves
 * the box of x from -8 to 8 and y from -14 to 14, or when it touches an object tagged "flore".
 */
using UnityEngine;

public class EBull : MonoBehaviour {
	public Sprite[] sprites;
	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	public void Move(float speed){
		GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0,sprites.Length)];
	}
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.down * Time.deltaTime * speed );
		// With speed zero the bullet itself does not move, so the bounds are tested on its
		// parent's position instead.
		if(this.speed == 0){
			if(transform.parent.localPosition.y <= -14){
				HitFlore();
			}
			else if(transform.parent.localPosition.y >= 14){
				HitFlore();
			}
			else if(transform.parent.localPosition.x <= -8){
				HitFlore();
			}
			else if(transform.parent.localPosition.x >= 8){
				HitFlore();
			}
		}
		else{
			if(transform.localPosition.y <= -14){
				HitFlore();
			}
			else if(transform.localPosition.y >= 14){
				HitFlore();
			}
			else if(transform.localPosition.x <= -8){
				HitFlore();
			}
			else if(transform.localPosition.x >= 8){
				HitFlore();
			}
		}
	}

	void OnTriggerEnter2D(Collider2D c){
		if(c.gameObject.tag == "flore"){
			HitFlore();
		}
	}

	public void HitFlore(){
        // Zero-speed bullets are only deactivated; bullets with a speed go back to the pool.
        if(speed == 0)
            gameObject.SetActive(false);
        else
		    PoolUtils.Despawn(transform);
	}

	void Des(){
	}
}
