/*
 * Drives one skill-upgrade row that is paid for with gold. The row shows localised name and text,
 * the current level, the value and next step, and the next level's cost. Pressing the button
 * starts a 0.2 second timer. While the timer keeps firing in Update and gold suffices, one level
 * is bought every 0.1 seconds. Releasing the button stops the timer and buys one more level, so a
 * simple tap buys one level. Each purchase refreshes the labels, the hero status and the
 * affordability state, saves, and recalculates achievements. CheckMaxCheck hides the button at
 * each skill's level cap.
 */
using UnityEngine;

public class CSkillItem : MonoBehaviour
{	
	public CHeroInfo.eSkill 	m_Type;
	public GameObject 			m_LevelLabelObj;
	public GameObject 			m_ValueLabelObj;
	public GameObject			m_MoneyLabelObj;
	public GameObject			m_UgradeLabelObj;
	public GameObject			m_UpgradeBtnObj;
	public GameObject			m_NameLabelObj;
	public GameObject			m_ExplainLabelObj;

	/// <summary>
	/// Timer behind hold-to-repeat buying; OnPressBtn starts it, OnReleaseBtn and CheckMaxCheck
	/// stop it.
	/// </summary>
	CTimer m_TimerForUpdate = new CTimer();
	
	void Start()
	{
		SetLanguage();
	}

	/// <summary>
	/// Skill types missing from the switch leave both labels as they were.
	/// </summary>
	public void SetLanguage()
	{
		if( CGameData.Instance.m_bIsKorean == true )
		{
			switch( m_Type )
			{
				case CHeroInfo.eSkill.ATTACK:
					m_NameLabelObj.GetComponent<UILabel>().text = "공격력";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "주인공의 공격력이 증가합니다.";
					break;
				case CHeroInfo.eSkill.DEFENCE:
					m_NameLabelObj.GetComponent<UILabel>().text = "방어력";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "주인공의 방어력이 증가합니다.";
					break;
				case CHeroInfo.eSkill.AGILITY:
					m_NameLabelObj.GetComponent<UILabel>().text = "민첩성";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "주인공의 회피확률이 증가합니다.";
					break;
				case CHeroInfo.eSkill.CRITICAL:
					m_NameLabelObj.GetComponent<UILabel>().text = "크리티컬확률";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "주인공의 크리티컬 확률이 증가합니다.";
					break;
				case CHeroInfo.eSkill.HEALTH:
					m_NameLabelObj.GetComponent<UILabel>().text = "체력";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "주인공의 체력 증가합니다.";
					break;
				case CHeroInfo.eSkill.SPEED:
					m_NameLabelObj.GetComponent<UILabel>().text = "이동속도";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "주인공의 이동속도가 증가합니다.";
					break;
				case CHeroInfo.eSkill.LUCKY:
					m_NameLabelObj.GetComponent<UILabel>().text = "행운";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "상위등급 아이템을 얻을 확률이 증가합니다.";
					break;
				case CHeroInfo.eSkill.STRONG:
					m_NameLabelObj.GetComponent<UILabel>().text = "강인함";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "경직 시간을 줄여줍니다.";
					break;
				case CHeroInfo.eSkill.TIME:
					m_NameLabelObj.GetComponent<UILabel>().text = "몹리젠시간";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "캠프에서 몬스터 생성시간이 줄어듭니다.";
					break;
					
				case CHeroInfo.eSkill.CRIDAMAGE:
					m_NameLabelObj.GetComponent<UILabel>().text = "크리티컬데미지";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "주인공의 크리티컬 공격력이 증가합니다.";
					break;
				case CHeroInfo.eSkill.BLOCK:
					m_NameLabelObj.GetComponent<UILabel>().text = "블록킹";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "주인공이 방패블록 할 확률이 증가합니다.";
					break;
			}
		}
		else
		{
			switch( m_Type )
			{
				case CHeroInfo.eSkill.ATTACK:
					m_NameLabelObj.GetComponent<UILabel>().text = "DAMAGE";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "The increases Attack Damage of a hero.";
					break;
				case CHeroInfo.eSkill.DEFENCE:
					m_NameLabelObj.GetComponent<UILabel>().text = "DEFENCE";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "The increases Defence of a hero.";
					break;
				case CHeroInfo.eSkill.AGILITY:
					m_NameLabelObj.GetComponent<UILabel>().text = "AGILITY";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "Hero will increase the probability of avoiding";
					break;
				case CHeroInfo.eSkill.CRITICAL:
					m_NameLabelObj.GetComponent<UILabel>().text = "CRITICAL";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "The increases critical chance of a hero.";
					break;
				case CHeroInfo.eSkill.HEALTH:
					m_NameLabelObj.GetComponent<UILabel>().text = "HEALTH";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "The increased Health of hero.";
					break;	
				case CHeroInfo.eSkill.SPEED:
					m_NameLabelObj.GetComponent<UILabel>().text = "MOVE SPEED";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "The increases movement speed of a hero.";
					break;
				case CHeroInfo.eSkill.LUCKY:
					m_NameLabelObj.GetComponent<UILabel>().text = "LUCK";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "This increases the probability to get a higher grade items.";
					break;
				case CHeroInfo.eSkill.STRONG:
					m_NameLabelObj.GetComponent<UILabel>().text = "STRONG";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "It reduces the stiffness of time.";
					break;
				case CHeroInfo.eSkill.TIME:
					m_NameLabelObj.GetComponent<UILabel>().text = "MOB REGEN TIME";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "Monster generated less time at the camp.";
					break;
				case CHeroInfo.eSkill.CRIDAMAGE:
					m_NameLabelObj.GetComponent<UILabel>().text = "CRITICAL DAMAGE";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "The increases critical damage of a hero.";
					break;
				case CHeroInfo.eSkill.BLOCK:
					m_NameLabelObj.GetComponent<UILabel>().text = "BLOCKING";
					m_ExplainLabelObj.GetComponent<UILabel>().text = "The increases block chance of a hero.";
					break;
			}
		}
	}
	
	public void SetData()
	{
		// The cost is for the next level, that is the current level plus one.
		int money = CDataManager.Instance.GetSkillMoney( m_Type, CHeroInfo.Instance.m_SkillLevels[(int)m_Type]+1 );
		m_LevelLabelObj.GetComponent<UILabel>().text = "LV. " + CHeroInfo.Instance.m_SkillLevels[(int)m_Type];
		
		// These types display their amounts with a percent sign; the rest show plain numbers.
		if( m_Type == CHeroInfo.eSkill.AGILITY|| 
			m_Type == CHeroInfo.eSkill.CRITICAL ||
			m_Type == CHeroInfo.eSkill.LUCKY ||
			m_Type == CHeroInfo.eSkill.TIME ||
			m_Type == CHeroInfo.eSkill.STRONG ||
			m_Type == CHeroInfo.eSkill.CRIDAMAGE ||
			m_Type == CHeroInfo.eSkill.BLOCK
			)
		{
			m_ValueLabelObj.GetComponent<UILabel>().text = CDataManager.Instance.GetSkillAmount(m_Type, CHeroInfo.Instance.m_SkillLevels[(int)m_Type]).ToString() + "%";
			m_UgradeLabelObj.GetComponent<UILabel>().text = "+ " + CDataManager.Instance.GetSkillNextAmount( m_Type, CHeroInfo.Instance.m_SkillLevels[(int)m_Type]).ToString() + "%";
		}
		else
		{
			m_ValueLabelObj.GetComponent<UILabel>().text = CDataManager.Instance.GetSkillAmount(m_Type, CHeroInfo.Instance.m_SkillLevels[(int)m_Type]).ToString();
			m_UgradeLabelObj.GetComponent<UILabel>().text = "+ " + CDataManager.Instance.GetSkillNextAmount( m_Type, CHeroInfo.Instance.m_SkillLevels[(int)m_Type]).ToString();
		}

		// The "n0" format adds group separators and no decimals, so 12345 is shown as "12,345"
		// under an English culture.
		m_MoneyLabelObj.GetComponent<UILabel>().text = string.Format("{0:n0}", money);
		// The affordability check runs before the cap check, so a capped skill ends with its
		// button hidden whatever its cost.
		CheckHaveEnoughMoney();
		CheckMaxCheck();
	}
	
	public void CheckHaveEnoughMoney()
	{
		int money = CDataManager.Instance.GetSkillMoney( m_Type, CHeroInfo.Instance.m_SkillLevels[(int)m_Type]+1 );
		if( money > CGameData.Instance.Money )
		{
			m_UpgradeBtnObj.GetComponent<UIButton>().enabled = false;
			m_UpgradeBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
			m_MoneyLabelObj.GetComponent<UILabel>().color = Color.red;
		}
		else
		{
			m_UpgradeBtnObj.GetComponent<UIButton>().enabled = true;
			m_UpgradeBtnObj.GetComponent<UIButton>().SetState(	UIButtonColor.State.Normal, false);
			m_MoneyLabelObj.GetComponent<UILabel>().color = new Color(75.0f/255.0f, 200.0f/255.0f, 65.0f/255.0f);
		}		
	}
	
	public void Init()
	{
	}
	
	
	/// <summary>
	/// SetData runs even when hiding, so the labels are current whenever the row is shown again.
	/// </summary>
	public void visible( bool bIsVislble )
	{	
		SetData();
		gameObject.SetActive(bIsVislble);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only while the next level is affordable is the timer restarted, with the shorter 0.1
		// second period. This is what makes a held button keep buying.
		if( m_TimerForUpdate.checkTimer() )
		{		
			int money = CDataManager.Instance.GetSkillMoney( m_Type, CHeroInfo.Instance.m_SkillLevels[(int)m_Type]+1 );
			if( money <= CGameData.Instance.Money )
			{
				m_TimerForUpdate.Start(0.1f);
				// The level is raised before SetData, so the labels and the next cost reflect the
				// new level.
				CHeroInfo.Instance.m_SkillLevels[(int)m_Type]++;
				CGameData.Instance.m_SkillLevelCnt++;
				SetData();
				
				CHeroInfo.Instance.SetHeroStatus(true);
				// SetCampData is given the cost of the level just bought.
				CStaticValues.m_Hero.SetCampData( money );
				CheckHaveEnoughMoney();
				CGameData.Instance.Save();
				
				CGameData.Instance.CalAchievement();
			}
		}
	}

	/// <summary>
	/// Level caps are 50 for CRITICAL, AGILITY, BLOCK and STRONG, 60 for SPEED, 80 for TIME and
	/// 1000 for LUCKY. Other types have no cap. At a cap the button is hidden and the repeat timer
	/// is stopped.
	/// </summary>
	public void CheckMaxCheck()
	{
		bool bismax = false;
		switch( m_Type )
		{
			case CHeroInfo.eSkill.CRITICAL:
			case CHeroInfo.eSkill.AGILITY:	
			case CHeroInfo.eSkill.BLOCK:
				if( CHeroInfo.Instance.m_SkillLevels[(int)m_Type] >= 50 )
				{
					bismax = true;
				}
				break;
			case CHeroInfo.eSkill.STRONG:
				if( CHeroInfo.Instance.m_SkillLevels[(int)m_Type] >= 50 )
				{
					bismax = true;
				}				
				break;
			case CHeroInfo.eSkill.SPEED:
				if( CHeroInfo.Instance.m_SkillLevels[(int)m_Type] >= 60 )
				{
					bismax = true;
				}				
				break;
			case CHeroInfo.eSkill.TIME:
				if( CHeroInfo.Instance.m_SkillLevels[(int)m_Type] >= 80 )
				{
					bismax = true;
				}				
				break;
			case CHeroInfo.eSkill.LUCKY:
				if( CHeroInfo.Instance.m_SkillLevels[(int)m_Type] >= 1000 )
				{
					bismax = true;
				}
				break;			
		}
		
		if( bismax )
		{
			m_UpgradeBtnObj.SetActive( false );
			m_TimerForUpdate.Stop();
		}
		else
			m_UpgradeBtnObj.SetActive( true );
	}

	public void OnPressBtn()
	{
		// When the money label's parent is inactive, pressing does nothing.
		if( !m_MoneyLabelObj.transform.parent.gameObject.activeSelf )
			return;

		// The first repeat waits 0.2 seconds, longer than the 0.1 second repeat period, so a short
		// tap does not trigger extra purchases.
		m_TimerForUpdate.Start(0.2f);
	}
	
	public void OnReleaseBtn()
	{
		// The timer is stopped first, so Update cannot buy again after the release.
		m_TimerForUpdate.Stop();

		if( !m_MoneyLabelObj.transform.parent.gameObject.activeSelf )
			return;
		
		// The release itself buys one level when affordable; after a long hold this adds one level
		// on top of those bought in Update.
		int money = CDataManager.Instance.GetSkillMoney( m_Type, CHeroInfo.Instance.m_SkillLevels[(int)m_Type]+1 );
		if( money <= CGameData.Instance.Money )
		{
			CHeroInfo.Instance.m_SkillLevels[(int)m_Type]++;
			CGameData.Instance.m_SkillLevelCnt++;
			SetData();
		
			CHeroInfo.Instance.SetHeroStatus(true);
			CStaticValues.m_Hero.SetCampData( money );
			CheckHaveEnoughMoney();
			CGameData.Instance.Save();

			CGameData.Instance.CalAchievement();
		}
	}
	
	public void OnUpgradeButtonClick()
	{
	}
}
