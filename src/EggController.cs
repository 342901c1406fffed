/*
 * Drops an egg at speed until it falls below y -7, where it is destroyed. Each hit by a "bull"
 * bullet subtracts the bullet's dmg and deactivates the bullet.
 */
using UnityEngine;

public class EggController : MonoBehaviour {
	public GameObject chicken;
	public float speed;
	public float hp;
	public int point;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.down * Time.deltaTime * speed );
		if(transform.position.y <= -7){
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter2D(Collider2D c){
		if(c.gameObject.tag == "bull"){
			BulletController bu = c.gameObject.GetComponent<BulletController>();
			hp -= bu.dmg;
			// At zero hp the egg adds its point to the score, leaves a chicken object in its place
			// and is destroyed.
			if(hp <= 0){
				GameObject.FindGameObjectWithTag("Score").GetComponent<Score>().AddPoint(point);
				Instantiate(chicken,transform.position,Quaternion.identity);
				Destroy(gameObject);
			}	
			c.gameObject.SetActive(false);
		}
	}
}
