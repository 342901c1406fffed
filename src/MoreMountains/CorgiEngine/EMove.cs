using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Holds a path and a start position for an enemy.
	/// </summary>
	public class EMove : MonoBehaviour {
		public Vector3[] paths;
		private Vector3 originalPosition;
		public bool originalPositionSet = false;
		// Use this for initialization
		void Start () {
		}

		// Update is called once per frame
		void Update () {
		
		}

		void OnDrawGizmos()
		{
		}
	}
}
