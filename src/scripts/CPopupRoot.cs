/*
 * At start, moves every child UIWidget's object onto the "popup" layer and logs how many were
 * found.
 */
using UnityEngine;

public class CPopupRoot : MonoBehaviour {

	void Start () {
		UIWidget [] wigets = GetComponentsInChildren<UIWidget>();
		Debug.Log(wigets.Length.ToString());
		for(int i=0; i<wigets.Length; ++i)
		{
			wigets[i].gameObject.layer = LayerMask.NameToLayer("popup");
		}
	}
	
	void Update () {
	}
}
