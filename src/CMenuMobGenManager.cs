/*
 * Spawns menu-screen enemies from a fixed pool. CreateEnemyList builds 30 enemies with HP bars,
 * all parked off screen in the free list. Update calls Pop once every m_RegenTime seconds, and Pop
 * places the next free enemy on the half of the map away from the hero through CreateEnemy, which
 * dresses it and moves it to the spawned list. RemoveFromGenList returns a dead enemy to the free
 * list and retargets the hero. The spawn level rises by one after each run of spawns equal to the
 * pool size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CMenuMobGenManager : MonoBehaviour
{

    private static CMenuMobGenManager m_Instance;

    private readonly int MaxEnemyCnt = 30;
    private float m_RegenTime = 10f;

    
    /// <summary>
    /// CreateEnemy moves enemies from the free list to the spawned list, and RemoveFromGenList
    /// moves them back; m_EnemyList keeps the whole pool.
    /// </summary>
    private List<CEnemy> m_EnemyList = new List<CEnemy>();
    private List<CEnemy> m_OpenEmenyList = new List<CEnemy>();
    private List<CEnemy> m_GenedEnemyList = new List<CEnemy>();



    public GameObject m_CharactorLayer;
    public GameObject m_HpBarLayer;
    public GameObject m_AnchorTileAndBack;
    public GameObject m_MapManager;
    public GameObject m_CoinManager;
    public GameObject m_MobHpBarObj;


    private float m_DeltaTime = 0f;

    
    /// <summary>
    /// 몹의 레벨
    /// </summary>
    private int m_Level = 1;

    /// <summary>
    /// Counts spawns since the last level step; after m_EnemyList.Count spawns, 30 here, m_Level
    /// rises by 1 and the count restarts.
    /// </summary>
    private int CurEnemyMakeNum = 0;

    public static CMenuMobGenManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Found lazily by the scene object name MenuMobGenManager on first access.
                m_Instance = GameObject.Find("MenuMobGenManager").GetComponent<CMenuMobGenManager>();
            }
            return CMenuMobGenManager.m_Instance;
        }
    }
    public float RegenTime
    {
        get
        {
            return m_RegenTime;
        }
    }
    public int Level
    {
        get
        {
            return m_Level;
        }
    }
    public CEnemy GetNextGenedEnemy()
    {
        if (m_GenedEnemyList.Count == 0)
        {
            return null;
        }

        // Returns the first spawned enemy not flagged m_bIsCreateMenu, or null, and
        // RemoveFromGenList uses it as the hero's next target.
        for (int i = 0; i < m_GenedEnemyList.Count; ++i)
        {
            if (m_GenedEnemyList[i].m_bIsCreateMenu == false)
            {
                return m_GenedEnemyList[i];
            }
        }

        return null;
    }
    

	
	public void Pop ()
    {
        // At most six enemies are out at once: a count of 5 still passes, so the sixth spawn is
        // allowed.
        if (m_GenedEnemyList.Count > 5)
        {
            return;
        }
        if (m_GenedEnemyList.Count == m_EnemyList.Count)
        {
            return;
        }

        // Spawns at screen height on the half of the map away from the hero; e.g. MapWidth 2000
        // with the hero at 1500 picks x between 100 and 1000.
        Vector2 pos = new Vector2(100f, Screen.height);
        if (CStaticValues.m_Hero.Pos > CMapManager.MapWidth / 2f)
        {
            pos.x = UnityEngine.Random.Range(100f, CMapManager.MapWidth / 2f);
        }
        else
        {
            pos.x =UnityEngine.Random.Range(CMapManager.MapWidth / 2f, CMapManager.MapWidth - 100f);
        }
        CreateEnemy(pos);
    }

    public void RemoveFromGenList(CEnemy enemy)
    {
        m_GenedEnemyList.Remove(enemy);
        m_OpenEmenyList.Add(enemy);

        CStaticValues.m_Hero.CheckKillMobAndSelectedMobSame(enemy);
        // The hero's selection moves to the next spawned enemy, or to null when none is left.
        CStaticValues.m_Hero.SetSelectedEnemy(GetNextGenedEnemy());
    }

	public void CreateEnemy (Vector2 pos)
    {
        if (m_OpenEmenyList.Count == 0)
        {
            return;
        }
        CEnemy enemy = m_OpenEmenyList[0];
        m_OpenEmenyList.Remove(enemy);

        CMobData.mobData data = CMobData.Instance[CGameData.Instance.Theme, enemy.m_MobIdx];
        // The costume choice depends on the costumeCnt and partscnt pair; any other pair leaves
        // the costumes untouched here.
        if(data.costumeCnt == 1 && data.partscnt == 1)
        {
            enemy.m_Anim.SetCostume(0, 0);
        }
        else if(data.costumeCnt == 3 && data.partscnt == 1)
        {
            for (int i = 0; i < data.partscnt; ++i)
            {
                enemy.m_Anim.SetCostume(i, CDataManager.Instance.GetCostume13(Level, i));
            }
        }
        else if(data.costumeCnt == 3 && data.partscnt == 2)
        {
            for (int i = 0; i < data.partscnt; ++i)
            {
                enemy.m_Anim.SetCostume(i, CDataManager.Instance.GetCostume23(Level, i));
            }
        }
        else if(data.costumeCnt == 3 && data.partscnt == 3)
        {
            for (int i = 0; i < data.partscnt; ++i)
            {
                enemy.m_Anim.SetCostume(i, CDataManager.Instance.GetCostume33(Level, i));
            }
        }
        else if (data.costumeCnt == 3 && data.partscnt == 4)
        {
            for (int i = 0; i < data.partscnt; ++i)
            {
                enemy.m_Anim.SetCostume(i, CDataManager.Instance.GetCostume43(Level, i));
            }
        }
        // 레벨 셋팅
        enemy.SetMenuPos(pos, m_Level);

        m_GenedEnemyList.Add(enemy);

        CurEnemyMakeNum++;
        if (CurEnemyMakeNum >= m_EnemyList.Count)
        {
            m_Level++;
            CurEnemyMakeNum = 0;
        }
    }

    public void CreateEnemyList(int type)
    {
        // The pool is rebuilt from scratch, and the spawn level starts at the current theme plus
        // one.
        m_Level = CGameData.Instance.m_CurPlayTheme + 1;

        m_EnemyList = new List<CEnemy>();
        m_GenedEnemyList = new List<CEnemy>();
        m_OpenEmenyList = new List<CEnemy>();

        float curYPos = m_AnchorTileAndBack.transform.localPosition.y;

        for (int i = 0; i < MaxEnemyCnt; ++i)
        {
            GameObject obj = new GameObject();
            obj.AddComponent<CMapObjScrForDelCheck>(); 
            obj.transform.SetParent(m_CharactorLayer.transform);
            obj.name = "mob_"+i;
            CEnemy enemy = obj.AddComponent<CEnemy>();

            enemy.MapManager = m_MapManager;
            // Pooled enemies and their bars start far off screen, at x -10000 and -9950, until
            // CreateEnemy places them.
            enemy.SetCreatePos(-10000, curYPos);

            CAniClipManager animanager = obj.AddComponent<CAniClipManager>();

            // The last of the 30 slots uses mob index 4; the others cycle through indices 0 to 3,
            // so slot 5 gets index 1.
            if (i == MaxEnemyCnt - 1)
            {
                CMobData.mobData data = CMobData.Instance[CGameData.Instance.Theme, 4];
                enemy.m_MobIdx = 4;
                animanager.PreInstallEX("Mobs/Datas/" + data.name, "Mobs/Images/" + data.name, LayerMask.NameToLayer("heros"), "mob" + enemy.m_MobIdx, i, string.Empty, true);
                for (int j = 0; j < data.partscnt; ++j)
                {
                    animanager.SetCostume(j, UnityEngine.Random.Range(0, data.costumeCnt));
                }
            }
            else
            {
                CMobData.mobData data = CMobData.Instance[CGameData.Instance.Theme, i%4];
                enemy.m_MobIdx = i % 4;
                animanager.PreInstallEX("Mobs/Datas/" + data.name, "Mobs/Images/" + data.name, LayerMask.NameToLayer("heros"), "mob" + enemy.m_MobIdx, i, string.Empty, true);
                for (int j = 0; j < data.partscnt; ++j)
                {
                    animanager.SetCostume(j, UnityEngine.Random.Range(0, data.costumeCnt));
                }
            }

            animanager.Stop();

            GameObject hpbar = (GameObject)Instantiate(m_MobHpBarObj);
            hpbar.AddComponent<CMapObjScrForDelCheck>();
            hpbar.name = "mob_"+i;
            hpbar.transform.SetParent(m_HpBarLayer.transform);
            hpbar.GetComponent<CHpBar>().vPos = new Vector2(-9950f, m_AnchorTileAndBack.transform.localPosition.y - 25f);
            hpbar.GetComponent<CHpBar>().m_BackObject = m_AnchorTileAndBack;
            

            enemy.m_HeroKillme = CStaticValues.m_Hero;

            enemy.InstallHPBar(hpbar);
            // Max HP setting
            enemy.MaxHP = 1000;
            enemy.Initialize();
            m_EnemyList.Add(enemy);
            m_OpenEmenyList.Add(enemy);
        }

        // The spawn interval comes from hero info, replacing the 10 second default.
        m_RegenTime = CHeroInfo.Instance.m_RegenTime;
    }

    public void CheckInCameraAndAnimationPlayOrStop(float sx, float ex)
    {
        for (int i = 0; i < m_GenedEnemyList.Count; ++i)
        {
            m_GenedEnemyList[i].CheckInCameraAndAnimationPlayOrStop(sx, ex);
        }
    }

    public void SetSpeed(float time)
    {
        m_RegenTime = time;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_DeltaTime = m_DeltaTime + Time.deltaTime;
        // The timer restarts at 0 after each Pop, dropping any excess time; Pop may still spawn
        // nothing when six enemies are out or the pool is used up.
        if (m_DeltaTime >= m_RegenTime)
        {
            this.Pop();
            m_DeltaTime = 0f;
        }
    }
}
