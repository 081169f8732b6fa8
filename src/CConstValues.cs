/*
 * Holds shared game settings as public static fields; none is const or readonly, so any code may
 * reassign them.
 */
using UnityEngine;

public class CConstValues {
	public static string VER = "1.0.8.3";

	public static int MAXTHEMECNT = 5;

	public static int TileWidth = 100;

	public static float BGBMovePer = 0.2f;
	public static float BGMovePer = 0.5f;
	public static float BFMovePer = 0.7f;
	
	public static int ScreenW = 720;
	public static int ScreenH = 1280;
	
	/// <summary>
	/// Literal halves of ScreenW and ScreenH (720/2, 1280/2), not recomputed if those change.
	/// </summary>
	public static int HalfW = 360;
	public static int HalfH = 640;
	
	public static float CamWidth = 1280;
    public static float CamHeight = 1280;
	public static int TorchRange = 200;
}
