/*
 * Serializable container pairing a name with vertex index and Vector3 keyframe arrays.
 */
using System;
using System.Runtime.InteropServices;

using UnityEngine;

[Serializable]
[StructLayout(LayoutKind.Sequential)]
public class AnimatedPart
{
	public int[] vertIndices;
	public string name;
	public Vector3[] keyframes;

	public AnimatedPart()
	{
	}
}
