using UnityEngine;

// Sits on each animation node object and holds the node's clip data.
public class CAniClipDataCalculator : MonoBehaviour
{
	public CAniClipData m_AniClipData;
}
