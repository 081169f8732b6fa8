/*
 * Builds a tree of Unity GameObjects from a binary animation stream and applies keyframe values to
 * them frame by frame. Load reads one part: its numeric name, flags and keyframe tracks, then an
 * optional nested CAniClip and a counted list of child parts, recursing in stream order. All
 * render state for a part (sprite, position, scale, angles, colours, collider, visibility) sits in
 * the root's m_GameObjects entry under that name, and each part compares its cached values there
 * before touching Unity components. InitFrame writes frame 0; Calculation writes a given frame to
 * a part and then to its children depth-first.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Each instance holds only its flags, keyframe tracks and child list. When the root is already
/// installed, Load creates no GameObject and the part reuses the existing m_GameObjects entry with
/// the same name.
/// </summary>
public class CAniClipData
{
	private delegate void FunctionForCalcucate(int frame);

	/// <summary>
	/// Effect id of the current collider rectangle. InitFrame fills it from frame 0, and
	/// calcolliderData compares it with each frame's id, so a change of id alone is enough to make
	/// the collider be re-applied.
	/// </summary>
	public int m_ColliderID;

	/// <summary>
	/// Assigned only after Load returns. Because child parts are constructed inside Load, every
	/// descendant takes its uidMaker value before its parent does.
	/// </summary>
	public int m_UID;

	public CAniClipManager m_Root;

	[HideInInspector]
	public bool m_bIsAttackArea;

	[HideInInspector]
	public bool m_bisMissile;

	[HideInInspector]
	public int m_ColliderEffectType;

	/// <summary>
	/// Decimal text of the Int16 part id read first in Load (for example 12 becomes "12"). It is
	/// the key for every lookup in m_Root.m_GameObjects.
	/// </summary>
	public string name = string.Empty;

	private CKeyFrameData m_KeyFrameData = new CKeyFrameData();

	/// <summary>
	/// Holds the root part of a nested clip and the direct child parts. Calculation visits them in
	/// the order Load added them.
	/// </summary>
	private List<CAniClipData> m_Items = new List<CAniClipData>();

	public CAniClipData()
	{
	}

	/// <summary>
	/// Load must run first because it sets m_Root. The post-increment hands out the counter's
	/// current value and then bumps it: with uidMaker at 5 and one child, the child gets 5 and this
	/// part gets 6.
	/// </summary>
	public CAniClipData(Transform parent, BinaryReader fp, CAniClipManager root, CAniClip ac)
	{
		Load(parent, fp, root, ac);
		m_UID = root.uidMaker++;
	}

	/// <summary>
	/// The Dictionary indexer throws KeyNotFoundException if no entry was registered under name.
	/// </summary>
	public Transform trans
	{
		get
		{
			return m_Root.m_GameObjects[name].m_GameObject.transform;
		}
	}

	/// <summary>
	/// The sorting layer is re-applied only when showing the part. Activating or deactivating the
	/// GameObject happens only for the OBJECT load type.
	/// </summary>
	public void Visible(bool bIsVisible)
	{
		if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null && bIsVisible)
		{
			m_Root.m_GameObjects[name].m_SpriteRenderer.sortingLayerName = m_Root.m_SortingLayerName;
		}
		if (m_Root.m_LoadType == LOAD_TYPE.OBJECT)
		{
			m_Root.m_GameObjects[name].m_GameObject.SetActive(bIsVisible);
		}
	}

	/// <summary>
	/// Points the part's CAniClipDataCalculator at this instance, adding the component if it is
	/// missing, then applies frame 0 to this part only. The parts in m_Items are not visited here.
	/// </summary>
	public void InitFrameAndChild()
	{
		CAniClipDataCalculator cAniClipDataCalculator = m_Root.m_GameObjects[name].m_GameObject.GetComponent<CAniClipDataCalculator>();
		if ((Object)cAniClipDataCalculator == (Object)null)
		{
			cAniClipDataCalculator = m_Root.m_GameObjects[name].m_GameObject.AddComponent<CAniClipDataCalculator>();
			cAniClipDataCalculator.m_AniClipData = this;
		}
		else if ((object)cAniClipDataCalculator.m_AniClipData != (object)this)
		{
			cAniClipDataCalculator.m_AniClipData = this;
		}
		InitFrame();
	}

	/// <summary>
	/// Writes frame 0 of every track. Position and scale are written here even when their track has
	/// a single key, unlike Calculation_, which skips single-key tracks. Each Unity property is set
	/// only when it differs from the cached value.
	/// </summary>
	public void InitFrame()
	{
		m_KeyFrameData.FrameRangeData();
		Point image = m_KeyFrameData.GetImage(0);
		if (image.x >= 0)
		{
			// m_CostumesIdx maps the image part index to a costume index. A negative costume index
			// leaves the renderer in its current enabled state, and SetImage then does nothing.
			m_Root.m_GameObjects[name].m_CostumeIdx = m_Root.m_CostumesIdx[image.x];
			if (!m_Root.m_GameObjects[name].m_SpriteRenderer.enabled && m_Root.m_GameObjects[name].m_CostumeIdx >= 0)
			{
				m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = true;
			}
			// SetImage is called only after m_ImageIdx is updated, so the costume tint it applies
			// uses the new part index.
			if (image.x != m_Root.m_GameObjects[name].m_ImageIdx.x || image.y != m_Root.m_GameObjects[name].m_ImageIdx.y)
			{
				m_Root.m_GameObjects[name].m_ImageIdx = image;
				SetImage(m_Root.GetImageName(m_Root.m_GameObjects[name].m_ImageIdx.x, m_Root.m_GameObjects[name].m_ImageIdx.y));
			}
		}
		else if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
		{
			m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = false;
			m_Root.m_GameObjects[name].m_ImageIdx = image;
		}
		PointF position = m_KeyFrameData.GetPosition(0);
		if (m_Root.m_GameObjects[name].m_Pos.x != position.x || m_Root.m_GameObjects[name].m_Pos.y != position.y)
		{
			m_Root.m_GameObjects[name].m_Pos.x = position.x;
			m_Root.m_GameObjects[name].m_Pos.y = position.y;
			m_Root.m_GameObjects[name].m_GameObject.transform.localPosition = m_Root.m_GameObjects[name].m_Pos;
		}
		PointF scale = m_KeyFrameData.GetScale(0);
		if (scale.x != m_Root.m_GameObjects[name].m_Scale.x || m_Root.m_GameObjects[name].m_Scale.y != scale.y)
		{
			m_Root.m_GameObjects[name].m_Scale.x = scale.x;
			m_Root.m_GameObjects[name].m_Scale.y = scale.y;
			m_Root.m_GameObjects[name].m_GameObject.transform.localScale = m_Root.m_GameObjects[name].m_Scale;
		}
		float angle = m_KeyFrameData.GetAngle(0);
		// Keyframe alpha is stored as 0 to 255. For example, 128 becomes about 0.502.
		float alpha = (float)m_KeyFrameData.GetAlpha(0) / 255f;
		Point flip = m_KeyFrameData.GetFlip(0);
		int visible = m_KeyFrameData.GetVisible(0);
		// The ref argument stores frame 0's effect id in m_ColliderID, which calcolliderData later
		// compares against.
		RectangleF collider = m_KeyFrameData.GetCollider(0, ref m_ColliderID);
		mycolor color = m_KeyFrameData.GetColor(0);
		// A zero width disables the collider outright. Otherwise calcolliderData sizes it, and
		// that call returns early if Load never created a collider.
		if (collider.w == 0f)
		{
			if ((Object)m_Root.m_GameObjects[name].m_Collider != (Object)null)
			{
				m_Root.m_GameObjects[name].m_Collider.enabled = false;
			}
		}
		else
		{
			calcolliderData(0);
		}
		bool bIsVisible = visible != 0;
		if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
		{
			if (!m_Root.m_bIsAniObject)
			{
				// The key order keeps its last two digits, and the root order picks the hundred
				// band. For example, key 7 with root order 3 gives 307, key 105 gives 305, and key
				// -3 gives 297 because C# remainder keeps the sign.
				int sortingOrder = m_KeyFrameData.GetSortingOrder(0) % 100 + m_Root.m_SortingOrder * 100;
				if (m_Root.m_GameObjects[name].m_SOrder != sortingOrder)
				{
					m_Root.m_GameObjects[name].m_SOrder = sortingOrder;
					m_Root.m_GameObjects[name].m_SpriteRenderer.sortingOrder = m_Root.m_GameObjects[name].m_SOrder;
				}
			}
			if (m_Root.m_GameObjects[name].m_SpriteRenderer.color.r != color.r || m_Root.m_GameObjects[name].m_SpriteRenderer.color.g != color.g || m_Root.m_GameObjects[name].m_SpriteRenderer.color.b != color.b || m_Root.m_GameObjects[name].m_SpriteRenderer.color.a != alpha)
			{
				m_Root.m_GameObjects[name].m_Color.r = color.r;
				m_Root.m_GameObjects[name].m_Color.g = color.g;
				m_Root.m_GameObjects[name].m_Color.b = color.b;
				m_Root.m_GameObjects[name].m_Color.a = alpha;
				// The keyframe colour reaches the renderer only when the costume colour is pure
				// white including alpha. m_Color is cached regardless, so later alpha and colour
				// updates can still use it.
				if (image.x >= 0 && m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].r == 1f && m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].g == 1f && m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].b == 1f && m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].a == 1f)
				{
					m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_Color;
				}
			}
		}
		bool bIsAngleChanged = false;
		if (angle != m_Root.m_GameObjects[name].m_Angle.z)
		{
			m_Root.m_GameObjects[name].m_Angle.z = angle;
			bIsAngleChanged = true;
		}
		// A horizontal flip is a 180 degree turn about Y, and a vertical flip is a 180 degree turn
		// about X. Z keeps the keyframe angle, and all three are written in one localEulerAngles
		// assignment.
		if (flip.x != 0)
		{
			if (m_Root.m_GameObjects[name].m_Angle.y == 0f)
			{
				m_Root.m_GameObjects[name].m_Angle.y = 180f;
				bIsAngleChanged = true;
			}
		}
		else if (m_Root.m_GameObjects[name].m_Angle.y != 0f)
		{
			m_Root.m_GameObjects[name].m_Angle.y = 0f;
			bIsAngleChanged = true;
		}
		if (flip.y != 0)
		{
			if (m_Root.m_GameObjects[name].m_Angle.x == 0f)
			{
				m_Root.m_GameObjects[name].m_Angle.x = 180f;
				bIsAngleChanged = true;
			}
		}
		else if (m_Root.m_GameObjects[name].m_Angle.x != 0f)
		{
			m_Root.m_GameObjects[name].m_Angle.x = 0f;
			bIsAngleChanged = true;
		}
		if (bIsAngleChanged)
		{
			m_Root.m_GameObjects[name].m_GameObject.transform.localEulerAngles = m_Root.m_GameObjects[name].m_Angle;
		}
		// The cached flag decides whether anything changes. activeSelf is checked as well, so
		// SetActive runs only when the GameObject's own state differs.
		if (m_Root.m_GameObjects[name].m_bisVisible != bIsVisible)
		{
			if (visible == 0)
			{
				if (m_Root.m_GameObjects[name].m_GameObject.activeSelf)
				{
					m_Root.m_GameObjects[name].m_GameObject.SetActive(false);
				}
			}
			else if (!m_Root.m_GameObjects[name].m_GameObject.activeSelf)
			{
				m_Root.m_GameObjects[name].m_GameObject.SetActive(true);
			}
		}
		m_Root.m_GameObjects[name].m_bisVisible = bIsVisible;
	}

	/// <summary>
	/// Applies one frame to this part only. On frame 0 FrameRangeData is called first. The image,
	/// flip and missile tracks run with a single key; every other track needs at least two keys, so
	/// a constant track keeps the value InitFrame wrote.
	/// </summary>
	public void Calculation_(int frame)
	{
		if (frame == 0)
		{
			m_KeyFrameData.FrameRangeData();
		}
		if (m_KeyFrameData.imgDataCnt >= 1)
		{
			calImgData(frame);
		}
		if (m_KeyFrameData.posDataCnt > 1)
		{
			calposData(frame);
		}
		if (m_KeyFrameData.scaleDataCnt > 1)
		{
			calscaleData(frame);
		}
		if (m_KeyFrameData.angleDataCnt > 1)
		{
			calangleData(frame);
		}
		if (m_KeyFrameData.flipDataCnt >= 1)
		{
			calflipData(frame);
		}
		if (m_KeyFrameData.orderDataCnt > 1)
		{
			calorderData(frame);
		}
		if (m_KeyFrameData.alphaDataCnt > 1)
		{
			calalphaData(frame);
		}
		if (m_KeyFrameData.visibleDataCnt > 1)
		{
			calvisibleData(frame);
		}
		if (m_KeyFrameData.colorDataCnt > 1)
		{
			calcolorData(frame);
		}
		if (m_KeyFrameData.colliderDataCnt > 1)
		{
			calcolliderData(frame);
		}
		if (m_KeyFrameData.missileDataCnt >= 1)
		{
			calmissileData(frame);
		}
	}

	/// <summary>
	/// Recurses depth-first with the same frame number, so nested clips and children always show
	/// the same frame index as their parent.
	/// </summary>
	public void Calculation(int frame)
	{
		Calculation_(frame);
		for (int i = 0; i < m_Items.Count; i++)
		{
			m_Items[i].Calculation(frame);
		}
	}

	/// <summary>
	/// Consumes the stream in a fixed order: Int16 name, three bytes (effect type, attack flag,
	/// missile flag), keyframe data, Int32 nested-clip id, Int32 child count, then each child. Any
	/// change to this order must match the file format, or every later read is misaligned.
	/// </summary>
	public void Load(Transform parent, BinaryReader fp, CAniClipManager root, CAniClip ac)
	{
		m_Root = root;
		name = fp.ReadInt16().ToString();
		// Only an uninstalled root creates objects. Otherwise the entry for name must already
		// exist, or the later lookups throw.
		if (!root.m_bIsInstalled)
		{
			CAniClipManager.CGameObjectForCalInAniclipData cGameObjectForCalInAniclipData = new CAniClipManager.CGameObjectForCalInAniclipData();
			GameObject gameObject = new GameObject();
			gameObject.name = name;
			CAniClipDataCalculator cAniClipDataCalculator = gameObject.GetComponent<CAniClipDataCalculator>();
			if ((Object)cAniClipDataCalculator == (Object)null)
			{
				cAniClipDataCalculator = gameObject.AddComponent<CAniClipDataCalculator>();
				cAniClipDataCalculator.m_AniClipData = this;
			}
			else
			{
				cAniClipDataCalculator.m_AniClipData = this;
			}
			// The renderer starts disabled and stays off until an image key with a valid costume
			// enables it.
			cGameObjectForCalInAniclipData.m_SpriteRenderer = gameObject.AddComponent<SpriteRenderer>();
			cGameObjectForCalInAniclipData.m_SpriteRenderer.enabled = false;
			gameObject.transform.SetParent(parent);
			cGameObjectForCalInAniclipData.m_GameObject = gameObject;
			// Dictionary.Add throws ArgumentException if two parts under one uninstalled root
			// share the same id.
			m_Root.m_GameObjects.Add(name, cGameObjectForCalInAniclipData);
			gameObject.transform.localScale = Vector2.one;
			gameObject.transform.localPosition = Vector2.zero;
		}
		// Each part, including every nested descendant loaded with the same clip, is added to the
		// clip's flat list before its own children. The list is therefore in pre-order.
		ac.m_Items.Add(this);
		m_ColliderEffectType = fp.ReadByte();
		m_bIsAttackArea = (fp.ReadByte() == 1);
		m_bisMissile = (fp.ReadByte() == 1);
		// The root's load version is passed on so the keyframe reader can handle the layout of
		// that version.
		m_KeyFrameData.Load(fp, root.m_LoadVersion);
		// The collider is created only for parts with collider keys. For every other part
		// m_Collider stays null, and calcolliderData returns immediately.
		if (m_KeyFrameData.colliderDataCnt > 0)
		{
			if ((Object)m_Root.m_GameObjects[name].m_Collider == (Object)null)
			{
				m_Root.m_GameObjects[name].m_Collider = m_Root.m_GameObjects[name].m_GameObject.GetComponent<BoxCollider2D>();
			}
			if ((Object)m_Root.m_GameObjects[name].m_Collider == (Object)null)
			{
				m_Root.m_GameObjects[name].m_Collider = m_Root.m_GameObjects[name].m_GameObject.AddComponent<BoxCollider2D>();
				m_Root.m_GameObjects[name].m_Collider.isTrigger = true;
				// A trigger box on a non-kinematic body with zero gravity lets the part raise
				// trigger contacts without falling.
				Rigidbody2D rigidbody2D = m_Root.m_GameObjects[name].m_GameObject.AddComponent<Rigidbody2D>();
				rigidbody2D.isKinematic = false;
				rigidbody2D.gravityScale = 0f;
			}
			// The size starts at zero, and the first keyframe that differs from the cached size
			// sets the real box.
			m_Root.m_GameObjects[name].m_Collider.size = Vector2.zero;
		}
		// Only the sign of the id matters here. A value of zero or more means a complete nested
		// clip follows in the stream, parented under this part's transform.
		int nestedClipId = fp.ReadInt32();
		if (nestedClipId >= 0)
		{
			CAniClip cAniClip = new CAniClip(m_Root.m_GameObjects[name].m_GameObject.transform, fp, root);
			m_Items.Add(cAniClip.m_Item);
		}
		// Children are parented to this part's transform and registered into the same clip ac, so
		// they inherit its transform.
		int childCnt = fp.ReadInt32();
		for (int i = 0; i < childCnt; i++)
		{
			CAniClipData item = new CAniClipData(m_Root.m_GameObjects[name].m_GameObject.transform, fp, root, ac);
			m_Items.Add(item);
		}
		SetCalDegate();
	}

	/// <summary>
	/// Does nothing while the costume index is negative. A null name hides the renderer. A repeat
	/// of the current sprite name returns before any tint is applied.
	/// </summary>
	public void SetImage(string imgname)
	{
		if (m_Root.m_GameObjects[name].m_CostumeIdx < 0)
		{
			return;
		}
		if (imgname == null)
		{
			m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = false;
		}
		else
		{
			if (m_Root.m_GameObjects[name].m_SpriteName == imgname)
			{
				return;
			}
			m_Root.m_GameObjects[name].m_SpriteName = imgname;
			if (!m_Root.m_GameObjects[name].m_SpriteRenderer.enabled)
			{
				m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = true;
			}
			// Until the root reports its sprites are made, only the name, layer and tint are
			// updated. The sprite itself is looked up by name in m_SprInImgDir, which throws if
			// the name is absent.
			if (m_Root.m_bIsMakeSpriteOk)
			{
				m_Root.m_GameObjects[name].m_SpriteRenderer.sprite = m_Root.m_SprInImgDir[imgname];
			}
			m_Root.m_GameObjects[name].m_SpriteRenderer.sortingLayerName = m_Root.m_SortingLayerName;
			// The tint is the costume colour with alpha equal to keyframe alpha times costume
			// alpha. For example, 0.8 times 0.5 gives 0.4.
			if (m_Root.m_GameObjects[name].m_ImageIdx.x >= 0)
			{
				Color color = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x];
				m_Root.m_GameObjects[name].m_ColorForCal.r = color.r;
				m_Root.m_GameObjects[name].m_ColorForCal.g = color.g;
				m_Root.m_GameObjects[name].m_ColorForCal.b = color.b;
				m_Root.m_GameObjects[name].m_ColorForCal.a = m_Root.m_GameObjects[name].m_Color.a * color.a;
				m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_ColorForCal;
			}
		}
	}

	private void SetCalDegate()
	{
	}

	private void calNothingData(int frame)
	{
	}

	/// <summary>
	/// A negative image x hides the renderer. A negative costume index for a valid part hides it
	/// and records the index without retinting. Otherwise the sprite is swapped only when the (x,
	/// y) index changes, and the costume tint is re-applied on every call.
	/// </summary>
	private void calImgData(int frame)
	{
		Point image = m_KeyFrameData.GetImage(frame);
		if (image.x >= 0)
		{
			m_Root.m_GameObjects[name].m_CostumeIdx = m_Root.m_CostumesIdx[image.x];
			if (m_Root.m_GameObjects[name].m_CostumeIdx < 0)
			{
				if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
				{
					m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = false;
				}
				m_Root.m_GameObjects[name].m_ImageIdx.x = image.x;
				m_Root.m_GameObjects[name].m_ImageIdx.y = image.y;
				return;
			}
			// When the image changes and no renderer exists yet, one is added and its sorting
			// order is set before SetImage runs.
			if (image.x != m_Root.m_GameObjects[name].m_ImageIdx.x || image.y != m_Root.m_GameObjects[name].m_ImageIdx.y)
			{
				if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer == (Object)null)
				{
					if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer == (Object)null)
					{
						m_Root.m_GameObjects[name].m_SpriteRenderer = m_Root.m_GameObjects[name].m_GameObject.AddComponent<SpriteRenderer>();
					}
					if (!m_Root.m_bIsAniObject)
					{
						m_Root.m_GameObjects[name].m_SOrder = m_KeyFrameData.GetSortingOrder(frame) % 100 + m_Root.m_SortingOrder * 100;
						m_Root.m_GameObjects[name].m_SpriteRenderer.sortingOrder = m_Root.m_GameObjects[name].m_SOrder;
					}
				}
				if (!m_Root.m_GameObjects[name].m_SpriteRenderer.enabled)
				{
					m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = true;
					if (!m_Root.m_bIsAniObject)
					{
						m_Root.m_GameObjects[name].m_SOrder = m_KeyFrameData.GetSortingOrder(frame) % 100 + m_Root.m_SortingOrder * 100;
						m_Root.m_GameObjects[name].m_SpriteRenderer.sortingOrder = m_Root.m_GameObjects[name].m_SOrder;
					}
				}
				// SetImage tints using the index stored before this frame. The tint block below
				// runs after the new index is stored and overwrites that colour.
				SetImage(m_Root.GetImageName(image.x, image.y));
				m_Root.m_GameObjects[name].m_ImageIdx = image;
			}
			else if (!m_Root.m_GameObjects[name].m_SpriteRenderer.enabled)
			{
				m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = true;
				if (!m_Root.m_bIsAniObject)
				{
					m_Root.m_GameObjects[name].m_SOrder = m_KeyFrameData.GetSortingOrder(frame) % 100 + m_Root.m_SortingOrder * 100;
					m_Root.m_GameObjects[name].m_SpriteRenderer.sortingOrder = m_Root.m_GameObjects[name].m_SOrder;
				}
			}
			if (m_Root.m_GameObjects[name].m_ImageIdx.x >= 0)
			{
				Color color = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x];
				m_Root.m_GameObjects[name].m_ColorForCal.r = color.r;
				m_Root.m_GameObjects[name].m_ColorForCal.g = color.g;
				m_Root.m_GameObjects[name].m_ColorForCal.b = color.b;
				m_Root.m_GameObjects[name].m_ColorForCal.a = m_Root.m_GameObjects[name].m_Color.a * color.a;
				m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_ColorForCal;
			}
		}
		else if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
		{
			m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = false;
		}
		// The index is recorded even when negative, so calcolorData, calalphaData and SetColor
		// skip tinting for hidden images.
		m_Root.m_GameObjects[name].m_ImageIdx.x = image.x;
		m_Root.m_GameObjects[name].m_ImageIdx.y = image.y;
	}

	/// <summary>
	/// Writes only X and Y, leaving the cached Z of m_Pos untouched.
	/// </summary>
	private void calposData(int frame)
	{
		PointF position = m_KeyFrameData.GetPosition(frame);
		if (position.x != m_Root.m_GameObjects[name].m_Pos.x || m_Root.m_GameObjects[name].m_Pos.y != position.y)
		{
			m_Root.m_GameObjects[name].m_Pos.x = position.x;
			m_Root.m_GameObjects[name].m_Pos.y = position.y;
			m_Root.m_GameObjects[name].m_GameObject.transform.localPosition = m_Root.m_GameObjects[name].m_Pos;
		}
	}

	private void calscaleData(int frame)
	{
		PointF scale = m_KeyFrameData.GetScale(frame);
		if (scale.x != m_Root.m_GameObjects[name].m_Scale.x || m_Root.m_GameObjects[name].m_Scale.y != scale.y)
		{
			m_Root.m_GameObjects[name].m_Scale.x = scale.x;
			m_Root.m_GameObjects[name].m_Scale.y = scale.y;
			m_Root.m_GameObjects[name].m_GameObject.transform.localScale = m_Root.m_GameObjects[name].m_Scale;
		}
	}

	/// <summary>
	/// Changes only Z. X and Y in m_Angle belong to the flip track and are preserved in the
	/// combined write.
	/// </summary>
	private void calangleData(int frame)
	{
		float angle = m_KeyFrameData.GetAngle(frame);
		if (angle != m_Root.m_GameObjects[name].m_Angle.z)
		{
			m_Root.m_GameObjects[name].m_Angle.z = angle;
			m_Root.m_GameObjects[name].m_GameObject.transform.localEulerAngles = m_Root.m_GameObjects[name].m_Angle;
		}
	}

	/// <summary>
	/// Skipped for animation objects, whose sorting order is not driven by keyframes. The same
	/// two-digit band formula as InitFrame applies.
	/// </summary>
	private void calorderData(int frame)
	{
		if (m_Root.m_bIsAniObject)
		{
			return;
		}
		if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
		{
			int sortingOrder = m_KeyFrameData.GetSortingOrder(frame) % 100 + m_Root.m_SortingOrder * 100;
			if (m_Root.m_GameObjects[name].m_SOrder != sortingOrder)
			{
				m_Root.m_GameObjects[name].m_SpriteRenderer.sortingOrder = sortingOrder;
				m_Root.m_GameObjects[name].m_SOrder = sortingOrder;
			}
		}
	}

	/// <summary>
	/// Runs only when a valid image has a costume whose RGB is white, since a tinted costume
	/// overrides the keyframe colour.
	/// </summary>
	private void calcolorData(int frame)
	{
		if (m_Root.m_GameObjects[name].m_ImageIdx.x < 0)
		{
			return;
		}
		if (m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].r != 1f || m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].g != 1f || m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].b != 1f)
		{
			return;
		}
		if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
		{
			mycolor color = m_KeyFrameData.GetColor(frame);
			if (m_Root.m_GameObjects[name].m_Color.r != color.r || m_Root.m_GameObjects[name].m_Color.g != color.g || m_Root.m_GameObjects[name].m_Color.b != color.b)
			{
				m_Root.m_GameObjects[name].m_Color.r = color.r;
				m_Root.m_GameObjects[name].m_Color.g = color.g;
				m_Root.m_GameObjects[name].m_Color.b = color.b;
				// The renderer must get the composed alpha from m_ColorForCal while m_Color keeps
				// the raw keyframe alpha. So the alpha is swapped in for the write and then
				// restored.
				float alpha = m_Root.m_GameObjects[name].m_Color.a;
				m_Root.m_GameObjects[name].m_Color.a = m_Root.m_GameObjects[name].m_ColorForCal.a;
				m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_Color;
				m_Root.m_GameObjects[name].m_Color.a = alpha;
			}
		}
	}

	/// <summary>
	/// Changes are detected against the raw keyframe alpha in m_Color.a, not the alpha the renderer
	/// shows.
	/// </summary>
	private void calalphaData(int frame)
	{
		if (m_Root.m_GameObjects[name].m_ImageIdx.x < 0)
		{
			return;
		}
		if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
		{
			float alpha = (float)m_KeyFrameData.GetAlpha(frame) / 255f;
			if (m_Root.m_GameObjects[name].m_Color.a != alpha)
			{
				// For example, key alpha 204 (0.8) with costume alpha 0.5 gives 0.4 on the
				// renderer.
				float tintedAlpha = alpha * m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].a;
				m_Root.m_GameObjects[name].m_Color.a = alpha;
				// For a costume that is not fully white, its RGB with the multiplied alpha is
				// shown. Otherwise the keyframe colour is used as it is, and m_ColorForCal.a is
				// kept in step for calcolorData.
				if (m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].r != 1f || m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].g != 1f || m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].b != 1f || m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].a != 1f)
				{
					m_Root.m_GameObjects[name].m_ColorForCal.r = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].r;
					m_Root.m_GameObjects[name].m_ColorForCal.g = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].g;
					m_Root.m_GameObjects[name].m_ColorForCal.b = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].b;
					m_Root.m_GameObjects[name].m_ColorForCal.a = tintedAlpha;
					m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_ColorForCal;
				}
				else
				{
					m_Root.m_GameObjects[name].m_ColorForCal.a = m_Root.m_GameObjects[name].m_Color.a;
					m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_Color;
				}
			}
		}
	}

	/// <summary>
	/// Unlike InitFrame, this sets both flip angles from scratch every frame. A zero component
	/// means no rotation on that axis.
	/// </summary>
	private void calflipData(int frame)
	{
		float angleX = 0f;
		float angleY = 0f;
		Point flip = m_KeyFrameData.GetFlip(frame);
		if (flip.x != 0)
		{
			angleY = 180f;
		}
		if (flip.y != 0)
		{
			angleX = 180f;
		}
		if (angleX != m_Root.m_GameObjects[name].m_Angle.x || angleY != m_Root.m_GameObjects[name].m_Angle.y)
		{
			m_Root.m_GameObjects[name].m_Angle.x = angleX;
			m_Root.m_GameObjects[name].m_Angle.y = angleY;
			m_Root.m_GameObjects[name].m_GameObject.transform.localEulerAngles = m_Root.m_GameObjects[name].m_Angle;
		}
	}

	/// <summary>
	/// An early return happens only when the cached size, offset and effect id all match, and the
	/// collider is then re-enabled if anything had switched it off. A rectangle with zero width or
	/// height is stored but leaves the collider disabled.
	/// </summary>
	private void calcolliderData(int frame)
	{
		if ((Object)m_Root.m_GameObjects[name].m_Collider == (Object)null)
		{
			return;
		}
		int effectID = 0;
		RectangleF collider = m_KeyFrameData.GetCollider(frame, ref effectID);
		if (collider.w == m_Root.m_GameObjects[name].m_ColliderSize.x && collider.h == m_Root.m_GameObjects[name].m_ColliderSize.y && m_Root.m_GameObjects[name].m_ColliderCenter.x == collider.x && m_Root.m_GameObjects[name].m_ColliderCenter.y == collider.y && m_ColliderID == effectID)
		{
			if (!m_Root.m_GameObjects[name].m_Collider.enabled)
			{
				m_Root.m_GameObjects[name].m_Collider.enabled = true;
			}
			return;
		}
		m_ColliderID = effectID;
		if (collider.w != 0f && collider.h != 0f)
		{
			if (!m_Root.m_GameObjects[name].m_Collider.enabled)
			{
				m_Root.m_GameObjects[name].m_Collider.enabled = true;
			}
		}
		else
		{
			m_Root.m_GameObjects[name].m_Collider.enabled = false;
		}
		m_Root.m_GameObjects[name].m_ColliderSize.x = collider.w;
		m_Root.m_GameObjects[name].m_ColliderSize.y = collider.h;
		m_Root.m_GameObjects[name].m_Collider.size = m_Root.m_GameObjects[name].m_ColliderSize;
		m_Root.m_GameObjects[name].m_ColliderCenter.x = collider.x;
		m_Root.m_GameObjects[name].m_ColliderCenter.y = collider.y;
		m_Root.m_GameObjects[name].m_Collider.offset = m_Root.m_GameObjects[name].m_ColliderCenter;
	}

	/// <summary>
	/// Shows or hides the part by activating its GameObject. On reappearing, the renderer is
	/// re-enabled only if this frame's image index is valid, and the costume tint is re-applied
	/// from the stored index.
	/// </summary>
	private void calvisibleData(int frame)
	{
		int visible = m_KeyFrameData.GetVisible(frame);
		if (visible == 0)
		{
			if (m_Root.m_GameObjects[name].m_bisVisible)
			{
				m_Root.m_GameObjects[name].m_bisVisible = false;
				m_Root.m_GameObjects[name].m_GameObject.SetActive(false);
			}
		}
		else if (!m_Root.m_GameObjects[name].m_bisVisible)
		{
			if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
			{
				Point image = m_KeyFrameData.GetImage(frame);
				if (image.x >= 0)
				{
					m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = true;
				}
			}
			m_Root.m_GameObjects[name].m_GameObject.SetActive(true);
			if (m_Root.m_GameObjects[name].m_ImageIdx.x >= 0)
			{
				Color color = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x];
				m_Root.m_GameObjects[name].m_ColorForCal.r = color.r;
				m_Root.m_GameObjects[name].m_ColorForCal.g = color.g;
				m_Root.m_GameObjects[name].m_ColorForCal.b = color.b;
				m_Root.m_GameObjects[name].m_ColorForCal.a = m_Root.m_GameObjects[name].m_Color.a * color.a;
				m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_ColorForCal;
			}
			m_Root.m_GameObjects[name].m_bisVisible = true;
		}
	}

	/// <summary>
	/// Fires on every frame whose missile key is true. It passes the world position reduced to 2D
	/// and the world Euler angles, so nesting and flips affect the values.
	/// </summary>
	private void calmissileData(int frame)
	{
		bool missile = m_KeyFrameData.GetMissile(frame);
		if (missile && m_Root.MissileCallback != null)
		{
			m_Root.MissileCallback((Vector2)m_Root.m_GameObjects[name].m_GameObject.transform.position, m_Root.m_GameObjects[name].m_GameObject.transform.eulerAngles);
		}
	}

	/// <summary>
	/// Keeps the renderer's last two digits and adds idx. idx should be a multiple of 100 to keep
	/// the bands: current 307 with idx 500 gives 507.
	/// </summary>
	public void SetOrder(int idx)
	{
		if (!m_Root.m_bIsAniObject && (Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
		{
			m_Root.m_GameObjects[name].m_SpriteRenderer.sortingOrder = idx + m_Root.m_GameObjects[name].m_SpriteRenderer.sortingOrder % 100;
		}
	}

	/// <summary>
	/// Affects only the part whose current image part index equals partsidx. A non-negative costume
	/// shows the renderer and reloads the image; a negative one hides it.
	/// </summary>
	public void SetCostume(int partsidx, int idx)
	{
		if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null && m_Root.m_GameObjects[name].m_ImageIdx.x == partsidx)
		{
			m_Root.m_GameObjects[name].m_CostumeIdx = idx;
			if (idx >= 0 && !m_Root.m_GameObjects[name].m_SpriteRenderer.enabled)
			{
				m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = true;
				SetImage(m_Root.GetImageName(m_Root.m_GameObjects[name].m_ImageIdx.x, m_Root.m_GameObjects[name].m_ImageIdx.y));
			}
			else if (idx >= 0)
			{
				SetImage(m_Root.GetImageName(m_Root.m_GameObjects[name].m_ImageIdx.x, m_Root.m_GameObjects[name].m_ImageIdx.y));
			}
			else if (idx < 0)
			{
				m_Root.m_GameObjects[name].m_SpriteRenderer.enabled = false;
			}
		}
	}

	public void SetAlpha(float alpha)
	{
		if ((Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
		{
			// The external alpha scales the keyframe alpha without storing it in m_Color. For
			// example, 0.5 times 0.8 gives 0.4, and that value lasts until the keyframe alpha
			// changes.
			alpha *= m_Root.m_GameObjects[name].m_Color.a;
			// This test checks only the costume RGB, so a white costume with reduced alpha uses
			// the keyframe colour and ignores the costume alpha.
			if (m_Root.m_GameObjects[name].m_ImageIdx.x >= 0 && (m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].r != 1f || m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].g != 1f || m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].b != 1f))
			{
				m_Root.m_GameObjects[name].m_ColorForCal.r = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].r;
				m_Root.m_GameObjects[name].m_ColorForCal.g = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].g;
				m_Root.m_GameObjects[name].m_ColorForCal.b = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x].b;
				m_Root.m_GameObjects[name].m_ColorForCal.a = alpha;
				m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_ColorForCal;
			}
			else
			{
				m_Root.m_GameObjects[name].m_ColorForCal.r = m_Root.m_GameObjects[name].m_Color.r;
				m_Root.m_GameObjects[name].m_ColorForCal.g = m_Root.m_GameObjects[name].m_Color.g;
				m_Root.m_GameObjects[name].m_ColorForCal.b = m_Root.m_GameObjects[name].m_Color.b;
				m_Root.m_GameObjects[name].m_ColorForCal.a = alpha;
				m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_ColorForCal;
			}
		}
	}

	/// <summary>
	/// Re-applies the costume tint with alpha equal to keyframe alpha times costume alpha.
	/// </summary>
	public void SetColor()
	{
		if (m_Root.m_GameObjects[name].m_ImageIdx.x >= 0 && (Object)m_Root.m_GameObjects[name].m_SpriteRenderer != (Object)null)
		{
			try
			{
				Color color = m_Root.m_CostumesColor[m_Root.m_GameObjects[name].m_ImageIdx.x];
				m_Root.m_GameObjects[name].m_ColorForCal.r = color.r;
				m_Root.m_GameObjects[name].m_ColorForCal.g = color.g;
				m_Root.m_GameObjects[name].m_ColorForCal.b = color.b;
				m_Root.m_GameObjects[name].m_ColorForCal.a = m_Root.m_GameObjects[name].m_Color.a * color.a;
				m_Root.m_GameObjects[name].m_SpriteRenderer.color = m_Root.m_GameObjects[name].m_ColorForCal;
			}
			catch
			{
				// Any exception during the tint, such as an index beyond m_CostumesColor, is
				// swallowed. Only the index and the array length are logged.
				Debug.Log(m_Root.m_GameObjects[name].m_ImageIdx.x.ToString() + " " + m_Root.m_CostumesColor.Length);
			}
		}
	}
}
