/*
 * A serializable description of one terrain edge segment, with its direction, offsets, cap rects
 * and body rects. The constructor gives a single 50x50 body rect and the Top direction.
 */
using UnityEngine;

[System.Serializable]
public class Ferr2DT_SegmentDescription
{
	public Ferr2DT_SegmentDescription()
	{
		body = new Rect[] { new Rect(0,0,50,50) }; // This is here to make our default setup work.
		applyTo = Ferr2DT_TerrainDirection.Top;
	}
	
	public Ferr2DT_TerrainDirection applyTo;
	public float zOffset;
	public float yOffset;
	
	public Rect leftCap;
	public Rect innerLeftCap;
	public Rect rightCap;
	public Rect innerRightCap;
	public Rect[] body;
	public float capOffset;
}
