/*
 * Adds the clicked key object to the coupon popup.
 */
using UnityEngine;

public class CCouponKey : MonoBehaviour 
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void OnClick()
	{
		// The GameObject's name is the value passed to the popup.
		CCouponPopup.Instance.Add(name);
	}
}
