/*
 * Holds a fixed set of string identifiers, named as leaderboard and achievement keys, so other
 * code can refer to them by name instead of repeating literals. The class has only public const
 * fields, so it keeps no state and needs no call order.
 */
namespace google
{
    /// <summary>
    /// A static class with only const members cannot be instantiated. Each constant's value is
    /// copied into every assembly that uses it, so a changed value reaches a referencing assembly
    /// only after that assembly is rebuilt.
    /// </summary>
    public static class GPGSIds
    {
		/// <summary>
		/// The fields are not sorted, and leaderboard_ and achievement_ entries are mixed together.
		/// A new entry can go anywhere without affecting the others.
		/// </summary>
		public const string leaderboard_craft_artifact = "LEADERBOARD_CRAFT_ARTIFACT_ID_PLACEHOLDER";
		public const string leaderboard_hatch_pet = "LEADERBOARD_HATCH_PET_ID_PLACEHOLDER";
		public const string achievement_critical_50 = "ACHIEVEMENT_CRITICAL_50_ID_PLACEHOLDER";
		public const string achievement_block_30 = "ACHIEVEMENT_BLOCK_30_ID_PLACEHOLDER";
		public const string achievement_agility_10 = "ACHIEVEMENT_AGILITY_10_ID_PLACEHOLDER";
		/// <summary>
		/// The number in a name is part of the name only. Nothing here derives or compares it, so
		/// chapter_10 through chapter_1000 are unrelated strings to this class.
		/// </summary>
		public const string achievement_chapter_400 = "ACHIEVEMENT_CHAPTER_400_ID_PLACEHOLDER";
		public const string achievement_defence_10 = "ACHIEVEMENT_DEFENCE_10_ID_PLACEHOLDER";
		public const string achievement_chapter_1000 = "ACHIEVEMENT_CHAPTER_1000_ID_PLACEHOLDER";
		public const string achievement_artifact_20 = "ACHIEVEMENT_ARTIFACT_20_ID_PLACEHOLDER";
		public const string achievement_chapter_900 = "ACHIEVEMENT_CHAPTER_900_ID_PLACEHOLDER";
		public const string achievement_skillattack_3000 = "ACHIEVEMENT_SKILLATTACK_3000_ID_PLACEHOLDER";
		public const string achievement_critical_20 = "ACHIEVEMENT_CRITICAL_20_ID_PLACEHOLDER";
		public const string achievement_agility_50 = "ACHIEVEMENT_AGILITY_50_ID_PLACEHOLDER";
		public const string achievement_defence_100 = "ACHIEVEMENT_DEFENCE_100_ID_PLACEHOLDER";
		public const string achievement_chapter_300 = "ACHIEVEMENT_CHAPTER_300_ID_PLACEHOLDER";
		public const string achievement_speed_60 = "ACHIEVEMENT_SPEED_60_ID_PLACEHOLDER";
		public const string achievement_chapter_10 = "ACHIEVEMENT_CHAPTER_10_ID_PLACEHOLDER";
		public const string achievement_agility_30 = "ACHIEVEMENT_AGILITY_30_ID_PLACEHOLDER";
		public const string achievement_agility_20 = "ACHIEVEMENT_AGILITY_20_ID_PLACEHOLDER";
		public const string achievement_defence_1000 = "ACHIEVEMENT_DEFENCE_1000_ID_PLACEHOLDER";
		public const string achievement_chapter_800 = "ACHIEVEMENT_CHAPTER_800_ID_PLACEHOLDER";
		public const string achievement_chapter_200 = "ACHIEVEMENT_CHAPTER_200_ID_PLACEHOLDER";
		public const string achievement_critical_30 = "ACHIEVEMENT_CRITICAL_30_ID_PLACEHOLDER";
		public const string achievement_block_10 = "ACHIEVEMENT_BLOCK_10_ID_PLACEHOLDER";
		public const string achievement_chapter_700 = "ACHIEVEMENT_CHAPTER_700_ID_PLACEHOLDER";
		public const string achievement_skillattack_100 = "ACHIEVEMENT_SKILLATTACK_100_ID_PLACEHOLDER";
		public const string achievement_skillattack_1000 = "ACHIEVEMENT_SKILLATTACK_1000_ID_PLACEHOLDER";
		public const string leaderboard_find_gem = "LEADERBOARD_FIND_GEM_ID_PLACEHOLDER";
		public const string achievement_pet = "ACHIEVEMENT_PET_ID_PLACEHOLDER";
		public const string achievement_block_50 = "ACHIEVEMENT_BLOCK_50_ID_PLACEHOLDER";
		public const string achievement_chapter_100 = "ACHIEVEMENT_CHAPTER_100_ID_PLACEHOLDER";
		public const string leaderboard_find_runestone = "LEADERBOARD_FIND_RUNESTONE_ID_PLACEHOLDER";
		public const string achievement_chapter_600 = "ACHIEVEMENT_CHAPTER_600_ID_PLACEHOLDER";
		/// <summary>
		/// leaderboard_high_scores and leaderboard_high_score further down differ by one letter and
		/// hold different strings. Choosing the wrong one targets a different key.
		/// </summary>
		public const string leaderboard_high_scores = "LEADERBOARD_HIGH_SCORES_ID_PLACEHOLDER";
		public const string achievement_artifact_10 = "ACHIEVEMENT_ARTIFACT_10_ID_PLACEHOLDER";
		public const string achievement_skillattack_10 = "ACHIEVEMENT_SKILLATTACK_10_ID_PLACEHOLDER";
		public const string achievement_chapter_500 = "ACHIEVEMENT_CHAPTER_500_ID_PLACEHOLDER";
		public const string achievement_critical_10 = "ACHIEVEMENT_CRITICAL_10_ID_PLACEHOLDER";
		public const string leaderboard_play_time = "LEADERBOARD_PLAY_TIME_ID_PLACEHOLDER";
		public const string achievement_artifact_extend = "ACHIEVEMENT_ARTIFACT_EXTEND_ID_PLACEHOLDER";
		public const string leaderboard_high_score = "LEADERBOARD_HIGH_SCORE_ID_PLACEHOLDER";
		/// <summary>
		/// Every value in the class is distinct, so callers can tell entries apart by value as well
		/// as by name.
		/// </summary>
		public const string achievement_defence_3000 = "ACHIEVEMENT_DEFENCE_3000_ID_PLACEHOLDER";
    } 
}
