/*
 * Loads sound clips from Resources into two static tables and plays them through two AudioSources
 * added to this object, one for looping background music and one for one-shot effects. Init
 * creates the sources once, because they are static and shared by every instance, and it must run
 * before StopAll, PlayEffect or PlayBGM. LoadSndData fills the tables one index per call.
 * PlayEffect and PlayBGM each check a CGameData switch before playing.
 */
using UnityEngine;

public class CSoundPlayer : MonoBehaviour
{
	public enum eBGMSndType
	{
		BST_ROCK = 0,
		BST_NORMAL,

		BST_CNT
	};

	public enum eEfSndType
	{
		EST_HIT = 0,
		EST_DAMAGE,
		EST_DIE,
		EST_COIN,
		EST_GEM,
		EST_ARTI,
		EST_DIEM,
		EST_CRITICAL,
		EST_FAIL,
		EST_WIN,
		EST_POTION,

		EST_CNT
	};

	/// <summary>
	/// These are static, so calling Init on a second object returns early and reuses these sources.
	/// </summary>
	static AudioSource m_BGMDevice;
	static AudioSource m_EffDevice;
	
	/// <summary>
	/// Background clips, filled at indexes 0 to 4 by LoadSndData; PlayBGM's theme indexes straight
	/// into this array.
	/// </summary>
	static AudioClip[] m_GBMCLIP = new AudioClip[5]; 
	static AudioClip[] m_EffCLIP = new AudioClip[(int)eEfSndType.EST_CNT]; 

	/// <summary>
	/// Loads one clip per call so loading can be spread over many calls. Indexes 0 to 15 each load
	/// one clip and return false. Any other idx loads nothing and returns true, so a caller
	/// counting up from 0 stops at 16.
	/// </summary>
	public static bool LoadSndData(int idx)
	{

		switch (idx)
		{
		case 0:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_HIT] = Resources.Load<AudioClip>("Sound/hit2");
				break;
			}
		case 1:
			{
				m_GBMCLIP[0] = Resources.Load<AudioClip>("Sound/bgm");
				break;
			}
		case 2:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_DAMAGE] = Resources.Load<AudioClip>("Sound/hit1");
				break;
			}
		case 3:
			{
				m_GBMCLIP[1] = Resources.Load<AudioClip>("Sound/bgm1");
				break;
			}
		case 4:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_CRITICAL] = Resources.Load<AudioClip>("Sound/hit");
				break;
			}
		case 5:
			{
				m_GBMCLIP[2] = Resources.Load<AudioClip>("Sound/bgm2");
				break;
			}
		case 6:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_DIE] = Resources.Load<AudioClip>("Sound/die");
				break;
			}
		case 7:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_COIN] = Resources.Load<AudioClip>("Sound/coin");
				break;
			}
		case 8:
			{
				m_GBMCLIP[3] = Resources.Load<AudioClip>("Sound/bgm3");
				break;
			}
		case 9:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_GEM] = Resources.Load<AudioClip>("Sound/gem");
				break;
			}
		case 10:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_ARTI] = Resources.Load<AudioClip>("Sound/arti");
				break;
			}
		case 11:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_DIEM] = Resources.Load<AudioClip>("Sound/diem");
				break;
			}
		case 12:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_FAIL] = Resources.Load<AudioClip>("Sound/fail");
				break;
			}
		case 13:
			{
				m_GBMCLIP[4] = Resources.Load<AudioClip>("Sound/bgm4");
				break;
			}
		case 14:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_WIN] = Resources.Load<AudioClip>("Sound/win");
				break;
			}
		case 15:
			{
				m_EffCLIP[(int)CSoundPlayer.eEfSndType.EST_POTION] = Resources.Load<AudioClip>("Sound/potion");
				break;
			}
		default:
			return true;
		}

		return false;
	}

	public void StopAll()
	{
		m_EffDevice.Stop();
		m_BGMDevice.Stop();
	}

	public void PlayEffect( eEfSndType sndIdx)
	{
		if(!CGameData.Instance.m_bIsEffSndPlay)
		{
			return;
		}
		// The volume is set on each call, so every effect plays at half volume.
		m_EffDevice.volume = 0.5f;
		m_EffDevice.PlayOneShot(m_EffCLIP[(int)sndIdx]);
	}

	public void PlayBGM(int theme)
	{
		if(!CGameData.Instance.m_bIsBGMPlay)
		{
			return;
		}
		// Stopping first restarts the music from the start, even when the same theme is asked for
		// again.
		m_BGMDevice.Stop();
		m_BGMDevice.loop = true;
		m_BGMDevice.clip = m_GBMCLIP[theme];
		m_BGMDevice.Play();
	}

	public void Init()
	{
		// Only the BGM source is checked, since both sources are created together below.
		if(m_BGMDevice != null)
		{
			return;
		}
		m_BGMDevice = gameObject.AddComponent<AudioSource>();
		m_BGMDevice.playOnAwake = false;
		m_BGMDevice.loop = false;

		m_EffDevice = gameObject.AddComponent<AudioSource>();
		m_EffDevice.playOnAwake = false;
		m_EffDevice.loop = false;
	}
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
