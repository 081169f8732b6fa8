using UnityEngine;

public class FpsDraw : MonoBehaviour {

	int fps = 0;
	int cnt = 0;
	float elapsed = 0.0f;

	// Use this for initialization
	void Start () {
		Screen.fullScreen = true;
	}
	
	// Update is called once per frame
	void Update () {
		elapsed += Time.deltaTime;
		++cnt;
		if (elapsed >= 1.0f) {
			fps = cnt;
			cnt = 0;
			// Subtracting one second instead of zeroing keeps the overshoot for the next count.
			--elapsed;
			
		}
	}
	
	void OnGUI()
	{
	}
}
