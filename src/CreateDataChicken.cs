/*
 * Exports enemy settings as JSON when Space is released. Update calls GoWrite, which builds one
 * object per child Enemy. WriteJson then writes the array to Resources/DataEnemy under this
 * GameObject's name.
 */
using UnityEngine;
//Data 
using LitJson;
using System.IO;

public class CreateDataChicken : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void GoWrite(){
		Debug.Log ("OK-Write");
        // Starts as an empty JSON array, so Add appends array elements.
        JsonData dataObject = JsonMapper.ToObject ("[]");
		for (int c = 0; c < transform.childCount; c++) {
			// Each child is assumed to carry an Enemy component.
			Enemy enemy = transform.GetChild(c).GetComponent<Enemy>();
			JsonData sd = new JsonData();
			sd["Hp"] = enemy.hp;
			sd["isDrop"] = enemy.dropBonus;
			sd["percentDrop"] = enemy.percentBonus;
			sd["point"] = enemy.pointForDie;
			sd["isFire"] = enemy.isFire;
			sd["isLoop"] = enemy.isLoop;
			sd["timeLoop"] = enemy.timeLoop;
			sd["delayStartFire"] = enemy.delayStartFire;
			sd["speedBullet"] = enemy.speedBullet;
			sd["typeEnemy"] = enemy.typeEnemy;
			
			dataObject.Add (sd);
		}
		WriteJson (gameObject.name, dataObject);
	}
	void Update () {
		if(Input.GetKeyUp(KeyCode.Space))
			GoWrite ();
	}
	
	public void WriteJson(string fileName, LitJson.JsonData content){
		string path = Application.dataPath + "/Resources/DataEnemy/" + fileName + ".txt";
		
		// Deleting first makes the new file replace any earlier export.
		if (File.Exists (path)) {
			File.Delete (path);
		}
		
		StreamWriter writer = File.CreateText (path);
		
		writer.Write(content.ToJson());
		writer.Close();
	}
}
