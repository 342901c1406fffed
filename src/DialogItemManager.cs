/*
 * Holds only a static flag, check, shared by all instances and across scenes.
 */
using UnityEngine;

public class DialogItemManager : MonoBehaviour {
	public static bool check;
}
