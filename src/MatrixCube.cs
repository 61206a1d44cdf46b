/*
 * Keeps a cube's color, which starts at -1, and a clear flag, and plays a five-frame sprite
 * animation before hiding the cube.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MatrixCube : MonoBehaviour
{
	public Sprite[] exCube;
	private int cubeColor;
	private bool clearFlag;
	public MatrixCube()
	{
		cubeColor = -1;
	}
	public virtual int CubeColor
	{
		get
		{
			return cubeColor;
		}
		set
		{
			cubeColor = value;
		}
	}
	public virtual bool ClearFlag
	{
		get
		{
			return clearFlag;
		}
		set
		{
			clearFlag = value;
		}
	}
	/// <summary>
	/// Shows exCube[0] through exCube[4], advancing one frame each time 0.05 s builds up, so about
	/// 0.25 s in all; index 5 ends the loop before it is drawn, and then the renderer is disabled.
	/// </summary>
	public virtual IEnumerator Bloom()
	{
		var isTrue = true;
		var index = 0;
		var currentTime = 0.0f;
		while ( isTrue )
		{
			currentTime = currentTime + Time.deltaTime;
			(GetComponent( typeof(SpriteRenderer) ) as SpriteRenderer).sprite = exCube[index];
			if ( currentTime >= 0.05f )
			{
				currentTime = 0;
				index ++;
			}
			if ( index >= 5 )
				isTrue = false;
			yield return null;
		}
		(GetComponent( typeof(SpriteRenderer) ) as SpriteRenderer).enabled = false;
	}
}
