/*
 * Drives one rebirth-upgrade row in the UI. It fills the row's labels from per-type tables and the
 * stored level. It enables the upgrade button only while the level is below 20 and enough rebirth
 * points remain. A click spends the points, raises the level, saves, and refreshes the whole
 * rebirth page. It also holds the static formula that turns a count into rebirth points.
 */
using UnityEngine;

public class CResurrectionItem : MonoBehaviour {
	
	public enum eType
	{
		BLOODSUCKING,
		MAXCRITICAL,
		MAXSPEED,
		DAMAGEREDUCTION,
		SPEED,
		MOBWEAK,
		HPTODEFENCE,
		DEFENCETOHP,
		TEST1,
		TEST2,
		TEST3,
		TEST4,
		TEST5,
		TEST6,
		TEST7,
		MAX
	}
	
	public eType 		m_Type;
	public GameObject 	m_LevelLabelObj;
	public GameObject 	m_ValueLabelObj;
	public GameObject	m_MoneyLabelObj;
	public GameObject	m_UgradeLabelObj;
	public GameObject	m_UpgradeBtnObj;
	public GameObject	m_NameLabelObj;
	public GameObject	m_ExplainLabelObj;
	
	/// <summary>
	/// Each of these tables has eight entries, one per type from BLOODSUCKING to DEFENCETOHP, and
	/// is read at index (int)m_Type.
	/// </summary>
	string[] titlekr = { "흡혈","크리최대","최대스피드","데미지감소","속도","몹약화","체력을 방어로","방어를 체력으로" };
	string[] titleen = { "BLOODSUCKING","MAX CRITICAL" ,"MAX SPEED","DAMAGE REDUCTION","SPEED","MOBWEAK","HP TO DEFENCE","DEFENCE TO HP" };
	/// <summary>
	/// Rebirth points charged for every level of the matching type; the cost does not grow with the
	/// level.
	/// </summary>
	int[] levelPoint = new int[]{1000,500,100,1000,100,1000,500,500};
	string[] increase = new string[]{"0.1%","1%","10","1%","10","1%","1%","1%"};
		
	string[] explainkr = { "공격시 데미지의 일정 수치를 흡혈합니다.","크리티컬 최대치가 증가 합니다.","최대이동속도가 증가합니다.",
						 "받는 데미지가 감소됩니다.","이동 속도가 증가합니다.","몹의 공격력과 방어력이 약화됩니다.","체력의 일정 수치를 방어력에 더해줍니다.",
						 "방어력의 일정 수치를 체력에 더해줍니다." };
	string[] explainen = { "The life steal a certain amount of damage.", "The critical maximum increase", "It increases the maximum move speed","The damage taken is reduced",
						"Move speed increases","The attack and defense of the monsters are weakened","It adds a certain level of hp to the defence","It adds a certain level of defence to the hp" };
	
		
		
	// Use this for initialization
	void Start () 
	{
		m_UgradeLabelObj.GetComponent<UILabel>().text = "+ " + increase[(int)m_Type];
	}
	
	public void Init()
	{
		CheckHaveEnoughPoint();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetLanguage()
	{
		if( CGameData.Instance.m_bIsKorean == true )
		{
			m_NameLabelObj.GetComponent<UILabel>().text = titlekr[(int)m_Type];
			m_ExplainLabelObj.GetComponent<UILabel>().text = explainkr[(int)m_Type];
		}
		else
		{
			m_NameLabelObj.GetComponent<UILabel>().text = titleen[(int)m_Type];
			m_ExplainLabelObj.GetComponent<UILabel>().text = explainen[(int)m_Type];
		}
	}
	
	public void SetData()
	{
	}
	
	public void CheckHaveEnoughPoint()
	{
		bool		bPossible = true;
		int			LevelPoint = levelPoint[(int)m_Type];

		// At level 20 or above the button is hidden and bPossible stays true, so the cost label is
		// still shown in green.
		if( CGameData.Instance[m_Type] >= 20 )
			m_UpgradeBtnObj.SetActive(false);
		else if( CGameData.Instance.ResurrectionPoint < LevelPoint )
			bPossible = false;
		
		m_MoneyLabelObj.GetComponent<UILabel>().text = LevelPoint.ToString();
		m_LevelLabelObj.GetComponent<UILabel>().text = "LV. " + CGameData.Instance[m_Type].ToString();
		
		switch( m_Type )
		{
			case eType.BLOODSUCKING:
				// BLOODSUCKING shows a tenth of a percent per level, so level 5 reads "0.5%". The
				// two speed types show ten per level, and every other type shows one percent per
				// level.
				m_ValueLabelObj.GetComponent<UILabel>().text = ((float)(CGameData.Instance[m_Type]) * 0.1f).ToString() + "%" ;
				break;		
			case eType.MAXSPEED:
			case eType.SPEED:
				m_ValueLabelObj.GetComponent<UILabel>().text = (CGameData.Instance[m_Type] * 10).ToString();
				break;			
			default:
				m_ValueLabelObj.GetComponent<UILabel>().text = CGameData.Instance[m_Type].ToString() + "%";
				break;
		}
		
		if( bPossible == false )
		{
			m_UpgradeBtnObj.GetComponent<UIButton>().enabled = false;
			m_UpgradeBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
			m_MoneyLabelObj.GetComponent<UILabel>().color = Color.red;
		}
		else
		{
			m_UpgradeBtnObj.GetComponent<UIButton>().enabled = true;
			m_UpgradeBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
			m_MoneyLabelObj.GetComponent<UILabel>().color = new Color(75.0f/255.0f, 200.0f/255.0f, 65.0f/255.0f);
		}	
	}

	public void OnUpgradeBtnClick()
	{
		// There is no point check here; it relies on CheckHaveEnoughPoint having disabled the
		// button when points are short. The refresh goes through the page held in CStaticValues so
		// every row and the remaining-points label update together.
		CGameData.Instance.ResurrectionPoint -= levelPoint[(int)m_Type];
		CGameData.Instance[m_Type]++;
		CGameData.Instance.Save();
		CHeroInfo.Instance.SetHeroStatus(true);
	
		CStaticValues.m_ResurrectionPage.CheckHaveEnoughPoint();
	}
	
	//
	// 환생포인트를 구한다. 
	// 
	public static int GetResurrectionPoint(int point)
	{
		// Counts below 1000 are returned unchanged. Otherwise each full thousand adds 1000 times
		// its rank, and the leftover is multiplied by the next rank. For 2500, result becomes 1000
		// + 2000 = 3000, multiplier ends at 3, and the return is 500 * 3 + 3000 = 4500. For 1000,
		// the return is 1000.
		int threshold = 1000;
		int rest = point % 1000;
		int result = 0;
		if( point < 1000)
			return point;
		
		int multiplier = 1;
		while( true )
		{
			if( point >= threshold)
			{
				result += 1000 * multiplier;
			}
			else
				break;
			
			threshold += 1000;
			multiplier++;
		}
		
		return rest * multiplier + result;
	}
}
