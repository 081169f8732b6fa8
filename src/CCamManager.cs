using UnityEngine;

// The stage camera: its object, the cameras' parent, follows the hero along the map.
public class CCamManager : MonoBehaviour
{
	static readonly float ACCEL = 4000.0f;	// px/s², while it glides

	float m_Pos;
	float m_TargetPos;
	float m_Speed;
	bool m_bIsMoving;

	public int StartPos
	{
		set
		{
			// Cancels any glide and jumps straight there.
			m_bIsMoving = false;
			m_TargetPos = Clamp(value);
			Place(m_TargetPos);
		}
	}

	// The left edge of the view in map pixels (this object's x), kept between 0 and CMapManager.CamWidth (the map's
	// width less the view's). The hero sets it each frame; while the camera glides, it is where the glide ends.
	public int Pos
	{
		get { return (int)m_Pos; }
		set
		{
			m_TargetPos = Clamp(value);
			// During a glide only the target moves. LateUpdate carries the camera there.
			if (!m_bIsMoving)
			{
				Place(m_TargetPos);
			}
		}
	}

	public void Init()
	{
		StartPos = 0;
	}

	// The hero turned or changed what he does: the camera glides to him, from the speed given and faster and faster,
	// until it has caught up.
	public void StartMove(int speed)
	{
		m_Speed = speed;
		m_bIsMoving = true;
	}

	void LateUpdate()
	{
		if (!m_bIsMoving)
		{
			return;
		}

		// Speed grows 4000 px/s every second: from 500 px/s it reaches 900 px/s after 0.1 s.
		m_Speed += ACCEL * Time.deltaTime;
		float step = m_Speed * Time.deltaTime;
		// Snaps once within one step, so the glide never overshoots.
		if (Mathf.Abs(m_TargetPos - m_Pos) <= step)
		{
			m_bIsMoving = false;
			Place(m_TargetPos);
		}
		else
		{
			Place(m_Pos + (m_TargetPos > m_Pos ? step : -step));
		}
	}

	static float Clamp(float pos)
	{
		// Max(0) keeps a map narrower than the view pinned at 0 instead of giving Clamp an upper
		// bound below its lower one.
		return Mathf.Clamp(pos, 0, Mathf.Max(0, CMapManager.CamWidth));
	}

	void Place(float pos)
	{
		m_Pos = pos;
		Vector3 vec = transform.localPosition;
		vec.x = pos;
		transform.localPosition = vec;
	}
}
