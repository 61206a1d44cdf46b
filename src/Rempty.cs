/*
 * When a Cube-tagged collider enters, sets the EmptyCube parent's RCompare to true if that cube's
 * colour is -1 and to false for any other colour; other tags change nothing.
 */
using UnityEngine;
using System;
[System.Serializable]
public class Rempty : MonoBehaviour
{
    public EmptyCube parent;

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Cube")
            if (((MatrixCube)(other.GetComponent(typeof(MatrixCube)))).CubeColor == -1)
                parent.RCompare = true;
            else
                parent.RCompare = false;
    }

    public virtual void Main()
    {
    }
}
