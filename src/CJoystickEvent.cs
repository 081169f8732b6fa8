/*
 * Turns the simple joystick into actions for the hero. Start caches the stick and the CHero, then
 * registers OnRelease as the stick's touch-release handler. Each tick reads the horizontal axis
 * and sets the hero's direction and action, unless the hero is stunned, dead or victorious, or the
 * stick is hidden.
 */
using UnityEngine;

public class CJoystickEvent : MonoBehaviour {

	public GameObject m_HeroObj;
	CHero m_Hero;
	CnControls.SimpleJoystick m_Sitck;

	public bool Visible{
		get{ 
			// Before Start has cached the stick, this reports the joystick as not visible.
			if(m_Sitck == null)
				return false;
			return m_Sitck.m_bIsVisible ; }

	}

	void Start () {
		m_Sitck = GetComponent<CnControls.SimpleJoystick>() ;
		m_Sitck.m_TouchRelease = this.OnRelease;
		m_Hero = m_HeroObj.GetComponent<CHero>();
	}
	
	/// <summary>
	/// A release is ignored while the hero is dead, victorious or stunned, or while the end-game or
	/// new-game sequence is playing.
	/// </summary>
	public void OnRelease(){
		if (m_Hero.Action == CObjBase.eAction.DIE || m_Hero.Action == CObjBase.eAction.VICTORY || m_Hero.m_GhostSkillManager.bIsStun ()) {
			return;		
		}
		if (CStaticValues.m_Hero.m_bIsEndGameActing || CStaticValues.m_Hero.m_bIsNewGameActing) {
			return;
		}
		// In auto mode, a release switches back to MOVE in the last direction, but only while the
		// joystick panel is visible; in manual mode it stops the hero.
		if (CGameData.Instance.m_bIsAutoMode) {
			if (CStaticValues.m_JoyStick.bIsVisible) {
				m_Hero.Action = CObjBase.eAction.MOVE;
			}
		} else {
			m_Hero.Action = CObjBase.eAction.IDLE;
		}

	}

	public void Tick(){
		if (m_Sitck == null) {
			return;		
		}
		if (m_Hero.m_GhostSkillManager.bIsStun ()) {
			return;
		}
		if(!m_Sitck.m_bIsVisible )
		{
			return;
		}
		if(m_Hero.Action == CObjBase.eAction.DIE || m_Hero.Action == CObjBase.eAction.VICTORY)
		{
			return;
		}

		float value = CnControls.CnInputManager.GetAxis("Horizontal");
						// An axis value under 0.3 in magnitude counts as no input: 0.2 gives IDLE,
						// while -0.5 gives LEFT and MOVE.
						if( Mathf.Abs(value) < 0.3f)
						{
				m_Hero.Action = CObjBase.eAction.IDLE;

						}
						else if (value > 0)
						{

								m_Hero.Direction = CObjBase.eDirection.RIGHT;
								m_Hero.Action = CObjBase.eAction.MOVE;
						}
						else
						{
								m_Hero.Direction = CObjBase.eDirection.LEFT;
								m_Hero.Action = CObjBase.eAction.MOVE;
						}
	}

	void Update () {
	}

	public void Reset(){

		if (m_Sitck != null) {
			m_Sitck.Reset ();		
		}
	}
}
