/*
 * Declares an empty marker class, a hit record struct and a TouchPosition enum naming nine grid
 * positions.
 */
using UnityEngine;

class EmptyMarker 
{
}

#region Struct

struct casthit
{
	public int index;
	public float distance;
	public string name;
}

#endregion Struct

public enum TouchPosition
{
	Top=0,
	Middle=1,
	Bottom=2,
	TopLeft=3,
	TopRight=4,
	MiddleLeft=5,
	MiddleRight=6,
	BottomLeft=7,
	BottomRight=8
}
