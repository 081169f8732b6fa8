/*
 * Scene singleton for the explanation box, which is shown and hidden by moving it. Show also
 * writes the text into its label.
 */
using UnityEngine;

public class CExplainManager : MonoBehaviour 
{
	private static CExplainManager m_Instance; 
	public static CExplainManager Instance
	{
		get
		{
			if(m_Instance == null)
			{
				// The lookup goes by object name and runs only until the result is cached, so an
				// object named "explainManager" must exist at first access.
				m_Instance = GameObject.Find("explainManager").GetComponent<CExplainManager>();
			}
			return m_Instance;
		}
	}

	public GameObject m_LabelObj;

	void Start () 
	{
	}
	
	void Update ()
	{
	}

	public void Show(string str)
	{
		gameObject.transform.localPosition = new Vector2(-479, -69);
		m_LabelObj.GetComponent<UILabel>().text = str;
	}

	public void Hide()
	{
		// Hide keeps the same y as Show and only moves x far off-screen.
		gameObject.transform.localPosition = new Vector2(-10000, -69);
	}
}
