/*
 * When a Cube-tagged collider enters, clears the parent's LCompare unless that cube's CubeColor is
 * -1.
 */
using UnityEngine;

[System.Serializable]
public class Lempty : MonoBehaviour
{
	public EmptyCube parent;
	public virtual void OnTriggerEnter2D( Collider2D other  )
	{
		if ( other.tag == "Cube" )
		{
			if ( (other.GetComponent( typeof(MatrixCube) ) as MatrixCube).CubeColor == -1 )
				parent.LCompare = true;
			else
				parent.LCompare = false;
		}
	}
}
