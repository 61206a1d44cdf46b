/*
 * Checks each Cube-tagged collider that enters against the parent's LCubeColor, adding
 * GameData.scoreUnit to SideScore on a match and clearing LCompare on a mismatch.
 */
using UnityEngine;

[System.Serializable]
public class Lside : MonoBehaviour
{
	public EmptyCube parent;
	public virtual void OnTriggerEnter2D( Collider2D other  )
	{
		if ( other.tag == "Cube" )
		{
			// Color -1 neither scores nor clears, and color 2 on either the cube or the parent
			// matches any color.
			if ( (other.GetComponent( typeof(MatrixCube) ) as MatrixCube).CubeColor == -1 )
				parent.LCompare = true;
			else if ( (other.GetComponent( typeof(MatrixCube) ) as MatrixCube).CubeColor == 2 )
			{
				parent.LCompare = true;
				parent.SideScore = parent.SideScore + GameData.scoreUnit;
			}
			else if ( (other.GetComponent( typeof(MatrixCube) ) as MatrixCube).CubeColor == parent.LCubeColor || parent.LCubeColor == 2 )
			{
				parent.LCompare = true;
				parent.SideScore = parent.SideScore + GameData.scoreUnit;
			}
			else
				parent.LCompare = false;
		}
	}
}
