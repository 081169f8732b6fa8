// The chapter and theme names the labels show, in Korean or English.
public static class CStringFactory
{
	static readonly string[] m_ThemeNameKr = { "숲", "던전", "사막", "얼음", "화산" };
	static readonly string[] m_ThemeNameEn = { "FOREST", "DUNGEON", "DESERT", "FROZEN", "VOLCANO" };

	public static string GetChapterAndThemeName(int theme, int curPlayTheme, bool bIsTwoLine = true)
	{
		// Chapters count from one: a curPlayTheme of 0 gives "CHAPTER 1".
		string chapter = (CGameData.Instance.m_bIsKorean ? "챕터 " : "CHAPTER ") + (curPlayTheme + 1);
		// With bIsTwoLine false, chapter and theme share one line, e.g. theme 0 in English gives
		// "CHAPTER 1 FOREST".
		return chapter + (bIsTwoLine ? "\n" : " ") + GetThemeMapNameInGame(theme, 0, 0);
	}

	public static string GetThemeMapNameInGame(int theme, int mapIdx, int mapCnt)
	{
		// The theme indexes both arrays, so it must lie in 0..4; the language setting picks which
		// array.
		return CGameData.Instance.m_bIsKorean ? m_ThemeNameKr[theme] : m_ThemeNameEn[theme];
	}
}
