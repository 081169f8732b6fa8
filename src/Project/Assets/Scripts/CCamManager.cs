using UnityEngine;

// The stage camera: follows the hero along the map.
public class CCamManager : MonoBehaviour
{
	public int StartPos
	{
		set { throw new System.NotImplementedException(); }
	}

	public int Pos
	{
		get { throw new System.NotImplementedException(); }
		set { throw new System.NotImplementedException(); }
	}

	public void Init()
	{
		throw new System.NotImplementedException();
	}

	public void StartMove(int pos)
	{
		throw new System.NotImplementedException();
	}
}
