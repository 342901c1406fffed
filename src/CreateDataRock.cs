/*
 * Exports rock-wave data once, at Start. GoWrite reads each child Stone and its local position
 * into a StoneObject, then copies the fields into a JSON array. WriteJson saves the array to
 * Resources/DataRockWave under this GameObject's name, replacing any older file.
 */
using UnityEngine;
//Data 
using LitJson;
using System.IO;

public class CreateDataRock : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GoWrite ();
	}

	void GoWrite(){
		JsonData dataObject = JsonMapper.ToObject ("[]");

		for (int c = 0; c < transform.childCount; c++) {
			StoneObject sb = new StoneObject();
			Stone st = transform.GetChild(c).GetComponent<Stone>();
			
			sb.x = transform.GetChild(c).localPosition.x;
			sb.percentDrop = st.percentBonus;
			sb.isDrop = st.dropBonus;
			sb.point = st.pointForDie;
			// Type is derived from the drop percentage divided by 5, not read from the stone
			// itself.
			sb.type = st.percentBonus /5;
			sb.hp = st.hp;
			sb.speed = st.speed;
			// Height above y = 8 divided by speed. For example, y 12 at speed 2 gives a delay of
			// 2.
			sb.delayTime = (transform.GetChild(c).localPosition.y - 8)/sb.speed;
			
			JsonData sd = new JsonData();
			sd["x"] = sb.x;
			sd["percentDrop"] = sb.percentDrop;
			sd["isDrop"] = sb.isDrop;
			sd["point"] = sb.point;
			sd["type"] = sb.type;
			sd["hp"] = sb.hp;
			sd["speed"] = sb.speed;
			sd["delayTime"] = sb.delayTime;
			dataObject.Add (sd);
		}
		WriteJson (gameObject.name, dataObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void WriteJson(string fileName, LitJson.JsonData content){
		string path = Application.dataPath + "/Resources/DataRockWave/" + fileName + ".txt";
		
		if (File.Exists (path)) {
			File.Delete (path);
		}
		
		StreamWriter writer = File.CreateText (path);
		writer.Write(content.ToJson());
		writer.Close();
	}
}
