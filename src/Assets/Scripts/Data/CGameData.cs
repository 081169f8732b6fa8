/*
 * Holds the player's persistent game state as one lazily created shared instance: currencies,
 * progress counters, settings flags and a set of timers, plus fixed movement and combat tuning
 * values. Currency and point fields are stored through CUtile.EncodingAndDecodingInt and read back
 * through the same call. While the map manager reports ghost mode, the currency properties
 * redirect to a separate CGoods tally that PlusGoods later merges into the stored values. SaveData
 * and Load(BinaryReader, bool) write and read one binary layout in the same field order; Save and
 * Load() wrap it for a local encrypted file checked by a byte-sum file, and SaveCloud and
 * ChangeData wrap it for cloud bytes.
 */
using System.IO;
using UnityEngine;
using System;

public class CGameData
{
    /// <summary>
    /// Separate currency tally used by the Money, Cash and ArtiGem properties while ghost mode is
    /// on; PlusGoods adds it into the stored values and then resets it.
    /// </summary>
    private CGoods m_Goods = new CGoods();

    /// <summary>
    /// Maps per theme, used by MobLevel to turn a theme and map index into one level number.
    /// </summary>
    public const int MAPCNTEACHTHEME = 2;

    /// <summary>
    /// Appends the value's ToString text and, by default, a trailing comma, so "a," plus 5 gives
    /// "a,5,".
    /// </summary>
    public static void AddString<T>(ref string fp, T Value, bool bIsAddComma = true)
    {
        fp += Value.ToString();
        if (bIsAddComma) fp += ",";
    }

    /// <summary>
    /// Created on first access of Instance, which also fills every timer and skill-time array slot
    /// before anything else uses them.
    /// </summary>
    private static CGameData m_Instance = null;

    /// <summary>
    /// Holds the encoded form of at most 2,100,000,000; anything above that cap is kept unencoded
    /// in m_MoneyOverflow, and the Money getter adds the two.
    /// </summary>
    private int m_Money = 0;
    private long m_MoneyOverflow = 0;

    public bool m_bIsShowAutoModeExplain = true;
    public bool m_bIsShowGhostModeExplain = true;
    public bool m_bIsShowRunModeExplain = true;
    public bool m_bIsBGMPlay = true;
    public bool m_bIsEffSndPlay = true;
    private int m_Cash = 0;
    private int m_ArtiGem = 0;

    public bool m_bIsUseReward = false;

    public bool m_bIsRateSended = false;

    /// <summary>
    /// Written first by SaveData and compared with the version returned by Load; raising it needs a
    /// matching version test in Load for every newly appended field.
    /// </summary>
    private int version = 5;

    public int m_OpendThemeCnt = 0;
    public int m_CurPlayTheme = 0;

    public bool m_bIsAutoMode = false;

    public int m_CurPlayMapIdxInTheme = 0;
    public int m_KillMobCnt = 0;
    public int m_GainCoinCnt = 0;
    public int m_GainGemCnt = 0;
    public int m_GainRuneCnt = 0;
    public int m_WingIndex = -1;
    public bool m_bIsLowMode = false;

    public ulong m_TotalKillMobCnt = 0;
    public ulong m_TotalGainGoldCnt = 0;
    public ulong m_TotalDamage = 0;
    public int m_TotalCriCnt = 0;
    public int m_SkillLevelCnt = 0;
    public int m_GainGearCnt = 0;
    public int m_TotalBlockCnt = 0;
    public int m_RuneSlotExtendLevel = 0;

    private int m_ResurrectionPoint = 0;
    private int m_SuperPotionCount = 0;
    /// <summary>
    /// One slot per CResurrectionItem.eType below MAX, read and written raw through the indexer,
    /// unlike ResurrectionPoint which goes through the encoding call.
    /// </summary>
    private int[] m_ResurrectionSkillPoint = new int[(int)CResurrectionItem.eType.MAX];

    /// <summary>
    /// Stores the encoded count and, when the potion counter object exists, shows the plain value
    /// on its UILabel.
    /// </summary>
    public int SuperPoitonCount
    {
        get { return CUtile.EncodingAndDecodingInt(m_SuperPotionCount); }
        set
        {
            m_SuperPotionCount = CUtile.EncodingAndDecodingInt(value);
            if (CStaticValues.m_SuperPotionCount != null)
                CStaticValues.m_SuperPotionCount.GetComponent<UILabel>().text = value.ToString();
        }
    }

    /// <summary>
    /// Resets every hero skill level to zero, reinitialises the skill page, clears money and theme
    /// progress, then adds the given points on top of the current ResurrectionPoint total.
    /// </summary>
    public void SetResurrection(int point)
    {
        for (int i = 0; i < CHeroInfo.Instance.m_SkillLevels.Length; i++)
            CHeroInfo.Instance.m_SkillLevels[i] = 0;

        CStaticValues.m_SkillPage.Init();
        Money = 0;
        m_CurPlayTheme = 0;
        m_OpendThemeCnt = 0;
        ResurrectionPoint += point;
    }

    public int this[CResurrectionItem.eType type]
    {
        get { return m_ResurrectionSkillPoint[(int)type]; }
        set { m_ResurrectionSkillPoint[(int)type] = value; }
    }

    /// <summary>
    /// The setter asks the resurrection page, if present, to recheck affordability, so assigning
    /// here also refreshes that page.
    /// </summary>
    public int ResurrectionPoint
    {
        get { return CUtile.EncodingAndDecodingInt(m_ResurrectionPoint); }
        set
        {
            m_ResurrectionPoint = CUtile.EncodingAndDecodingInt(value);
            if (CStaticValues.m_ResurrectionPage != null) CStaticValues.m_ResurrectionPage.CheckHaveEnoughPoint();
        }
    }

    public int RuneExtendCnt
    {
        // Three rune slots per extend level, so level 2 gives 6.
        get { return m_RuneSlotExtendLevel * 3; }
    }

    /// <summary>
    /// Reset to 10 whenever a loaded save's version differs from the current one.
    /// </summary>
    public int m_RemainEnergy = 10;
    public long m_RemainEnergyStartTime = 0;
    public int m_OpenBoxRareCnt = 0;

    public CTimerEX this[eCloudTimer idx]
    {
        get { return m_CloudTimerEx[(int)idx]; }
    }

    public CTimerEX this[eTimer idx]
    {
        get { return m_TimerEx[(int)idx]; }
    }

    public int m_GiftTurn = 0;

    public bool m_bIsUseGoods = false;
    public bool m_bIsChangeLan = false;
    public bool m_bIsKorean = false;

    public bool m_bIsPlayVib = true;

    public int m_PetOpenCnt = 0;

    public bool m_bIsAutoNext = false;

    public int m_AutoSpiderKillCnt = 0;

    public long m_GainGem = 0;
    public long m_GainRune = 0;
    public double m_PlayTime = 0; //분단위
    public long m_HatPetCnt = 0;
    public long m_CraftAritface = 0;

    public long m_AdsPoint = 0;

    public int MaxEnergy
    {
        get
        {
            // Grows by one per ten mob levels: MobLevel 8 gives 10 + 0 = 10, MobLevel 25 gives 10
            // + 2 = 12.
            return 10 + MobLevel / 10;
        }
    }

    /// <summary>
    /// Same bytes as SaveCloud, so the cloud payload excludes the energy values and the m_TimerEx
    /// timers that only the local save writes.
    /// </summary>
    public byte[] ToByteArray()
    {
        return SaveCloud();
    }

    public int Theme
    {
        // Wraps the ever-growing theme counter into the range 0 to MAXTHEMECNT - 1, so themes
        // repeat as progress continues.
        get { return m_CurPlayTheme % CConstValues.MAXTHEMECNT; }
    }

    public int MobLevel
    {
        // One-based level across all themes: theme 3, map index 1 gives 3 * 2 + 1 + 1 = 8.
        get { return m_CurPlayTheme * MAPCNTEACHTHEME + m_CurPlayMapIdxInTheme + 1; }
    }

    /// <summary>
    /// Serialises through SaveData into memory and returns the encrypted bytes;
    /// MemoryStream.ToArray still works after the writer has closed the stream.
    /// </summary>
    public byte[] SaveCloud()
    {
        MemoryStream buffer = new MemoryStream();
        using (BinaryWriter fp = new BinaryWriter(buffer))
        {
            SaveData(fp);
            fp.Close();
        }

        Debug.Log(buffer.ToArray().Length);

        return AvoEx.AesEncryptor.Encrypt(buffer.ToArray());
    }

    /// <summary>
    /// Reads fields in exactly the order SaveData writes them, returning the version found in the
    /// stream; callers compare it with the current version. bIsLoadFromFile is true for the local
    /// file and false for cloud data, which changes how currencies and the achievement flag are
    /// applied.
    /// </summary>
    public int Load(System.IO.BinaryReader fp, bool bIsLoadFromFile)
    {
        // This local shadows the version field, so every version test below refers to the stream's
        // version.
        int version = fp.ReadInt32();

        m_bIsRateSended = fp.ReadBoolean();

        m_bIsAutoMode = fp.ReadBoolean();
        m_bIsShowAutoModeExplain = fp.ReadBoolean();
        m_RuneSlotExtendLevel = fp.ReadInt32();


        m_TotalKillMobCnt = fp.ReadUInt64();
        m_TotalGainGoldCnt = fp.ReadUInt64();
        m_TotalDamage = fp.ReadUInt64();
        m_TotalCriCnt = fp.ReadInt32();
        m_SkillLevelCnt = fp.ReadInt32();
        m_GainGearCnt = fp.ReadInt32();
        m_TotalBlockCnt = fp.ReadInt32();

        m_bIsBGMPlay = fp.ReadBoolean();
        m_bIsEffSndPlay = fp.ReadBoolean();

        m_bIsLowMode = fp.ReadBoolean();
        
        m_OpendThemeCnt = fp.ReadInt32();
        m_CurPlayTheme = fp.ReadInt32();

        // Currencies are held in locals and applied only after the rest of the block is read,
        // because a cloud load may decide not to apply them.
        int savedMoney = 0;
        int savedCash = 0;
        int savedArtiGem = 0;

        savedMoney = fp.ReadInt32();
        savedCash = fp.ReadInt32();
        savedArtiGem = fp.ReadInt32();



        // Hero and achievement data sit in the middle of the stream, so their Load calls must
        // consume exactly what their Save calls wrote or every later field is misread.
        CHeroInfo.Instance.Load(fp, version);

        // m_bIsUseReward is still the in-memory value from before this load, since the stream's
        // value is read on the next line; from the local file the argument is always false.
        CAchievementManager.Instance.Load(fp, (m_bIsUseReward && !bIsLoadFromFile), version);

        m_bIsUseReward = fp.ReadBoolean();

        m_PetOpenCnt = fp.ReadInt32();

        m_MoneyOverflow = fp.ReadInt64();
        m_AutoSpiderKillCnt = fp.ReadInt32();

        // A local load always applies the saved currencies; a cloud load applies them only if no
        // goods were spent this session, with m_bIsUseGoods still holding the in-memory value
        // because the stream's copy is read further down.
        if (bIsLoadFromFile)
        {
            Money = CUtile.EncodingAndDecodingInt(savedMoney) + m_MoneyOverflow;
            Cash = CUtile.EncodingAndDecodingInt(savedCash);
            ArtiGem = CUtile.EncodingAndDecodingInt(savedArtiGem);
        }
        else if (false == m_bIsUseGoods)
        {
            // Stored money is decoded and the saved overflow added back, then passed through the
            // Money setter, which splits it again at the cap and refreshes labels.
            Money = CUtile.EncodingAndDecodingInt(savedMoney) + m_MoneyOverflow;
            Cash = CUtile.EncodingAndDecodingInt(savedCash);
            ArtiGem = CUtile.EncodingAndDecodingInt(savedArtiGem);
        }

        // Starts at index 1, so every pet except the first loses its selection.
        for (int i = 1; i < CHeroInfo.Instance.m_PetList.Count; i++)
            CHeroInfo.Instance.m_PetList[i].m_bIsSelected = false;

        // Saves at version 1 or lower stop here; Load() reads the same trailing fields itself for
        // those versions.
        if (version > 1)
        {
            for (int i = 0; i < m_CloudTimerEx.Length; i++)
                m_CloudTimerEx[i].Load(fp);

            m_OpenBoxRareCnt = fp.ReadInt32();

            m_GhostModeTimer.Load(fp);

            m_bIsShowGhostModeExplain = fp.ReadBoolean();

            m_bIsUseGoods = fp.ReadBoolean();

            m_RaidModeTimer.Load(fp);

            m_BossModeTimer.Load(fp);


            m_bIsChangeLan = fp.ReadBoolean();
            m_bIsKorean = fp.ReadBoolean();

            m_RunModeTimer.Load(fp);
            m_bIsShowRunModeExplain = fp.ReadBoolean();

            m_bIsPlayVib = fp.ReadBoolean();
            m_bisShowHelmet = fp.ReadBoolean();

            m_GiftTurn = fp.ReadInt32();

            m_GiftTimer.Load(fp);

            m_bIsAutoNext = fp.ReadBoolean();

            m_PetTimer.Load(fp);

            for (int i = 0; i < m_SkillTime.Length; i++)
            {
                m_SkillTime[i].Time = fp.ReadSingle();
                m_SkillTime[i].bIsClicked = fp.ReadBoolean();
            }

            for (int i = 0; i < m_SkillTimer.Length; i++)
            {
                m_SkillTimer[i].Load(fp);
                m_SkillTimerShop[i].Load(fp);
            }

            m_bIsSendPush = fp.ReadBoolean();

            // Inside this block the version is always above 1, so these five statistics are always
            // read here.
            if (version > 0)
            {
                m_GainGem = fp.ReadInt64();
                m_GainRune = fp.ReadInt64();
                m_PlayTime = fp.ReadDouble();
                m_HatPetCnt = fp.ReadInt64();
                m_CraftAritface = fp.ReadInt64();
            }

            if(version>2)
            {
                m_AdsPoint = fp.ReadInt64();
            }

            if (version > 3)
            {
                for (int i = 0; i < m_ResurrectionSkillPoint.Length; i++)
                    m_ResurrectionSkillPoint[i] = fp.ReadInt32();

                // Goes through the property so the value is encoded and the resurrection page is
                // refreshed.
                ResurrectionPoint = fp.ReadInt32();
            }

            if (version > 4)
            {
                SuperPoitonCount = fp.ReadInt32();
            }
        }

        return version;
    }

    /// <summary>
    /// Always writes the full current layout with no version gates; Load must read fields in this
    /// same order, and new fields belong at the end behind a new version test.
    /// </summary>
    public void SaveData(System.IO.BinaryWriter fp)
    {
        fp.Write(this.version);

        fp.Write(m_bIsRateSended);

        fp.Write(m_bIsAutoMode);
        fp.Write(m_bIsShowAutoModeExplain);
        fp.Write(m_RuneSlotExtendLevel);

        fp.Write(m_TotalKillMobCnt);
        fp.Write(m_TotalGainGoldCnt);
        fp.Write(m_TotalDamage);
        fp.Write(m_TotalCriCnt);
        fp.Write(m_SkillLevelCnt);
        fp.Write(m_GainGearCnt);
        fp.Write(m_TotalBlockCnt);

        fp.Write(m_bIsBGMPlay);
        fp.Write(m_bIsEffSndPlay);

        fp.Write(m_bIsLowMode);

        fp.Write(m_OpendThemeCnt);
        fp.Write(m_CurPlayTheme);

        // The encoded fields are written as stored, which is why Load passes these three values
        // back through the encoding call.
        fp.Write(m_Money);
        fp.Write(m_Cash);
        fp.Write(m_ArtiGem);

        CHeroInfo.Instance.Save(fp);

        CAchievementManager.Instance.Save(fp);

        fp.Write(m_bIsUseReward);

        fp.Write(m_PetOpenCnt);

        fp.Write(m_MoneyOverflow);
        fp.Write(m_AutoSpiderKillCnt);


        for (int i = 0; i < m_CloudTimerEx.Length; i++)
            m_CloudTimerEx[i].Save(fp);

        fp.Write(m_OpenBoxRareCnt);

        m_GhostModeTimer.Save(fp);

        fp.Write(m_bIsShowGhostModeExplain);

        fp.Write(m_bIsUseGoods);

        m_RaidModeTimer.Save(fp);
        m_BossModeTimer.Save(fp);

        fp.Write(m_bIsChangeLan);
        fp.Write(m_bIsKorean);

        m_RunModeTimer.Save(fp);
        fp.Write(m_bIsShowRunModeExplain);

        fp.Write(m_bIsPlayVib);
        fp.Write(m_bisShowHelmet);

        fp.Write(m_GiftTurn);
        m_GiftTimer.Save(fp);

        fp.Write(m_bIsAutoNext);

        m_PetTimer.Save(fp);

        for (int i = 0; i < m_SkillTime.Length; i++)
        {
            fp.Write(m_SkillTime[i].Time);
            fp.Write(m_SkillTime[i].bIsClicked);
        }

        for (int i = 0; i < m_SkillTimer.Length; i++)
        {
            m_SkillTimer[i].Save(fp);
            m_SkillTimerShop[i].Save(fp);
        }

        fp.Write(m_bIsSendPush);

        fp.Write(m_GainGem);
        fp.Write(m_GainRune);
        fp.Write(m_PlayTime);
        fp.Write(m_HatPetCnt);
        fp.Write(m_CraftAritface);
        fp.Write(m_AdsPoint);

        for (int i = 0; i < m_ResurrectionSkillPoint.Length; i++)
            fp.Write(m_ResurrectionSkillPoint[i]);

        // Written through the getters, so these two values are saved decoded, unlike money, cash
        // and gems.
        fp.Write(ResurrectionPoint);
        fp.Write(SuperPoitonCount);
    }

    /// <summary>
    /// Decrypts cloud bytes and loads them with bIsLoadFromFile false, then refreshes hero status,
    /// the main UI page and the artifact placement from the new state.
    /// </summary>
    public void ChangeData(byte[] data)
    {
        data = AvoEx.AesEncryptor.Decrypt(data);

        // An empty decrypt result leaves all current state unchanged.
        if (data.Length == 0) return;

        MemoryStream buffer = new MemoryStream(data);

        using (BinaryReader dp = new BinaryReader(buffer))
        {
            // A version mismatch resets energy to 10; energy is not part of cloud data, so this is
            // the only energy change a cloud load makes.
            if (Load(dp, false) != this.version)
                m_RemainEnergy = 10;

            dp.Close();
        }

        CHeroInfo.Instance.SetHeroStatus(true);
        CStaticValues.m_UIPage.Invalidate();
        CHeroInfo.Instance.ReplaceArtiFact();
    }

    /// <summary>
    /// Quits the application whatever result is passed.
    /// </summary>
    public void QuitCallback(bool result)
    {
        Application.Quit();
    }

    /// <summary>
    /// Writes the local save: energy, energy start time and the m_TimerEx timers, then the shared
    /// SaveData layout, all encrypted as one block, followed by a separate file holding the sum of
    /// the encrypted bytes.
    /// </summary>
    public void Save()
    {
        FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/whatthefuck.dat");
        // The file is then opened in Append mode, so deleting it first is what keeps old content
        // from staying in front of the new data.
        if (fileInfo.Exists) fileInfo.Delete();

        MemoryStream buffer = new MemoryStream();

        using (BinaryWriter fp = new BinaryWriter(buffer))
        {
            fp.Write(m_RemainEnergy);
            fp.Write(m_RemainEnergyStartTime);

            for (int i = 0; i < m_TimerEx.Length; i++)
                m_TimerEx[i].Save(fp);

            SaveData(fp);
        }

        BinaryWriter fileFp = new BinaryWriter(File.Open(Application.persistentDataPath + "/whatthefuck.dat", FileMode.Append));
        byte[] data = AvoEx.AesEncryptor.Encrypt(buffer.ToArray());

        // Sum of the encrypted bytes as unsigned values; bytes 200 and 100 give 300. Load()
        // recomputes this over the file and compares it with the stored sum.
        long sizeOfmy = 0;

        for (int i = 0; i < data.Length; i++)
            sizeOfmy += data[i];

        fileFp.Write(data);
        fileFp.Close();

        // OpenOrCreate does not truncate, but the sum is always an eight-byte long written from
        // the start, so it replaces the previous one.
        BinaryWriter sizeFp = new BinaryWriter(System.IO.File.Open(Application.persistentDataPath + "/whatthefuck1.dat", FileMode.OpenOrCreate));
        sizeFp.Write(sizeOfmy);
        sizeFp.Close();
    }

    /// <summary>
    /// Clears every achievement whose threshold is currently met; each check stands alone, so
    /// reaching a higher tier also clears all lower ones on the same call.
    /// </summary>
    public void CalAchievement()
    {
        // Strictly greater than 9 means 10 or more opened themes, and each later line follows the
        // same pattern.
        if (Instance.m_OpendThemeCnt > 9) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQAQ");//10? 오년동안 수고했어! 
        if (Instance.m_OpendThemeCnt > 99) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQAg");//100? 깨달음을 얻는다..
        if (Instance.m_OpendThemeCnt > 199) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQAw");//200?
        if (Instance.m_OpendThemeCnt > 299) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQBA");//300?
        if (Instance.m_OpendThemeCnt > 399) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQBQ");//400?
        if (Instance.m_OpendThemeCnt > 499) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQBg");//500?
        if (Instance.m_OpendThemeCnt > 599) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQBw");//600?
        if (Instance.m_OpendThemeCnt > 699) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQCA");//700?
        if (Instance.m_OpendThemeCnt > 799) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQCQ");//800?
        if (Instance.m_OpendThemeCnt > 899) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQCg");//900?
        if (Instance.m_OpendThemeCnt > 999) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQCw");//1000? 설마.. 이 게임에서 노화가 진행되는것인가?! 

        // Skill thresholds use at-least comparisons, so a METEO level of exactly 10 already
        // qualifies for the first tier.
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.METEO] >= 10) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQLQ");
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.METEO] >= 20) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQLg");
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.METEO] >= 30) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQLw");
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.METEO] >= 50) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQMA");

        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.BUFFKILLER] >= 10) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQJg");
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.BUFFKILLER] >= 20) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQJw");
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.BUFFKILLER] >= 30) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQKA");
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.BUFFKILLER] >= 50) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQNA");

        if (CHeroInfo.Instance.m_PetList.Count > 0) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQNQ");
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.HIDE2] >= 10) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQNg");
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.HIDE2] >= 30) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQNw");
        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.HIDE2] >= 50) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQOA");

        if (CHeroInfo.Instance.m_SkillLevels[(int)ESkill.STAMINARECOVERY] >= 60) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQJQ");

        if (CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK] >= 10) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQDA");
        if (CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK] >= 100) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQDQ");
        if (CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK] >= 1000) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQDg");
        if (CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK] >= 3000) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQJA");

        if (CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.DEFENCE] >= 10) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQKQ");
        if (CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.DEFENCE] >= 100) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQKg");
        if (CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.DEFENCE] >= 1000) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQKw");
        if (CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.DEFENCE] >= 3000) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQLA");

        // More than 9 artifacts, that is 10 or more, for the first tier; 20 or more for the
        // second.
        if (CHeroInfo.Instance.m_ArtiList.Count > 9) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQMQ");
        if (CHeroInfo.Instance.m_ArtiList.Count >= 20) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQMg");

        if (m_RuneSlotExtendLevel > 0) CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQMw");
    }

    /// <summary>
    /// Loads the local save if it exists and returns false when the checksum file is missing or
    /// differs, or when Cash is at least 1,000,000 or ArtiGem at least 500,000. With no save file
    /// it grants 500 ArtiGem and 500 Cash, saves at once and sends an analytics event.
    /// </summary>
    public bool Load()
    {
        // Load Local
        if (System.IO.File.Exists(Application.persistentDataPath + "/whatthefuck.dat"))
        {
            System.IO.BinaryReader fp = new System.IO.BinaryReader(System.IO.File.Open(Application.persistentDataPath + "/whatthefuck.dat", System.IO.FileMode.Open));
            
            // The whole file is read into memory before the reader is reused for the decrypted
            // bytes.
            byte[] data = fp.ReadBytes((int)fp.BaseStream.Length);

            fp.Close();

            // Summed over the encrypted bytes before decryption, matching how Save computed the
            // stored value.
            long sizeOfmy = 0;

            for (int i = 0; i < data.Length; i++)
                sizeOfmy += data[i];

            data = AvoEx.AesEncryptor.Decrypt(data);

            MemoryStream buffer = new MemoryStream(data);

            fp = new System.IO.BinaryReader(buffer);

            // These local-only values precede the SaveData layout, in the same order Save wrote
            // them.
            this.m_RemainEnergy = fp.ReadInt32();
            this.m_RemainEnergyStartTime = fp.ReadInt64();

            for (int i = 0; i < m_TimerEx.Length; i++)
                m_TimerEx[i].Load(fp);

            int version = Load(fp, true);

            // On a version change energy returns to 10 and each local timer's start time is set to
            // the value CUtile.GetTicksNow(0, -10, 0) returns.
            if (version != this.version)
            {
                this.m_RemainEnergy = 10;
                for (int i = 0; i < m_TimerEx.Length; i++)
                    m_TimerEx[i].m_StartTime = CUtile.GetTicksNow(0, -10, 0);
            }

            // Load(fp, true) skipped its trailing block for these older versions, so the same
            // fields are read here from the same position in the stream.
            if (version < 2)
            {
                for (int i = 0; i < m_CloudTimerEx.Length; i++)
                {
                    m_CloudTimerEx[i].Load(fp);
                }

                m_OpenBoxRareCnt = fp.ReadInt32();

                m_GhostModeTimer.Load(fp);

                m_bIsShowGhostModeExplain = fp.ReadBoolean();

                m_bIsUseGoods = fp.ReadBoolean();

                m_RaidModeTimer.Load(fp);
                m_BossModeTimer.Load(fp);


                m_bIsChangeLan = fp.ReadBoolean();
                m_bIsKorean = fp.ReadBoolean();

                m_RunModeTimer.Load(fp);
                m_bIsShowRunModeExplain = fp.ReadBoolean();

                m_bIsPlayVib = fp.ReadBoolean();
                m_bisShowHelmet = fp.ReadBoolean();

                m_GiftTurn = fp.ReadInt32();

                m_GiftTimer.Load(fp);

                m_bIsAutoNext = fp.ReadBoolean();
                m_PetTimer.Load(fp);

                for (int i = 0; i < m_SkillTime.Length; i++)
                {
                    m_SkillTime[i].Time = fp.ReadSingle();
                    m_SkillTime[i].bIsClicked = fp.ReadBoolean();
                }

                for (int i = 0; i < m_SkillTimer.Length; i++)
                {
                    m_SkillTimer[i].Load(fp);
                    m_SkillTimerShop[i].Load(fp);
                }

                m_bIsSendPush = fp.ReadBoolean();

                // Version 1 saves carry these statistics; version 0 saves end before them.
                if (version > 0)
                {
                    m_GainGem = fp.ReadInt64();
                    m_GainRune = fp.ReadInt64();
                    m_PlayTime = fp.ReadDouble();
                    m_HatPetCnt = fp.ReadInt64();
                    m_CraftAritface = fp.ReadInt64();
                }
            }

            fp.Close();

            // All state has already been applied by this point; a missing or mismatched checksum
            // only changes the return value.
            if (System.IO.File.Exists(Application.persistentDataPath + "/whatthefuck1.dat"))
            {
                fp = new System.IO.BinaryReader(System.IO.File.Open(Application.persistentDataPath + "/whatthefuck1.dat", System.IO.FileMode.Open));
                long sizeOfAnswer = fp.ReadInt64();
                fp.Close();
                if (sizeOfmy != sizeOfAnswer) return false;
            }
            else
                return false;



            // After a version change every local, cloud, ghost, raid and boss timer is marked
            // ready.
            if (version != this.version)
            {
                for (int i = 0; i < m_TimerEx.Length; i++)
                    m_TimerEx[i].isReady = true;

                for (int i = 0; i < m_CloudTimerEx.Length; i++)
                    m_CloudTimerEx[i].isReady = true;

                m_GhostModeTimer.isReady = true;
                m_RaidModeTimer.isReady = true;
                m_BossModeTimer.isReady = true;
            }


        }
        else
        {
            // No local save exists, so the player starts with 500 of each premium currency and the
            // file is created immediately.
            ArtiGem = 500;
            Cash = 500;
            this.Save();

            CGoogleAnalyticsManager.Instance.SendEvent("newbie", "새유저");

        }
        // Runs on both paths, so artifact placement and achievements are rechecked for new and
        // returning players.
        CHeroInfo.Instance.ReplaceArtiFact();
        CalAchievement();

        if (Instance.Cash >= 1000000 || Instance.ArtiGem >= 500000)
            return false;

        return true;
    }

    public void Test()
    {
        CHeroInfo.Instance.m_ArtiList.Clear();

        CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK] = 4000;
        CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.DEFENCE] = 2000000;
        CHeroInfo.Instance.m_SkillLevels[(int)ESkill.STAMINA] = 10000;
        CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.CRITICAL] = 3000;

        CHeroInfo.Instance.m_SkillLevels[(int)ESkill.BUFFKILLER] = 50;
        CHeroInfo.Instance.m_SkillLevels[(int)ESkill.METEO] = 50;
        CHeroInfo.Instance.m_SkillLevels[(int)ESkill.STAMINARECOVERY] = 60;

        for (int i = 0; i < 14; i++)
            CHeroInfo.Instance.m_ArtiList.Add(CArtifactFactory.Create(CArtifactBase.eArtifactType.MUGCUP, 5));

        for (int i = 0; i < 6; i++)
            CHeroInfo.Instance.m_ArtiList.Add(CArtifactFactory.Create(CArtifactBase.eArtifactType.SWORD, 5));

        for (int i = 0; i < 9; i++)
            CHeroInfo.Instance.m_ArtiList.Add(CArtifactFactory.Create(CArtifactBase.eArtifactType.SCALE, 5));

        m_RuneSlotExtendLevel = 3;

        m_OpendThemeCnt = 300;
        m_CurPlayTheme = 300;

        ArtiGem = 1000;
        Cash = 5000;
    }

    /// <summary>
    /// Lazily creates the single instance on first access; the array slots must be filled here
    /// because Load, SaveData and the indexers use them directly.
    /// </summary>
    public static CGameData Instance
    {
        get
        {
            if (null == m_Instance)
            {
                m_Instance = new CGameData();

                for (int i = 0; i < m_Instance.m_SkillTime.Length; i++)
                    m_Instance.m_SkillTime[i] = new CSkillTime();

                for (int i = 0; i < m_Instance.m_SkillTimer.Length; i++)
                {
                    m_Instance.m_SkillTimer[i] = new CTimerEX();
                    m_Instance.m_SkillTimerShop[i] = new CTimerEX();
                }

                for (int i = 0; i < (int)eTimer.MAX; i++)
                    m_Instance.m_TimerEx[i] = new CTimerEX();

                for (int i = 0; i < (int)eCloudTimer.MAX; i++)
                    m_Instance.m_CloudTimerEx[i] = new CTimerEX();
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// Fixed tuning values with no setters; the Get methods below scale some of them by hero stats.
    /// </summary>
    private float m_IdleRegenPer = 0.5f;
    private float m_MoveRegenPer = 0.1f;
    private float m_SuperPowerRegenPer = 0.3f;
    private float m_SuperPowerTime = 5.0f;
    private float m_AttakBackMoveRange = 30.0f;
    private float m_StopTimeByClash = 0.05f;
    private int m_CoinEatArea = 30;
    private int m_CoinMagnetArea = 100; //(8블럭중 하나 크기)

    public float IdleRegenPer
    {
        get { return m_IdleRegenPer; }
    }

    public float MoveRegenPer
    {
        get { return m_MoveRegenPer; }
    }

    public float SuperPowerPowerRegenPer
    {
        get { return m_SuperPowerRegenPer; }
    }

    public float SuperPowerTime
    {
        get { return m_SuperPowerTime; }
    }

    /// <summary>
    /// Local-only timers indexed by eTimer, and timers indexed by eCloudTimer that are also written
    /// by SaveData and so reach the cloud.
    /// </summary>
    private CTimerEX[] m_TimerEx = new CTimerEX[(int)eTimer.MAX];
    private CTimerEX[] m_CloudTimerEx = new CTimerEX[(int)eCloudTimer.MAX];
    public CTimerEX m_GhostModeTimer = new CTimerEX();
    public CTimerEX m_RaidModeTimer = new CTimerEX();
    public CTimerEX m_BossModeTimer = new CTimerEX();
    public CTimerEX m_RunModeTimer = new CTimerEX();
    public CTimerEX m_GiftTimer = new CTimerEX();
    public CTimerEX m_PetTimer = new CTimerEX();

    /// <summary>
    /// Saved and loaded in pairs by the same index, so both arrays must keep the same length.
    /// </summary>
    public CTimerEX[] m_SkillTimer = new CTimerEX[5];
    public CTimerEX[] m_SkillTimerShop = new CTimerEX[5];

    public bool m_bisShowHelmet = true;

    /// <summary>
    /// MAX is not a timer; it sizes the cloud timer array and bounds its loops.
    /// </summary>
    public enum eCloudTimer
    {
        LOAD,
        AUTOLOAD,
        MAX
    }

    /// <summary>
    /// MAX sizes the local timer array; ENERGY, COIN and BOX each own one slot.
    /// </summary>
    public enum eTimer
    {
        ENERGY,
        COIN,
        BOX,
        MAX
    }

    /// <summary>
    /// Five slots, saved as a float time and a clicked flag each.
    /// </summary>
    public CSkillTime[] m_SkillTime = new CSkillTime[5];
    public bool m_bIsSendPush = true;

    /// <summary>
    /// Each getter returns a fixed bonus only for its own active skill type and only while Time is
    /// above zero and the skill was clicked, otherwise 0; GetAttack on an active ATTACK skill
    /// returns 25.
    /// </summary>
    public class CSkillTime
    {
        public float Time;
        public bool bIsClicked;

        public int GetBS(int type)
        {
            if (type != (int)CActiveSkillManager.eType.BLOODSUCKING) return 0;
            if (Time <= 0f || !bIsClicked) return 0;
            return 2;
        }

        public int GetAttack(int type)
        {
            if (type != (int)CActiveSkillManager.eType.ATTACK) return 0;
            if (Time <= 0f || !bIsClicked) return 0;
            return 25;
        }

        public int GetDefence(int type)
        {
            if (type != (int)CActiveSkillManager.eType.DEFENCE) return 0;
            if (Time <= 0f || !bIsClicked) return 0;
            return 20;
        }

        public int GetCritical(int type)
        {
            if (type != (int)CActiveSkillManager.eType.CRITICAL) return 0;
            if (Time <= 0f || !bIsClicked) return 0;
            return 20;
        }

        public int GetCriMax(int type)
        {
            // Same test and value as GetCritical, so an active CRITICAL skill adds 20 through both
            // getters.
            if (type != (int)CActiveSkillManager.eType.CRITICAL) return 0;
            if (Time <= 0f || !bIsClicked) return 0;
            return 20;
        }

        public int GetGold(int type)
        {
            if (type != (int)CActiveSkillManager.eType.GOLD) return 0;
            if (Time <= 0f || !bIsClicked) return 0;
            return 100;
        }
    }


    /// <summary>
    /// One tenth of hero speed, doubled in super mode and capped at 60: speed 450 gives 45, or 90
    /// capped to 60 when super.
    /// </summary>
    public int GetAniFrame(bool bIsSuper)
    {
        int speed = CHeroInfo.Instance.m_Speed / 10;

        if (bIsSuper)
            speed *= 2;

        if (speed > 60) speed = 60;

        return speed;
    }

    /// <summary>
    /// One tenth of camp speed with a floor of 30: camp speed 200 gives 20, raised to 30.
    /// </summary>
    public int GetCampAniFrame()
    {
        int speed = CHeroInfo.Instance.m_CampSpeed / 10;

        if (30 > speed) speed = 30;

        return speed;
    }

    public float GetCampSpeed()
    {
        return (float)CHeroInfo.Instance.m_CampSpeed;
    }

    /// <summary>
    /// Ghost mode ignores hero speed and returns 500, or 800 when super. Otherwise super multiplies
    /// hero speed by 1.5 with an 800 cap, so speed 600 gives 900 capped to 800.
    /// </summary>
    public float GetSpeed(bool bIsSuper)
    {
        if (CStaticValues.m_MapManager.bIsGhostMode)
        {
            if (bIsSuper) return 800f;
            return 500f;
        }

        if (bIsSuper)
        {
            float speed = (float)CHeroInfo.Instance.m_Speed * 1.5f;
            return speed > 800f ? 800f : speed;
        }
        return CHeroInfo.Instance.m_Speed;
    }

    public float GetAttakBackMoveRange(bool bIsSuper)
    {
        // Knockback shrinks with the hero's strong stat as a percentage: strong 20 gives 30 * 80 /
        // 100 = 24, halved to 12 in super mode.
        float point = m_AttakBackMoveRange * (100 - CHeroInfo.Instance.m_Strong) / 100f;
        if (bIsSuper) return point * 0.5f;
        return point;
    }

    /// <summary>
    /// A boss clash always returns 0.1, even in super mode; otherwise strong 20 gives 0.05 * 80 /
    /// 100 = 0.04, halved when super.
    /// </summary>
    public float GetStopTimeByClash(bool bIsSuper, bool bIsBoss)
    {
        float point = m_StopTimeByClash * (100 - CHeroInfo.Instance.m_Strong) / 100f;
        if (bIsBoss) return 0.1f;
        if (bIsSuper) return point * 0.5f;
        return point;
    }

    public int GetCoinEatArea()
    {
        return m_CoinEatArea;
    }

    public int GetMagentArea()
    {
        return m_CoinMagnetArea;
    }

    /// <summary>
    /// Writes the three stored currency fields into the hero's coin, gem and artifact gem labels
    /// with thousands separators.
    /// </summary>
    public void Init()
    {
        
        CStaticValues.m_Hero.m_CoinLabel.text = String.Format("{0:n0}", m_Money);
        CStaticValues.m_Hero.m_GemLabel.text = String.Format("{0:n0}", m_Cash);
        CStaticValues.m_Hero.m_ArtiGemLabel.text = String.Format("{0:n0}", m_ArtiGem);
        
    }

    /// <summary>
    /// Merges the ghost-mode tally into the stored currencies, keeps money split at the cap, clears
    /// the tally and saves. Stored 2,000,000,000 plus a tally of 300,000,000 gives a stored
    /// 2,100,000,000 and an overflow of 200,000,000.
    /// </summary>
    public void PlusGoods()
    {
        long money = CUtile.EncodingAndDecodingInt(m_Money) + m_MoneyOverflow + m_Goods.Money;
        int temp = (int)Math.Min(money, 2100000000);
        m_Money = CUtile.EncodingAndDecodingInt(temp);
        m_MoneyOverflow = money - temp;

        temp = CUtile.EncodingAndDecodingInt(m_ArtiGem) + m_Goods.ArtiGem;
        m_ArtiGem = CUtile.EncodingAndDecodingInt(temp);

        temp = CUtile.EncodingAndDecodingInt(m_Cash) + m_Goods.Cash;
        m_Cash = CUtile.EncodingAndDecodingInt(temp);

        m_Goods.Reset();
        Save();
    }

    /// <summary>
    /// In ghost mode reads and writes only the tally, truncating the value to int. Otherwise the
    /// setter splits the value at 2,100,000,000 and refreshes the coin label, the skill page and
    /// every equip page.
    /// </summary>
    public long Money
    {
        get
        {
            if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode) return m_Goods.Money;
            else
                return CUtile.EncodingAndDecodingInt(m_Money) + m_MoneyOverflow;
        }

        set
        {
            if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode)
            {
                m_Goods.Money = (int)value;
                CStaticValues.m_Hero.m_CoinLabel.text = m_Goods.Money.ToString();

                return;
            }

            long temp = value;
            int cappedMoney = 2100000000;

            // 2,500,000,000 stores 2,100,000,000 encoded and 400,000,000 as overflow, while a
            // value at or below the cap clears the overflow.
            if (temp <= 2100000000)
            {
                cappedMoney = (int)temp;
                m_MoneyOverflow = 0;
            }
            else
            {
                cappedMoney = 2100000000;
                m_MoneyOverflow = temp - 2100000000;
            }

            m_Money = CUtile.EncodingAndDecodingInt(cappedMoney);
            if (CStaticValues.m_Hero != null)
            {
                // The label shows the full value including overflow, not the capped part.
                CStaticValues.m_Hero.m_CoinLabel.text = String.Format("{0:n0}", temp);
            }

            if (CStaticValues.m_SkillPage != null) CStaticValues.m_SkillPage.CheckHaveEnoughMoney();
            if (CStaticValues.m_EquipPage.Length != 0)
            {
                for (int i = 0; i < CStaticValues.m_EquipPage.Length; i++)
                {
                    if (CStaticValues.m_EquipPage[i] != null)
                        CStaticValues.m_EquipPage[i].CheckEnoughtMoneyForUpgrade();
                }
            }
        }
    }

    /// <summary>
    /// In ghost mode only the tally changes; otherwise the value is stored encoded and the gem
    /// label, shop, costume and equip pages are asked to recheck affordability.
    /// </summary>
    public int Cash
    {
        get
        {
            if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode) return m_Goods.Cash;
            return CUtile.EncodingAndDecodingInt(m_Cash);
        }
        set
        {
            if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode)
            {
                m_Goods.Cash = value;
                CStaticValues.m_Hero.m_GemLabel.text = String.Format("{0:n0}", m_Goods.Cash);
                return;
            }

            m_Cash = CUtile.EncodingAndDecodingInt(value);
            if (CStaticValues.m_Hero != null) CStaticValues.m_Hero.m_GemLabel.text = String.Format("{0:n0}", value);

            if (CSShopPage.Instance != null) CSShopPage.Instance.CheckHaveEnoughMoney();
			if (CCostumePage.Instance != null) CCostumePage.Instance.CheckHaveEnoughMoney();
            
            if (CStaticValues.m_ShopPage != null) CStaticValues.m_ShopPage.CheckHaveEnoughMoney();
            
            if (CStaticValues.m_EquipPage.Length != 0)
            {
                for (int i = 0; i < CStaticValues.m_EquipPage.Length; i++)
                {
                    if (CStaticValues.m_EquipPage[i] != null)
                        CStaticValues.m_EquipPage[i].CheckEnoughtCash();
                }
            }
        }
    }

    /// <summary>
    /// Write-only: subtracting through this property also marks goods as used, which stops a later
    /// cloud load from overwriting currencies.
    /// </summary>
    public int MinusCash
    {
        set
        {
            Cash -= value;
            m_bIsUseGoods = true;
            if (CMapManager.m_Type == CMapManager.eMode.MAINGAME)
            {
                CStaticValues.m_ShopPage.CheckHaveEnoughMoney();
                if (CSShopPage.Instance != null) CSShopPage.Instance.CheckHaveEnoughMoney();
                if (CCostumePage.Instance != null) CCostumePage.Instance.CheckHaveEnoughMoney();
            }
        }
    }

    public int ArtiGem
    {
        get
        {
            if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode) return m_Goods.ArtiGem;
            return CUtile.EncodingAndDecodingInt(m_ArtiGem);
        }

        set
        {
            if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode)
            {
                m_Goods.ArtiGem = value;
                CStaticValues.m_Hero.m_ArtiGemLabel.text = String.Format("{0:n0}", m_Goods.ArtiGem);

                return;
            }

            m_ArtiGem = CUtile.EncodingAndDecodingInt(value);
            if (CStaticValues.m_Hero != null) CStaticValues.m_Hero.m_ArtiGemLabel.text = String.Format("{0:n0}", value);

            if (CStaticValues.m_ArtiPage != null) CStaticValues.m_ArtiPage.CheckHaveEnoughMoney();
        }
    }

    /// <summary>
    /// Write-only: in ghost mode adds only to the tally; otherwise also adds to the m_GainRune
    /// statistic before raising ArtiGem.
    /// </summary>
    public int PlusArtiGem
    {
        set
        {
            if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode)
            {
                m_Goods.ArtiGem += value;
                CStaticValues.m_Hero.m_ArtiGemLabel.text = m_Goods.ArtiGem.ToString();

                return;
            }

            m_GainRune += value;
            ArtiGem += value;
        }
    }

    /// <summary>
    /// Marks goods as used, which a later cloud load checks before replacing currencies.
    /// </summary>
    public int MinusArtiGem
    {
        set
        {
            ArtiGem -= value;
            m_bIsUseGoods = true;
        }
    }

    /// <summary>
    /// Outside ghost mode adds to Cash and the m_GainGem statistic, then rechecks shop pages while
    /// in the main game.
    /// </summary>
    public int PlusCash
    {
        set
        {
            if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode)
            {
                m_Goods.Cash += value;
                CStaticValues.m_Hero.m_GemLabel.text = m_Goods.Cash.ToString();
                return;
            }

            Cash += value;
            m_GainGem += value;
            if (CMapManager.m_Type == CMapManager.eMode.MAINGAME)
            {
                CStaticValues.m_ShopPage.CheckHaveEnoughMoney();
                if (CSShopPage.Instance != null) CSShopPage.Instance.CheckHaveEnoughMoney();
                if (CCostumePage.Instance != null) CCostumePage.Instance.CheckHaveEnoughMoney();
            }
        }
    }

    /// <summary>
    /// Goes through the Money setter, so amounts beyond the cap move into the overflow, then
    /// rechecks the menu's affordability.
    /// </summary>
    public int PlusMoney
    {
        set
        {
            if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode)
            {
                m_Goods.Money += value;
                CStaticValues.m_Hero.m_CoinLabel.text = m_Goods.Money.ToString();
                return;
            }

            Money += value;
            if (CStaticValues.m_Hero != null) CStaticValues.m_Hero.CheckHaveEnoughMoneyInMenu();
        }
    }

    /// <summary>
    /// Marks goods as used like the other Minus properties and rechecks the menu afterwards.
    /// </summary>
    public int MinusMoney
    {
        set
        {
            Money -= value;
            m_bIsUseGoods = true;
            if (CStaticValues.m_Hero != null) CStaticValues.m_Hero.CheckHaveEnoughMoneyInMenu();
        }
    }

    /// <summary>
    /// With a map manager and ghost mode off, reassigns the stored values to themselves so labels
    /// and pages refresh. Otherwise sets all three to zero through the setters, which in ghost mode
    /// clears only the tally.
    /// </summary>
    public void InitGoods()
    {
        if (CStaticValues.m_MapManager != null && CStaticValues.m_MapManager.bIsGhostMode == false)
        {
            Money = CUtile.EncodingAndDecodingInt(m_Money) + m_MoneyOverflow;
            Cash = CUtile.EncodingAndDecodingInt(m_Cash);
            ArtiGem = CUtile.EncodingAndDecodingInt(m_ArtiGem);
        }
        else
        {
            Money = 0;
            Cash = 0;
            ArtiGem = 0;
        }
    }
}
