/*
 * Checks the cube that enters on one side of an EmptyCube, sets the parent's RCompare, and adds
 * GameData.scoreUnit to its SideScore on a colour match.
 */
using UnityEngine;
using System;
[System.Serializable]
public class Rside : MonoBehaviour
{
    public EmptyCube parent;

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        // The order matters: colour -1 passes without scoring, while colour 2, a match with the
        // parent's RCubeColor, or a parent colour of 2 passes and scores one unit.
        if (other.tag == "Cube")
            if (((MatrixCube)(other.GetComponent(typeof(MatrixCube)))).CubeColor == -1)
                parent.RCompare = true;
            else if (((MatrixCube)(other.GetComponent(typeof(MatrixCube)))).CubeColor == 2)
            {
                parent.RCompare = true;
                parent.SideScore = parent.SideScore + GameData.scoreUnit;
            }
            else if ((((MatrixCube)(other.GetComponent(typeof(MatrixCube)))).CubeColor == parent.RCubeColor) || parent.RCubeColor == 2)
            {
                parent.RCompare = true;
                parent.SideScore = parent.SideScore + GameData.scoreUnit;
            }
            else
                parent.RCompare = false;
    }

    public virtual void Main()
    {
    }
}
