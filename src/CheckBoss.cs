/*
 * On enable, a boss entry whose lvBoss is at or below ItemManager.lvBossSee hides activeObj and
 * turns viewObj fully white.
 */
using UnityEngine;

public class CheckBoss : MonoBehaviour {

   public GameObject viewObj;
   public GameObject activeObj;
   public int lvBoss;
	
	void OnEnable () {
      if (lvBoss <= ItemManager.lvBossSee)
      {
         activeObj.SetActive(false);
         viewObj.GetComponent<ImageChange>().SetColorAll(Color.white);
      }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
