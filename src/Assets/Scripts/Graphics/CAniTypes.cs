// The plain value types of the animation data.
public struct Point
{
	public int x, y;
}

public struct PointF
{
	public float x, y;
}

public struct RectangleF
{
	public float x, y, w, h;
}

public struct mycolor
{
	public float r, g, b;
}

public enum LOAD_TYPE
{
	OBJECT
}
