using UnityEngine;

public class FpsDraw : MonoBehaviour {

	int fps = 0;
	int cnt = 0;
	float tmp = 0.0f;

	// Use this for initialization
	void Start () {
		Screen.fullScreen = true;
	}
	
	// Update is called once per frame
	void Update () {
		tmp += Time.deltaTime;
		++cnt;
		if (tmp >= 1.0f) {
			fps = cnt;
			cnt = 0;
			--tmp;
			
		}
	}
	
	void OnGUI()
	{
	}
}
