using UnityEngine;

// Sits on each animation node object and holds the node's data in the clip shown. When the node is an attack
// area and its box starts to touch the body box (a node that is no attack area) of another actor, it hands its
// own actor's TriggerEnter the actor it hit: Data is that actor's CAniClipManager, on the actor's root object.
public class CAniClipDataCalculator : MonoBehaviour
{
	public CAniClipData m_AniClipData;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (m_AniClipData == null || !m_AniClipData.m_bIsAttackArea)
			return;
		CAniClipDataCalculator hit = other.GetComponent<CAniClipDataCalculator>();
		if (hit == null || hit.m_AniClipData == null || hit.m_AniClipData.m_bIsAttackArea)
			return;
		CAniClipManager root = m_AniClipData.m_Root;
		CAniClipManager target = hit.m_AniClipData.m_Root;
		if (target != root && root.TriggerEnter != null)
			root.TriggerEnter(new CDamagedObjAndEffType { Data = target, EffType = m_AniClipData.m_ColliderEffectType });
	}
}
