/*
 * Drives the title loading screen: Start sets up services, shows a random tip and starts a short
 * timer. Each time the timer fires, Update loads one more sound chunk until the loader returns
 * true, then loads game data. It then either opens the next scene or shows an error popup, and
 * stops the timer.
 */
using UnityEngine;

public class CTitleLoadingManager : MonoBehaviour
{
    /// <summary>
    /// Static, so other scenes can read that play began from this screen.
    /// </summary>
    static public bool m_bIsFromTitle = false;
    
    /// <summary>
    /// Chunk index passed to the sound loader; it is post-incremented, so the first call gets 0.
    /// </summary>
    int m_SndLoadingNum = 0;
    
    public GameObject m_Label;
    public GameObject m_RedDragon;
    public GameObject m_PopupObj;

    /// <summary>
    /// Seconds spent here; past 5 the tip is replaced with recovery advice on every later frame.
    /// </summary>
    float loadingTime = 0;

    string[] comment = new string[] 
    {
        "거미가 내려오면 눌려주세요.\n\r좋은 아이템을 얻을수도 있어요.",
        "프레임이 안나오나요?\n\r화면 오른쪽 위에 있는 버튼을 누르고\n\r과도한 이팩트를 끄세요.\n\r조금은 좋아질지도 몰라요.",
        "유물은 룬스톤으로만\n\r만들수 있습니다.",
        "과도한 결제는 감사합니다.",
        "챕터가 진행될수록\n\r더 좋은 장비를 얻으실 수 있어요.",
        "보스를 잡으면 장비아이템을 줍니다.",
        "장비를 장착하여 더욱 더 강해지세요.",
        "장비를 강화하세요. 더더 강해집니다.",
        "유물의 힘을 느껴보세요.",
        "제 이름은 홍길동입니다.",
        "고길수는 꿀빠는 일자리를 구합니다.",
        "홈>>클라우드메뉴를 사용해 보세요.",
        "우나래, 노두리님 감사합니다",
        "스킬은 스페셜 상점에서 구할수있습니다.."
    };

    CTimer m_Timer = new CTimer();

	// Use this for initialization
	void Start () 
    {
        m_bIsFromTitle = true;

        // Keeps the screen awake during loading.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        CGoogleManager.Instance.Init();
        CBillingManager.Instance.Init();
        m_RedDragon.GetComponent<CAniClipManager>().SetLayer("UI");
        // The integer Range excludes its max, so with 14 tips the index is 0 to 13.
        m_Label.GetComponent<UILabel>().text = comment[Random.Range(0,comment.Length)];
        CAchievementManager.Instance.LoadCSVData();

        m_Timer.Start(0.1f);        
    }

    // 확인버튼 클릭
    public void OnOkClick()
    {
        Application.Quit();
    }

    public void GoogleCallback(bool result)
    {

    }

    void Update()
    {
        loadingTime += Time.deltaTime;
        if (loadingTime > 5.0f)
        {            
            m_Label.GetComponent<UILabel>().text = "로딩화면에서 오래있군요??\n\r 폰>>옵션>>어플리케이션>>달려요창기사님 메뉴에서 세이브파일을 지우세요.그런다음 게임>>홈>>cloud>>복구하기 메뉴를 이용하세요";
            
        }

        if (m_Timer.checkTimer())
        {
            if (CSoundPlayer.LoadSndData(m_SndLoadingNum++))
            {
                if (CGameData.Instance.Load())
                {
                    // 국가로 설정
                    if (!CGameData.Instance.m_bIsChangeLan)
                        CGameData.Instance.m_bIsKorean = (Application.systemLanguage == SystemLanguage.Korean);
                    CGoogleAnalyticsManager.Instance.SendEvent("게임접속", Application.systemLanguage.ToString());
                    Application.LoadLevel("title_1");
                }
                else
                {
                    // Moves the popup into view when game data fails to load.
                    m_PopupObj.transform.localPosition = new Vector3(0, 265);
                    CGoogleAnalyticsManager.Instance.SendEvent("사기꾼", "사기꾼"  );
                }
                // Stops the timer so loading finishes only once.
                m_Timer.Stop();
            }
        }
    }

}
