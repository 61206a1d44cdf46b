/*
 * Keeps left and right colors, left and right match flags and a side score that trigger scripts
 * such as Lempty and Lside update; Awake places the object at (-6, -3), and ResetEmptyCube puts
 * the flags and score back to their starting values.
 */
using UnityEngine;

[System.Serializable]
public class EmptyCube : MonoBehaviour 
{
	private bool lCompare;
	private bool rCompare;
	private int sideScore;
	private int lCubeColor;
	private int rCubeColor;
	public EmptyCube()
	{
		lCompare = true;
		rCompare = true;
	}
	public virtual void Awake()
	{
		transform.position = new Vector2(-6, -3);
	}
	public virtual int SideScore
	{
		get
		{
			return sideScore;
		}
		set
		{
			sideScore = value;
		}
	}
	public virtual int LCubeColor
	{
		get
		{
			return lCubeColor;
		}
		set
		{
			lCubeColor = value;
		}
	}
	public virtual int RCubeColor
	{
		get
		{
			return rCubeColor;
		}
		set
		{
			rCubeColor = value;
		}
	}
	public virtual bool LCompare
	{
		get
		{
			return lCompare;
		}
		// Only false is stored, so assigning true is ignored and a cleared flag stays false until
		// ResetEmptyCube.
		set
		{
			if (value == false)
				lCompare = value;
		}
	}
	public virtual bool RCompare
	{
		get
		{
			return rCompare;
		}
		set
		{
			if (value == false)
				rCompare = value;
		}
	}
	public virtual void ResetEmptyCube()
	{
		Debug.Log("Reset");
		lCompare = true;
		rCompare = true;
		sideScore = 0;
	}
}
