using System.Collections.Generic;
using UnityEngine;

// The game's sprite-animation player: loads an actor's animation data and plays its clips on node objects.
public class CAniClipManager : MonoBehaviour
{
	public enum RepeatType
	{
		REPEAT_FOREAVER,
		STOP
	}

	public enum Direction
	{
		LEFT,
		RIGHT
	}

	public delegate void TriggerEnterCallback(CDamagedObjAndEffType arg);
	public delegate void MissileCallbackType(Vector2 position, Vector3 eulerAngles);

	public class CGameObjectForCalInAniclipData
	{
		public GameObject m_GameObject;
		public SpriteRenderer m_SpriteRenderer;
		public int m_CostumeIdx;
		public Point m_ImageIdx;
		public Vector2 m_Pos;
		public Vector2 m_Scale;
		public Vector3 m_Angle;
		public BoxCollider2D m_Collider;
		public int m_SOrder;
		public Color m_Color;
		public Color m_ColorForCal;
		public bool m_bisVisible;
		public string m_SpriteName;
		public Vector2 m_ColliderSize;
		public Vector2 m_ColliderCenter;
	}

	public int uidMaker;
	public Dictionary<string, CGameObjectForCalInAniclipData> m_GameObjects = new Dictionary<string, CGameObjectForCalInAniclipData>();
	public string m_SortingLayerName;
	public LOAD_TYPE m_LoadType;
	public int[] m_CostumesIdx;
	public bool m_bIsAniObject;
	public int m_SortingOrder;
	public Color[] m_CostumesColor;
	public bool m_bIsInstalled;
	public int m_LoadVersion;
	public bool m_bIsMakeSpriteOk;
	public Dictionary<string, Sprite> m_SprInImgDir = new Dictionary<string, Sprite>();
	public MissileCallbackType MissileCallback;
	public TriggerEnterCallback TriggerEnter;
	public Direction m_Direction;
	public bool m_bIsPlayWithStart = true;

	public void Init()
	{
		throw new System.NotImplementedException();
	}

	public void PreInstallEX(string dataPath, string imagePath, int layer, string name, int index, string addPath = "", bool bIsAniObject = false)
	{
		throw new System.NotImplementedException();
	}

	public string GetImageName(int costume, int image)
	{
		throw new System.NotImplementedException();
	}

	public void Play(string clip, RepeatType repeat, CDelegate.voidStringArg callback = null)
	{
		throw new System.NotImplementedException();
	}

	public void Play(int clip, RepeatType repeat, CDelegate.voidStringArg callback = null)
	{
		throw new System.NotImplementedException();
	}

	public void Stop()
	{
		throw new System.NotImplementedException();
	}

	public void Pause()
	{
		throw new System.NotImplementedException();
	}

	public void Resume()
	{
		throw new System.NotImplementedException();
	}

	public void SetSpeed(int fps)
	{
		throw new System.NotImplementedException();
	}

	public void SetCostume(int part, int costume)
	{
		throw new System.NotImplementedException();
	}

	public void SetDirection(Direction direction)
	{
		throw new System.NotImplementedException();
	}

	public void SetLayer(string layer)
	{
		throw new System.NotImplementedException();
	}

	public void SetLayer(int layer)
	{
		throw new System.NotImplementedException();
	}

	public void SetSortingLayer(string sortingLayer)
	{
		throw new System.NotImplementedException();
	}

	public void SetOrder(int order)
	{
		throw new System.NotImplementedException();
	}

	public void SetColor(Color color)
	{
		throw new System.NotImplementedException();
	}

	public void SetColor(int r, int g, int b, int a)
	{
		throw new System.NotImplementedException();
	}
}
