using UnityEngine;

/// <summary>
/// Deactivates the whole object, which also stops its own Update calls.
/// </summary>
public class CTitleObjHideScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnHide()
	{
		gameObject.SetActive(false);
	}
}
