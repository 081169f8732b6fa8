using System.Collections.Generic;
using UnityEngine;

// The game's tables read from the CSV files in Resources.
public static class CCSVDataLoader
{
	public enum eItemGrade
	{
		NORMAL,
		RARE,
		UNIQUE
	}

	// Gear upgrades up to "+10"; pets have their own cap of 5 (CPetItem).
	public const int MAX_UPGRADE_CNT = 10;

	public class ItemData
	{
		public string name;
		public int type;
		public int price;
		public int costumeIdx;
		public int firstValue;
		public int secValue;
		public int thirdValue;
	}

	// The rows of Resources/<path>, as CPetDataManager reads its table: a header line, then comma-separated rows up to the first empty line.
	public static List<string[]> Load(string path)
	{
		List<string[]> rows = new List<string[]>();
		string[] lines = (Resources.Load(path) as TextAsset).text.Split('\n');

		for (int i = 1; i < lines.Length; ++i)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Length == 0)
				break;

			rows.Add(line.Split(','));
		}
		return rows;
	}

	// The columns from `start` on, as numbers.
	public static int[] ToInts(string[] row, int start)
	{
		int[] values = new int[row.Length - start];
		for (int i = 0; i < values.Length; ++i)
			values[i] = System.Convert.ToInt32(row[start + i]);
		return values;
	}
}
