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

	public void Init()
	{
		throw new System.NotImplementedException();
	}

	public mobData this[int theme, int mobIdx]
	{
		get { throw new System.NotImplementedException(); }
	}
}
