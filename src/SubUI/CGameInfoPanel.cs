/*
 * Stat panel that fills many NGUI labels with the hero's current values from CHeroInfo and slides
 * in or out on a button press. Init must be called to refresh the text, because nothing updates
 * the labels automatically. It writes Korean or English captions depending on
 * CGameData.Instance.m_bIsKorean. Most values except attack, defence, HP, speed and power get a
 * percent sign appended. OnBtnClick plays the attached TweenPosition forward or in reverse and
 * flips the arrow sprite so it matches the panel's state.
 */
using UnityEngine;

public class CGameInfoPanel : MonoBehaviour 
{
	/// <summary>
	/// Base combat stats. Each field is a GameObject that must carry a UILabel, because Init calls
	/// GetComponent&lt;UILabel&gt;() on it without checks.
	/// </summary>
	public GameObject m_AttackLabel;
	public GameObject m_DefenceLabel;
	public GameObject m_CriLabel;
	public GameObject m_CridamLabel;
	public GameObject m_HpLabel;
	public GameObject m_SpeedLabel;

	public GameObject m_AglityLabel;
	public GameObject m_PowerLabel;
	public GameObject m_StrongLabel;
	public GameObject m_LuckyLabel;
	public GameObject m_BlockLabel;
	public GameObject m_RuneLabel;
	public GameObject m_GoldLabel;
	public GameObject m_PotionEffLabel;
	public GameObject m_RegenLabel;
	public GameObject m_ThornsLabel;

	/// <summary>
	/// Proc and drop chance labels, all shown as percentages.
	/// </summary>
	public GameObject m_BSLabel;
	public GameObject m_BleedingLabel;
	public GameObject m_OnkillLabel;
	public GameObject m_PotionLabel;
	public GameObject m_SuperLabel;
	public GameObject m_StunLabel;
	public GameObject m_SleepLabel;
	public GameObject m_GemLabel;

	/// <summary>
	/// Optional cap labels. Init writes them only when m_MobWeakLabel is assigned, so the other
	/// three must be assigned whenever it is.
	/// </summary>
	public GameObject m_MobWeakLabel;
	public GameObject m_CriMaxLabel;
	public GameObject m_AgilityLabel;
	public GameObject m_BlockMaxLabel;

	/// <summary>
	/// Filled lazily by Instance from a scene object named "GameInfoManager".
	/// </summary>
	private static CGameInfoPanel m_Instance; 

	public GameObject m_ArrowObj;

	/// <summary>
	/// Cached in Start, so OnBtnClick must not run before Start.
	/// </summary>
	private TweenPosition m_Tween;
	/// <summary>
	/// Starts false, so the first click plays the tween forward. Setting Visible does not change
	/// this flag.
	/// </summary>
	private bool m_bIsVisible;

	public bool Visible
	{
		// Visible only activates or deactivates the GameObject and leaves the tween state alone.
		set{ gameObject.SetActive(value);}
	}

	public static CGameInfoPanel Instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = GameObject.Find("GameInfoManager").GetComponent<CGameInfoPanel>();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// Caches the tween that OnBtnClick drives.
	/// </summary>
	void Start () 
	{
		m_Tween = GetComponent<TweenPosition>();
	}
	
	void Update ()
	{
	
	}

	/// <summary>
	/// Reads every value from CHeroInfo.Instance at call time, so it must be called again after the
	/// stats change.
	/// </summary>
	public void Init()
	{

		// Both branches fill the same labels from the same fields. Only the captions differ, so
		// any new stat has to be added to both.
		if(CGameData.Instance.m_bIsKorean == true)
		{
			m_AttackLabel.GetComponent<UILabel>().text  = "공격력 : " + (CHeroInfo.Instance.m_Attak).ToString();
			m_DefenceLabel.GetComponent<UILabel>().text = "방어력 : " + (CHeroInfo.Instance.m_Defence).ToString();
			m_CriLabel.GetComponent<UILabel>().text = "크리티컬확률 : " + (CHeroInfo.Instance.m_Critical).ToString() + "%";
			m_CridamLabel.GetComponent<UILabel>().text = "크리티컬데미지 : " + (CHeroInfo.Instance.m_CriDamage).ToString() + "%";
			m_HpLabel.GetComponent<UILabel>().text = "체력 : " + (CHeroInfo.Instance.m_HP).ToString();
			m_SpeedLabel.GetComponent<UILabel>().text = "이동속도 : " + (CHeroInfo.Instance.m_Speed).ToString();

			m_AglityLabel.GetComponent<UILabel>().text = "회피확률 : " + (CHeroInfo.Instance.m_Agility).ToString() + "%";
			m_PowerLabel.GetComponent<UILabel>().text = "정력 : " + (CHeroInfo.Instance.m_Power).ToString();
			m_StrongLabel.GetComponent<UILabel>().text = "강인함 : " + (CHeroInfo.Instance.m_Strong).ToString() + "%";
			m_LuckyLabel.GetComponent<UILabel>().text = "행운 : " + (CHeroInfo.Instance.m_Lucky).ToString() + "%";
			m_BlockLabel.GetComponent<UILabel>().text = "블록확률 : " + (CHeroInfo.Instance.m_Block).ToString() + "%";
			m_RuneLabel.GetComponent<UILabel>().text = "룬스톤등장확률 : " + (CHeroInfo.Instance.m_RuneChance).ToString() + "%";

			// The cap labels are skipped as a group when m_MobWeakLabel is null.
			if(m_MobWeakLabel != null)
			{
				m_MobWeakLabel.GetComponent<UILabel>().text = "몹약화 : " + (CHeroInfo.Instance.m_MobWeak).ToString() + "%";
				m_CriMaxLabel.GetComponent<UILabel>().text = "크리최대치 : " + (CHeroInfo.Instance.m_MaxCri).ToString() + "%";
				m_AgilityLabel.GetComponent<UILabel>().text = "민첩성최대치 : " + (CHeroInfo.Instance.m_MaxAgility).ToString() + "%";
				m_BlockMaxLabel.GetComponent<UILabel>().text = "블록최대치 : " + (CHeroInfo.Instance.m_MaxBlock).ToString() + "%";
			}

			m_GoldLabel.GetComponent<UILabel>().text = "골드 획득량 : " + (CHeroInfo.Instance.m_GoldEfficiency).ToString() + "%";
			m_PotionEffLabel.GetComponent<UILabel>().text = "물약 회복률 : " + (CHeroInfo.Instance.m_PotionEfficiency).ToString() + "%";
			// m_RegenLabel displays the block effect value.
			m_RegenLabel.GetComponent<UILabel>().text = "블럭효과 : " + (CHeroInfo.Instance.m_BlockEffect).ToString() + "%";
			m_ThornsLabel.GetComponent<UILabel>().text = "데미지반사율 : " + (CHeroInfo.Instance.m_Thorns).ToString() + "%";
			m_BSLabel.GetComponent<UILabel>().text = "흡혈확률 : " + (CHeroInfo.Instance.m_BloodSucking).ToString() + "%";
			m_BleedingLabel.GetComponent<UILabel>().text = "출혈 확률 : " + (CHeroInfo.Instance.m_BleedingChance).ToString() + "%";
			m_OnkillLabel.GetComponent<UILabel>().text = "원킬 확률 : " + (CHeroInfo.Instance.m_OneKillChance).ToString() + "%";
			m_PotionLabel.GetComponent<UILabel>().text = "물약등장확률 : " + (CHeroInfo.Instance.m_PotionChance).ToString() + "%";
			m_SuperLabel.GetComponent<UILabel>().text = "슈퍼물약등장확률 : " + (CHeroInfo.Instance.m_SuperAttackChance).ToString() + "%";
			m_StunLabel.GetComponent<UILabel>().text = "스턴 확률 : " + (CHeroInfo.Instance.m_StunChance).ToString() + "%";
			m_SleepLabel.GetComponent<UILabel>().text = "수면 확률 : " + (CHeroInfo.Instance.m_SleepChance).ToString() + "%";
			m_GemLabel.GetComponent<UILabel>().text = "보석등장확률 : " + (CHeroInfo.Instance.m_GemChance).ToString() + "%";
		}
		else
		{

			// English captions. The values and the percent formatting match the Korean branch.
			m_AttackLabel.GetComponent<UILabel>().text  = "DAMAGE : " + (CHeroInfo.Instance.m_Attak).ToString();
			m_DefenceLabel.GetComponent<UILabel>().text = "DEFENCE: " + (CHeroInfo.Instance.m_Defence).ToString();
			m_CriLabel.GetComponent<UILabel>().text = "CRITICAL : " + (CHeroInfo.Instance.m_Critical).ToString() + "%";
			m_CridamLabel.GetComponent<UILabel>().text = "CRITICAL DAMAGE : " + (CHeroInfo.Instance.m_CriDamage).ToString() + "%";
			m_HpLabel.GetComponent<UILabel>().text = "HEALTH : " + (CHeroInfo.Instance.m_HP).ToString();
			m_SpeedLabel.GetComponent<UILabel>().text = "SPEED : " + (CHeroInfo.Instance.m_Speed).ToString();
			
			m_AglityLabel.GetComponent<UILabel>().text = "DODGE : " + (CHeroInfo.Instance.m_Agility).ToString() + "%";
			m_PowerLabel.GetComponent<UILabel>().text = "POWER : " + (CHeroInfo.Instance.m_Power).ToString();
			m_StrongLabel.GetComponent<UILabel>().text = "STRONG : " + (CHeroInfo.Instance.m_Strong).ToString() + "%";
			m_LuckyLabel.GetComponent<UILabel>().text = "LUCK : " + (CHeroInfo.Instance.m_Lucky).ToString() + "%";
			m_BlockLabel.GetComponent<UILabel>().text = "BLOCK : " + (CHeroInfo.Instance.m_Block).ToString() + "%";
			m_RuneLabel.GetComponent<UILabel>().text = "RUNE FIND : " + (CHeroInfo.Instance.m_RuneChance).ToString() + "%";

			if(m_MobWeakLabel != null)
			{
				m_MobWeakLabel.GetComponent<UILabel>().text = "MOB WEAK : " + (CHeroInfo.Instance.m_MobWeak).ToString() + "%";
				m_CriMaxLabel.GetComponent<UILabel>().text = "CRITICAL MAX : " + (CHeroInfo.Instance.m_MaxCri).ToString() + "%";
				m_AgilityLabel.GetComponent<UILabel>().text = "DODGE MAX: " + (CHeroInfo.Instance.m_MaxAgility).ToString() + "%";
				m_BlockMaxLabel.GetComponent<UILabel>().text = "BLOCK MAX : " + (CHeroInfo.Instance.m_MaxBlock).ToString() + "%";
			}

			m_GoldLabel.GetComponent<UILabel>().text = "GOLD FIND : " + (CHeroInfo.Instance.m_GoldEfficiency).ToString() + "%";
			m_PotionEffLabel.GetComponent<UILabel>().text = "POTION EFFICIENT: "+ (CHeroInfo.Instance.m_PotionEfficiency).ToString() + "%";
			m_RegenLabel.GetComponent<UILabel>().text = "BLOCK EFFICIENT : " + (CHeroInfo.Instance.m_BlockEffect).ToString() + "%";
			m_ThornsLabel.GetComponent<UILabel>().text = "DAMAGE  REFLECT : "+ (CHeroInfo.Instance.m_Thorns).ToString()+ "%";
			m_BSLabel.GetComponent<UILabel>().text = "BLOODSUCKING : " + (CHeroInfo.Instance.m_BloodSucking).ToString() + "%";
			m_BleedingLabel.GetComponent<UILabel>().text = "BLEEDING : " + (CHeroInfo.Instance.m_BleedingChance).ToString() + "%";
			m_OnkillLabel.GetComponent<UILabel>().text = "ONKILL : " + (CHeroInfo.Instance.m_OneKillChance).ToString() + "%";
			m_PotionLabel.GetComponent<UILabel>().text = "POTION FIND : " + (CHeroInfo.Instance.m_PotionChance).ToString() + "%";
			m_SuperLabel.GetComponent<UILabel>().text = "SUPERPOTION FIND : " + (CHeroInfo.Instance.m_SuperAttackChance).ToString() + "%";
			m_StunLabel.GetComponent<UILabel>().text = "STUN : " + (CHeroInfo.Instance.m_StunChance).ToString() + "%";
			m_SleepLabel.GetComponent<UILabel>().text = "SLEEP : " + (CHeroInfo.Instance.m_SleepChance).ToString() + "%";
			m_GemLabel.GetComponent<UILabel>().text = "GEM FIND : " + (CHeroInfo.Instance.m_GemChance).ToString() + "%";

		}


	}


	/// <summary>
	/// Toggles the panel: a reverse tween hides it, and a forward tween shows it.
	/// </summary>
	public void OnBtnClick()
	{
		if(m_bIsVisible)
		{
			m_Tween.PlayReverse();
			m_bIsVisible = false;
			// The arrow is flipped vertically while the panel is hidden and left unflipped while
			// it is shown.
			m_ArrowObj.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Vertically;
		}
		else
		{
			m_Tween.PlayForward();
			m_bIsVisible = true;
			m_ArrowObj.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
		}
	}

}
