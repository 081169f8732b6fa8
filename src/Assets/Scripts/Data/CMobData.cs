using System;

// The mobs of each theme: their animation data's name, costume count and costume parts.
public class CMobData
{
	public class mobData
	{
		public string name;
		public int costumeCnt;
		public int partscnt;
	}

	public static CMobData Instance = new CMobData();

	/// <summary>
	/// Five mobs per theme. A row whose theme or mob index falls outside this table throws.
	/// </summary>
	private mobData[,] m_Mobs = new mobData[CConstValues.MAXTHEMECNT, 5];

	// Reads Resources/mobData/mob: theme, mob index, name, costume count, costume parts.
	public void Init()
	{
		// Columns: theme, mob index, name, costume count, costume parts. A later row for the same
		// pair replaces the earlier one.
		foreach (string[] row in CCSVDataLoader.Load("mobData/mob"))
		{
			mobData data = new mobData();
			data.name = row[2];
			data.costumeCnt = Convert.ToInt32(row[3]);
			data.partscnt = Convert.ToInt32(row[4]);
			m_Mobs[Convert.ToInt32(row[0]), Convert.ToInt32(row[1])] = data;
		}
	}

	public mobData this[int theme, int mobIdx]
	{
		// Null for a pair that no row filled.
		get { return m_Mobs[theme, mobIdx]; }
	}
}
