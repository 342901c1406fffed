/*
 * Each frame, keeps a setting row in step with ItemManager.isDrag: opaque and clickable when it is
 * true, and 30% alpha with the collider disabled when it is false.
 */
using UnityEngine;

public class CheckingTouch : MonoBehaviour {

   public TextMesh title;
   public TextMesh content;
   public Collider2D boxButton;
   public SpriteRenderer clButton;

   /// <summary>
   /// Holds the last state applied; Start sets it opposite to isDrag, so the first Update applies
   /// the colours once, and later frames act only on a change.
   /// </summary>
   private bool check = false;

	// Use this for initialization
	void Start () {
      if (ItemManager.isDrag == true)
         check = false;
      else
         check = true;
	}
	
	// Update is called once per frame
	void Update () {
      UpdateColor();
	}

   private void UpdateColor()
   {
      if (ItemManager.isDrag == true)
      {
         if (check == true)
            return;
         check = true;
         Color color = Color.white;
         color.a = 1;
         title.color = color;
         content.color = color;
         boxButton.enabled = true;
         clButton.color = color;
      }
      else
      {
         if (check == false)
            return;
         check = false;
         Color color = Color.white;
         color.a = 0.3f;
         title.color = color;
         content.color = color;
         boxButton.enabled = false;
         clButton.color = color;
      }
   }
}
