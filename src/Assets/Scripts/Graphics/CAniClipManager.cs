using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The game's sprite-animation player: loads an actor's animation data and plays its clips on node objects.
// The data, Resources/<dataPath>.bytes: Int32 version (1), Int32 costume-part count, Int32 clip count, then
// the clips, each as CAniClip reads it: string name, Int32 frame count, one node tree (CAniClipData.Load: Int16
// node id, byte collider effect type, byte attack-area flag, byte missile flag, the key frames as
// CKeyFrameData.Load reads them, Int32 -1 (no nested clip), Int32 child count, the children). Every clip of a
// file animates the same nodes: the first clip makes the node objects under this object, the others use them.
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
		public Point m_ImageIdx = new Point { x = -1, y = -1 };   // no image shown yet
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
	public Direction m_Direction = Direction.RIGHT;
	public bool m_bIsPlayWithStart = true;

	// What PreInstallEX was given; a copy made by Instantiate loads the same data again for its own nodes.
	public string m_DataPath;
	public string m_ImagePath;
	public string m_AddPath;
	public int m_Layer;

	List<CAniClip> m_Clips;          // null until this object has loaded its data
	CAniClip m_CurClip;              // the clip shown: the first one once loaded, then the one played last
	RepeatType m_Repeat;
	int m_Speed = 30;
	float m_Time;
	int m_Frame;
	bool m_bIsPlaying, m_bIsPaused, m_bIsTold;

	void Awake()
	{
		Init();
	}

	// Nobody played or stopped it before it started: it plays its first clip over and over.
	void Start()
	{
		if (m_bIsPlayWithStart && !m_bIsTold)
			Play(0, RepeatType.REPEAT_FOREAVER);
	}

	void Update()
	{
		if (!m_bIsPlaying || m_bIsPaused)
			return;
		CAniClip clip = m_CurClip;
		// A clip with no key frames counts as one frame long, so the modulo below never divides by
		// zero.
		int length = System.Math.Max(1, clip.KeyFrameLentght);
		// m_Speed is key frames per second. At 30 and a 0.02 s frame, time moves on 0.6 frames.
		m_Time += Time.deltaTime * m_Speed;
		// The small bias keeps a time such as 2.99999 from flooring to the frame before.
		int frame = (int)(m_Time + 0.0001f);
		bool bIsEnd = frame >= length;
		if (bIsEnd && m_Repeat == RepeatType.STOP)
		{
			frame = length - 1;
			m_bIsPlaying = false;
		}
		else if (bIsEnd)
		{
			// Keeps the part past the end. A 10-frame clip at time 11.5 resumes at frame 1.
			m_Time %= length;
			frame = (int)(m_Time + 0.0001f) % length;
		}
		// The clip is only updated when the whole frame changes.
		if (frame != m_Frame)
		{
			m_Frame = frame;
			clip.Update(frame);
		}
		// A repeating clip calls back at every wrap. A STOP clip calls back once, because playing
		// ends here.
		if (bIsEnd && clip.m_AniEndDelegate != null)
			clip.m_AniEndDelegate(clip.Name);
	}

	// Loads the data PreInstallEX named, once for this object; its first clip's first frame is shown.
	public void Init()
	{
		// Later calls do nothing until PreInstallEX clears m_Clips. With no data path nothing
		// loads.
		if (m_Clips != null || string.IsNullOrEmpty(m_DataPath))
			return;
		m_Clips = new List<CAniClip>();
		// A copy made by Instantiate holds the original's node objects and tables: it makes its own.
		foreach (Transform child in transform)
			if (child.GetComponent<CAniClipDataCalculator>() != null)
				DestroyImmediate(child.gameObject);
		m_GameObjects = new Dictionary<string, CGameObjectForCalInAniclipData>();
		m_SprInImgDir = new Dictionary<string, Sprite>();
		m_bIsInstalled = false;
		TextAsset data = Resources.Load(m_DataPath) as TextAsset;
		if (data == null)
		{
			Debug.Log("no animation data at " + m_DataPath);
			return;
		}
		using (BinaryReader fp = new BinaryReader(new MemoryStream(data.bytes)))
		{
			m_LoadVersion = fp.ReadInt32();
			int parts = fp.ReadInt32();
			// Costume choices made before loading survive when the part count matches. Otherwise
			// every part starts at costume 0, tinted white.
			if (m_CostumesIdx == null || m_CostumesIdx.Length != parts)
			{
				m_CostumesIdx = new int[parts];
				m_CostumesColor = new Color[parts];
				for (int i = 0; i < parts; i++)
					m_CostumesColor[i] = Color.white;
			}
			int clipCnt = fp.ReadInt32();
			for (int i = 0; i < clipCnt; i++)
			{
				m_Clips.Add(new CAniClip(transform, fp, this));
				// Stays false when the file holds no clips.
				m_bIsInstalled = true;
			}
		}
		m_LoadType = LOAD_TYPE.OBJECT;
		m_bIsMakeSpriteOk = true;
		// The clips have made the node objects by now, so layer, sorting layer and facing reach
		// them.
		SetLayer(m_Layer);
		SetSortingLayer(m_SortingLayerName);
		SetDirection(m_Direction);
		if (m_Clips.Count > 0)
			Show(0);
	}

	/// <summary>
	/// Loads on demand, so calls made before Awake still work. False when there is no data or no
	/// clip.
	/// </summary>
	bool Loaded()
	{
		Init();
		return m_CurClip != null;
	}

	void Show(int clip)
	{
		m_CurClip = m_Clips[clip];
		// Restarting from the first frame: time and frame go back to 0.
		m_CurClip.InitFrameAndChild();
		m_Time = 0;
		m_Frame = 0;
	}

	// layer: the node objects' layer; name: their sorting layer; index: their sorting order (in hundreds);
	// addPath: added to each image name; bIsAniObject: the key frames leave the sorting order alone.
	public void PreInstallEX(string dataPath, string imagePath, int layer, string name, int index, string addPath = "", bool bIsAniObject = false)
	{
		m_DataPath = dataPath;
		m_ImagePath = imagePath;
		m_Layer = layer;
		m_SortingLayerName = name;
		m_SortingOrder = index;
		m_AddPath = addPath;
		m_bIsAniObject = bIsAniObject;
		// Cleared so Init reloads from the new path and sizes the costume tables from that data.
		m_CostumesIdx = null;
		m_Clips = null;
		m_CurClip = null;
		m_bIsPlaying = false;
		Init();
	}

	// The sprite of a costume part's image in the part's chosen costume, or null
	// when the part is hidden.
	public string GetImageName(int part, int image)
	{
		// A negative costume hides the part. Out-of-range parts are treated the same way.
		if (part < 0 || part >= m_CostumesIdx.Length || m_CostumesIdx[part] < 0)
			return null;
		// For example, part 2, costume 1, image 5 and addPath "_b" give "2_1_5_b".
		string imgName = part + "_" + m_CostumesIdx[part] + "_" + image + m_AddPath;
		// A sprite is loaded once per name. A missing one is cached as null and not retried.
		if (!m_SprInImgDir.ContainsKey(imgName))
			m_SprInImgDir[imgName] = Resources.Load<Sprite>(m_ImagePath + "/" + imgName);
		return imgName;
	}

	public void Play(string clip, RepeatType repeat, CDelegate.voidStringArg callback = null)
	{
		if (!Loaded())
			return;
		int idx = m_Clips.FindIndex(c => c.Name == clip);
		// An unknown name is only logged. Play(-1) then returns without playing.
		if (idx < 0)
			Debug.Log("no clip " + clip + " in " + m_DataPath);
		Play(idx, repeat, callback);
	}

	// Shows the clip's first frame and runs it; at its end it stops on its last frame or starts again, and
	// calls the callback with the clip's name.
	public void Play(int clip, RepeatType repeat, CDelegate.voidStringArg callback = null)
	{
		// Set before the checks, so even a call that plays nothing keeps Start from playing clip
		// 0.
		m_bIsTold = true;
		if (!Loaded() || clip < 0 || clip >= m_Clips.Count)
			return;
		Show(clip);
		m_Repeat = repeat;
		// Each Play replaces the callback. A null callback means no end call.
		m_CurClip.m_AniEndDelegate = callback;
		m_bIsPlaying = true;
	}

	public void Stop()
	{
		m_bIsTold = true;
		m_bIsPlaying = false;
	}

	public void Pause()
	{
		// Time and frame are kept, so Resume carries on from the same frame.
		m_bIsPaused = true;
	}

	public void Resume()
	{
		m_bIsPaused = false;
	}

	public void SetSpeed(int fps)
	{
		m_Speed = fps;
	}

	public void SetCostume(int part, int costume)
	{
		if (!Loaded() || part < 0 || part >= m_CostumesIdx.Length)
			return;
		m_CostumesIdx[part] = costume;
		// Only the shown clip is told of the new costume.
		m_CurClip.SetCostume(part, costume);
	}

	// The clips face right; LEFT turns the whole actor round.
	public void SetDirection(Direction direction)
	{
		m_Direction = direction;
		Vector3 angles = transform.localEulerAngles;
		// A 180° turn about y mirrors every node object.
		angles.y = direction == Direction.LEFT ? 180f : 0f;
		transform.localEulerAngles = angles;
	}

	public void SetLayer(string layer)
	{
		SetLayer(LayerMask.NameToLayer(layer));
	}

	public void SetLayer(int layer)
	{
		m_Layer = layer;
		gameObject.layer = layer;
		foreach (CGameObjectForCalInAniclipData node in m_GameObjects.Values)
			node.m_GameObject.layer = layer;
	}

	public void SetSortingLayer(string sortingLayer)
	{
		m_SortingLayerName = sortingLayer;
		foreach (CGameObjectForCalInAniclipData node in m_GameObjects.Values)
			node.m_SpriteRenderer.sortingLayerName = sortingLayer;
	}

	public void SetOrder(int order)
	{
		m_SortingOrder = order;
		// Orders are spaced in hundreds, leaving room for the key frames' own orders: order 3
		// gives a base of 300.
		if (Loaded())
			m_CurClip.SetOrder(order * 100);
	}

	// Tints every costume part (white: the key frames' own colors).
	public void SetColor(Color color)
	{
		if (!Loaded())
			return;
		// One color for every part, as many as the data's part count.
		for (int i = 0; i < m_CostumesColor.Length; i++)
			m_CostumesColor[i] = color;
		m_CurClip.SetColor();
	}

	public void SetColor(int r, int g, int b, int a)
	{
		// Components run 0–255: (255, 128, 0, 255) gives (1, 0.502, 0, 1).
		SetColor(new Color(r / 255f, g / 255f, b / 255f, a / 255f));
	}
}
