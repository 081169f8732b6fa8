using UnityEngine;

public class CGrid : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}

    public void Init(int width)
    {
        UIGrid grid = GetComponent<UIGrid>();
        grid.cellWidth = width;
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
