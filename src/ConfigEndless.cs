using UnityEngine;

public class ConfigEndless : MonoBehaviour {
	private SpawnEnemy se;
	private SpawnRock sr;
    // Use this for initialization
    void Start () {
	    	
	}
    // Update is called once per frame
    void Update () {
	
	}
	/// <summary>
	/// The first component found wins: enemy spawner, then rock spawner, otherwise child hp is
	/// scaled directly.
	/// </summary>
	public void IsEndLess(int check){
		se = GetComponent<SpawnEnemy> ();
		sr = GetComponent<SpawnRock> ();
		if (se != null) {
			se.IsEndLess(check);
		}else if(sr != null){
			sr.IsEndLess(check);
		}else{
			UpBonus(check);
		}
	}
	/// <summary>
	/// The hp an endless wave gains at a level; the spawners raise what they spawn by the same.
	/// </summary>
	public static int HpUp(int lvl){
		// Example: lvl 25 gives 10 + 1*3 - 5 = 8; lvl 5 gives 10 - 3 - 5 = 2.
		return 10 + (lvl / 10 - 1) * 3 - lvl % 10;
	}
	void UpBonus(int lvl){
		int up = HpUp(lvl);
		for (int start = 0; start < transform.childCount; start++) {
			// Children with neither Enemy nor Stone are skipped.
			if (transform.GetChild(start).GetComponent<Enemy>() != null)
				transform.GetChild(start).GetComponent<Enemy>().UpHp(up);
			else if(transform.GetChild(start).GetComponent<Stone>() != null)
				transform.GetChild(start).GetComponent<Stone>().UpHp(up);
		}
	}
}
