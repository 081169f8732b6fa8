// Stand-in for Unity's uGUI (UnityEngine.UI): Text and Slider keep what the scripts set and draw nothing.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Color color { get; set; } = Color.white;
	}

	public class Slider : MonoBehaviour
	{
		float m_Value;

		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}
}
