using System.IO;

// The key-frame tracks of one animation node.
public class CKeyFrameData
{
	public int imgDataCnt;
	public int posDataCnt;
	public int scaleDataCnt;
	public int angleDataCnt;
	public int flipDataCnt;
	public int orderDataCnt;
	public int alphaDataCnt;
	public int visibleDataCnt;
	public int colorDataCnt;
	public int colliderDataCnt;
	public int missileDataCnt;

	public void Load(BinaryReader fp, int version)
	{
		throw new System.NotImplementedException();
	}

	public void FrameRangeData()
	{
		throw new System.NotImplementedException();
	}

	public Point GetImage(int frame)
	{
		throw new System.NotImplementedException();
	}

	public Point GetFlip(int frame)
	{
		throw new System.NotImplementedException();
	}

	public PointF GetPosition(int frame)
	{
		throw new System.NotImplementedException();
	}

	public PointF GetScale(int frame)
	{
		throw new System.NotImplementedException();
	}

	public float GetAngle(int frame)
	{
		throw new System.NotImplementedException();
	}

	public int GetAlpha(int frame)
	{
		throw new System.NotImplementedException();
	}

	public int GetVisible(int frame)
	{
		throw new System.NotImplementedException();
	}

	public RectangleF GetCollider(int frame, ref int effectId)
	{
		throw new System.NotImplementedException();
	}

	public mycolor GetColor(int frame)
	{
		throw new System.NotImplementedException();
	}

	public int GetSortingOrder(int frame)
	{
		throw new System.NotImplementedException();
	}

	public bool GetMissile(int frame)
	{
		throw new System.NotImplementedException();
	}
}
