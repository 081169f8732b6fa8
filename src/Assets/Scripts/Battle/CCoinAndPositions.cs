/*
 * A coin pickup on the battle map that bounces after it drops, is pulled toward the hero and then
 * flies to a UI anchor before its value is credited. Update reads the state flags in priority
 * order: flight to the hero, flight to the UI, bouncing, and then a magnet check against the
 * hero's CoinMagnetArea that starts the flight to the hero. Create depends on m_Anim already being
 * fetched by Init, which Start or one of the run-mode creators calls. CoinUIPosObj must be set
 * before a coin reaches the UI stage. Reset parks the coin off-screen and clears every flag, so
 * Update does nothing until the coin is created again.
 */
using UnityEngine;

public class CCoinAndPositions : MonoBehaviour {
	/// <summary>
	/// Money credited by PlusGoods once the coin reaches the UI anchor.
	/// </summary>
	protected int m_Amount;
	
	protected float m_OriginPosY;
	
	protected CAniClipManager m_Anim;
	
	protected float m_Speed;
	
	/// <summary>
	/// Bounce counter starting at 1; it divides the rise height, and the third landing ends
	/// bouncing.
	/// </summary>
	protected int m_BoundNum;

	protected bool m_bIsCheckHero;
	public bool m_bIsGoToHero;
	protected bool m_bIsGoToUI;
	protected bool m_bIsBounding;

	/// <summary>
	/// Shared timer: elapsed time within the current bounce, then progress of each flight, which it
	/// speeds up.
	/// </summary>
	protected float m_DamageCalTime;

	protected CHero m_Hero;
	private CCoinUIAndhor m_CoinUIAnchor;


	public readonly int m_ConstBoundHeight = 300;
	protected int m_DamageUpHeight = 300;

	protected Vector2 m_CurPos = Vector2.zero;

	public GameObject CoinUIPosObj
	{
		set
		{
			m_CoinUIAnchor = value.GetComponent<CCoinUIAndhor>();
		}
	}

	public void Reset()
	{
		// An x of -10000 keeps the idle coin out of view.
		m_CurPos.x = -10000.0f;
		m_CurPos.y = m_OriginPosY;
		transform.localPosition = m_CurPos;
		m_bIsBounding = false;
		m_DamageCalTime = 0.0f;
		m_bIsCheckHero = false;
		m_bIsGoToHero = false;
		m_bIsGoToUI = false;

		if(m_Anim != null)
		{
			m_Anim.Stop();
		}
	}
	
	public float OriginPos
	{
		set
		{
			m_OriginPosY = value;
			m_CurPos.y = value;
			transform.localPosition = m_CurPos;
		}
	}

	public void Install(Vector2 pos, int money)
	{

	}

	/// <summary>
	/// Pauses the animation while the coin's x lies outside [sx, ex] and resumes it inside that
	/// range.
	/// </summary>
	public void CheckInCameraAndAnimationPlayOrStop(float sx, float ex)
	{
		if(m_CurPos.x < sx || m_CurPos.x > ex)
		{
			m_Anim.Pause();
		}
		else
		{
			m_Anim.Resume();
		}
	}

	public void CreateForRunMode(Vector2 pos, CHero hero)
	{
		Init();	
		OriginPos = pos.y;

		m_Amount = 1;
		m_CurPos.x = pos.x;
		transform.localPosition = m_CurPos;

		m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER, null);

		m_bIsCheckHero = true;
		m_Hero = hero;
	}

	public void CreateCoinForRunMode(Vector2 pos, CHero hero)
	{
		Init();
		OriginPos = pos.y;

		// Truncates before doubling: 2 opened themes with efficiency 150 gives (int)(3*150/100) =
		// 4, then 8.
		m_Amount  = (int)((CGameData.Instance.m_OpendThemeCnt+1) * CHeroInfo.Instance.m_GoldEfficiency / 100.0f);
		m_Amount *= 2;
		m_CurPos.x = pos.x;
		transform.localPosition = m_CurPos;

		m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER, null);
		m_Anim.SetCostume(0, 2);

		m_bIsCheckHero = true;
		m_Hero = hero;
	}

	public virtual void Create(Vector2 pos, int money, int speed, int unitPos, CHero hero)
	{
		m_Hero = hero;
		OriginPos = pos.y;

		Color[] col = 
		{
			Color.white, Color.yellow, Color.green, Color.blue, Color.red, Color.cyan
		};

		m_Amount = money;
		m_CurPos.x = pos.x;
		transform.localPosition = m_CurPos;
		// A speed of 400 becomes a random horizontal speed from 200 to 280.
		m_Speed = speed * Random.Range(0.5f, 0.7f);
		// The first bounce peaks between 1.0 and 1.6 times the 300 base height.
		m_DamageUpHeight = (int)(m_ConstBoundHeight * Random.Range(1.0f, 1.6f));

		m_bIsBounding = true;
		m_DamageCalTime = 0.0f;

		m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER, null);
		m_Anim.SetCostume(0, unitPos % 3);
		// unitPos picks the costume by unitPos % 3 and cycles the six colours by unitPos / 3, so
		// unitPos 7 gives costume 1 and green.
		Color animCol = col[(unitPos/3)%col.Length];
		m_Anim.SetColor(animCol);

		m_BoundNum = 1;
	}

	public virtual void Init()
	{
		m_Anim = GetComponent<CAniClipManager>();
		m_Anim.Stop();
		m_Anim.SetLayer("coins");
		m_Anim.SetSortingLayer("coins");
	}
	
	void Start()
	{
		m_CurPos.y = m_OriginPosY;
		transform.localPosition = m_CurPos;

		// A coin not yet set up by a creator is moved off-screen and given its animation here.
		if(m_Anim == null)
		{
			m_CurPos.x = -10000.0f;
			transform.localPosition = m_CurPos;
			Init();
		}
	}

	protected virtual void NormalNextStep()
	{
		m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER, null);
		
		m_bIsBounding = false;
		m_Speed = 0.0f;

		// Only run mode pulls a coin to the hero after it stops bouncing; in other modes the
		// magnet check must trigger the pull.
		if(CMapManager.m_Type == CMapManager.eMode.RUNMODE)
		{
			m_bIsGoToHero = true;
		}
	}

	private void NormalCalculation()
	{
		if(m_DamageCalTime < 0.3)
		{
			// The rise is positive while the timer is below 0.2 and negative from 0.2 to 0.3, and
			// it is divided by the bounce number, so the second bounce is about half as high.
			m_CurPos.y += m_DamageUpHeight * Time.deltaTime * (0.2f - m_DamageCalTime) * 13.0f / m_BoundNum;
		}
		else
		{
			m_CurPos.y -= 500.0f * Time.deltaTime;
			if(m_CurPos.y < m_OriginPosY)
			{
				MakeAniIdle();

				m_DamageCalTime = 0.0f;
				// After the first landing the magnet check runs every frame.
				m_bIsCheckHero = true;
				
				m_CurPos.y = m_OriginPosY;
				m_BoundNum++;

				// Each landing halves the horizontal drift.
				m_Speed /= 2.0f;

				if(m_BoundNum >= 3)
				{
					NormalNextStep();
				}
			}
		}
		
		float nextX = m_CurPos.x + m_Speed * Time.deltaTime;
		// At the map edges the coin is clamped and its direction is reversed.
		if(nextX > CMapManager.MapWidth)
		{
			m_CurPos.x = CMapManager.MapWidth;
			m_Speed *= -1.0f;
		}
		else if(nextX < 0)
		{
			m_CurPos.x = 0;
			m_Speed *= -1.0f;
		}
		else
		{
			m_CurPos.x = nextX;
		}
		
		m_DamageCalTime += Time.deltaTime;
		transform.localPosition = m_CurPos;
	}
	protected virtual void MakeAniIdle()
	{
		
	}

	protected virtual void MoveToHeroNextStep()
	{
		CStaticValues.m_EffectManager.CreateCoinEffect(m_Hero.transform.localPosition);
		
		m_bIsGoToHero = false;
		m_bIsGoToUI = true;
		m_DamageCalTime = 0.0f;
	}

	private void MoveToHeroCalculation()
	{
		// Adding the hero's MoveThisFrame aims the coin at where the hero will be after this
		// frame.
		Vector2 distanceFromHero = new Vector2(m_Hero.CurPos.x - m_CurPos.x + m_Hero.MoveThisFrame,
		                                       m_Hero.CurPos.y - m_CurPos.y);
		if(Mathf.Abs(distanceFromHero.x) < m_Hero.CoinEatArea && Mathf.Abs(distanceFromHero.y) < m_Hero.CoinEatArea)
		{
			MoveToHeroNextStep();
			PlaySound();
		}
		else
		{
			// Each frame covers 1/invtime of the remaining gap; the timer advances ten times
			// faster than real time, so after 0.1 s the fraction rises from 1/5 to 1/4.
			float invtime = 5.0f - m_DamageCalTime;
			
			m_CurPos.x += distanceFromHero.x / invtime;
			m_CurPos.y += distanceFromHero.y / invtime;

			transform.localPosition = m_CurPos;
			
			m_DamageCalTime += Time.deltaTime * 10;
		}
	}

	public virtual void PlaySound()
	{
		CStaticValues.m_SoundPlayer.PlayEffect(CSoundPlayer.eEfSndType.EST_COIN);
	}

	protected virtual void PlusGoods()
	{
		CGameData.Instance.PlusMoney = m_Amount;
		CGameData.Instance.m_GainCoinCnt += m_Amount;

		CStaticValues.m_CoinManager.RemoveCoin(this);
	}

	private void MoveToUICalculation()
	{
		Vector2 anchor = m_CoinUIAnchor.Pos;

		Vector2 distanceFromHero = new Vector2(anchor.x - m_CurPos.x + m_Hero.MoveThisFrame,
		                                       anchor.y - m_CurPos.y);
		if(Mathf.Abs(distanceFromHero.x) < m_Hero.CoinEatArea && Mathf.Abs(distanceFromHero.y) < m_Hero.CoinEatArea)
		{
			// Reset runs before PlusGoods, so the coin is parked with its flags cleared before the
			// coin manager receives it.
			Reset();
			PlusGoods();
		}
		else
		{
			float invtime = 5.0f - m_DamageCalTime;
			
			m_CurPos.x += distanceFromHero.x / invtime;
			m_CurPos.y += distanceFromHero.y / invtime;
			
			transform.localPosition = m_CurPos;
			
			m_DamageCalTime += Time.deltaTime * 10;
		}

	}

	void Update() {
		// The two flight states return early, which skips the bouncing and magnet logic.
		if(m_bIsGoToHero)
		{
			MoveToHeroCalculation();
			return;
		}

		if(m_bIsGoToUI)
		{
			MoveToUICalculation();
			return;
		}

		if(m_bIsBounding)
		{
			NormalCalculation();
		}

		if(m_bIsCheckHero)
		{
			if(m_Hero == null)
			{
				Debug.Log(name);
			}
			Vector2 dis = new Vector2(
				m_CurPos.x - m_Hero.CurPos.x,
				m_CurPos.y - m_Hero.CurPos.y);
			
			if(Mathf.Abs(dis.x) < m_Hero.CoinMagnetArea && Mathf.Abs(dis.y) < m_Hero.CoinMagnetArea)
			{
				m_bIsGoToHero = true;
				m_DamageCalTime = 0.0f;
			}
		}
	}
}
