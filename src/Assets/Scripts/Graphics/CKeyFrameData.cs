using System.IO;

// The key-frame tracks of one animation node, as the animation file holds them: for each track in the order
// image, position, scale, angle, flip, sorting order, alpha, visible, color, collider, missile, an Int32 key
// count and then the keys, each an Int32 frame and the key's value (the value's fields are listed in Load).
// Position, scale, angle, alpha and color go linearly from key to key; the others hold a key's value until the
// next key. Before the first key a track gives its first key's value, after the last its last key's value.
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

	Track m_Img, m_Pos, m_Scale, m_Angle, m_Flip, m_Order, m_Alpha, m_Visible, m_Color, m_Collider, m_Missile;
	Track[] m_Tracks;

	public void Load(BinaryReader fp, int version)
	{
		m_Img = Track.Read(fp, I16, I16);              // costume part, image
		m_Pos = Track.Read(fp, F32, F32);              // x, y (pixels)
		m_Scale = Track.Read(fp, F32, F32);            // x, y
		m_Angle = Track.Read(fp, F32);                 // degrees
		m_Flip = Track.Read(fp, U8, U8);               // x, y (non-zero: flipped)
		m_Order = Track.Read(fp, I32);                 // sorting order
		m_Alpha = Track.Read(fp, U8);                  // 0-255
		m_Visible = Track.Read(fp, U8);                // 0: hidden
		m_Color = Track.Read(fp, U8, U8, U8);          // r, g, b 0-255
		m_Collider = Track.Read(fp, F32, F32, F32, F32, I32); // offset x, y, size w, h, effect id
		m_Missile = Track.Read(fp, U8);                // 1: fire
		m_Tracks = new[] { m_Img, m_Pos, m_Scale, m_Angle, m_Flip, m_Order, m_Alpha, m_Visible, m_Color, m_Collider, m_Missile };
		imgDataCnt = m_Img.Count;
		posDataCnt = m_Pos.Count;
		scaleDataCnt = m_Scale.Count;
		angleDataCnt = m_Angle.Count;
		flipDataCnt = m_Flip.Count;
		orderDataCnt = m_Order.Count;
		alphaDataCnt = m_Alpha.Count;
		visibleDataCnt = m_Visible.Count;
		colorDataCnt = m_Color.Count;
		colliderDataCnt = m_Collider.Count;
		missileDataCnt = m_Missile.Count;
	}

	// The clip starts again: every track looks for its keys from the first one.
	public void FrameRangeData()
	{
		foreach (Track t in m_Tracks)
			t.Rewind();
	}

	public Point GetImage(int frame)
	{
		return new Point { x = (int)m_Img.Step(frame, 0, -1), y = (int)m_Img.Step(frame, 1, -1) };
	}

	public Point GetFlip(int frame)
	{
		return new Point { x = (int)m_Flip.Step(frame, 0, 0), y = (int)m_Flip.Step(frame, 1, 0) };
	}

	public PointF GetPosition(int frame)
	{
		return new PointF { x = m_Pos.Lerp(frame, 0, 0), y = m_Pos.Lerp(frame, 1, 0) };
	}

	public PointF GetScale(int frame)
	{
		return new PointF { x = m_Scale.Lerp(frame, 0, 1), y = m_Scale.Lerp(frame, 1, 1) };
	}

	public float GetAngle(int frame)
	{
		return m_Angle.Lerp(frame, 0, 0);
	}

	public int GetAlpha(int frame)
	{
		return (int)(m_Alpha.Lerp(frame, 0, 255) + 0.5f);
	}

	public int GetVisible(int frame)
	{
		return (int)m_Visible.Step(frame, 0, 1);
	}

	public RectangleF GetCollider(int frame, ref int effectId)
	{
		effectId = (int)m_Collider.Step(frame, 4, 0);
		return new RectangleF { x = m_Collider.Step(frame, 0, 0), y = m_Collider.Step(frame, 1, 0), w = m_Collider.Step(frame, 2, 0), h = m_Collider.Step(frame, 3, 0) };
	}

	public mycolor GetColor(int frame)
	{
		return new mycolor { r = m_Color.Lerp(frame, 0, 255) / 255f, g = m_Color.Lerp(frame, 1, 255) / 255f, b = m_Color.Lerp(frame, 2, 255) / 255f };
	}

	public int GetSortingOrder(int frame)
	{
		return (int)m_Order.Step(frame, 0, 0);
	}

	// A missile leaves on the very frame of its key.
	public bool GetMissile(int frame)
	{
		return m_Missile.Count > 0 && m_Missile.KeyAt(frame) && m_Missile.Step(frame, 0, 0) == 1;
	}

	static float I16(BinaryReader fp) { return fp.ReadInt16(); }
	static float I32(BinaryReader fp) { return fp.ReadInt32(); }
	static float F32(BinaryReader fp) { return fp.ReadSingle(); }
	static float U8(BinaryReader fp) { return fp.ReadByte(); }

	// One track: the key frames in rising order and each key's value as floats.
	sealed class Track
	{
		int[] m_Frames;
		float[,] m_Values;
		int m_Cursor;

		public int Count { get { return m_Frames.Length; } }

		public static Track Read(BinaryReader fp, params System.Func<BinaryReader, float>[] fields)
		{
			int count = fp.ReadInt32();
			Track t = new Track { m_Frames = new int[count], m_Values = new float[count, fields.Length] };
			for (int i = 0; i < count; i++)
			{
				t.m_Frames[i] = fp.ReadInt32();
				for (int f = 0; f < fields.Length; f++)
					t.m_Values[i, f] = fields[f](fp);
			}
			return t;
		}

		public void Rewind() { m_Cursor = 0; }

		// The last key at or before the frame (the first key when the frame is before it).
		int Find(int frame)
		{
			if (m_Cursor >= m_Frames.Length || m_Frames[m_Cursor] > frame) m_Cursor = 0;
			while (m_Cursor + 1 < m_Frames.Length && m_Frames[m_Cursor + 1] <= frame) m_Cursor++;
			return m_Cursor;
		}

		public bool KeyAt(int frame) { return m_Frames[Find(frame)] == frame; }

		public float Step(int frame, int field, float none)
		{
			return Count == 0 ? none : m_Values[Find(frame), field];
		}

		public float Lerp(int frame, int field, float none)
		{
			if (Count == 0) return none;
			int i = Find(frame);
			if (i + 1 >= Count || frame <= m_Frames[i]) return m_Values[i, field];
			float t = (float)(frame - m_Frames[i]) / (m_Frames[i + 1] - m_Frames[i]);
			return m_Values[i, field] + (m_Values[i + 1, field] - m_Values[i, field]) * t;
		}
	}
}
