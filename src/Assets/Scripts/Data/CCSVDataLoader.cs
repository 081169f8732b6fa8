// The game's tables read from the CSV files in Resources.
public static class CCSVDataLoader
{
	public enum eItemGrade
	{
		NORMAL,
		RARE,
		UNIQUE
	}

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
}
