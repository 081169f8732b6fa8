/*
 * Switches this object's animation clips to the UI layer once, at startup.
 */
using UnityEngine;

public class CBossIcon : MonoBehaviour 
{
	void Start ()
	{
		gameObject.GetComponent<CAniClipManager>().SetLayer("UI");
	}
	
	void Update ()
	{
	
	}
}
