/*
 * Keeps the colours of a piece's left and right small cubes and, for each of four rotation states,
 * a table of four numbers for each side. ChangeCubeIndex steps the state through 0, 1, 2, 3 and
 * back to 0, ResetCubeIndex returns it to 0, and LIndexs and RIndexs return the table for the
 * current state.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class ParkingCube : MonoBehaviour
{
    public SpriteRenderer parkingLSmallCube;
    public SpriteRenderer parkingRSmallCube;
    private int lIndex;
    private int rIndex;
    private int currentAngleNum;
    private int lCubeColor;
    private int rCubeColor;
    private Dictionary<int, int[]> lIndexs;
    private Dictionary<int, int[]> rIndexs;

    /// <summary>
    /// The dictionaries are made in the constructor so Awake can fill them; reading LIndexs before
    /// Awake finds no key.
    /// </summary>
    public ParkingCube()
    {
        lIndexs = new Dictionary<int, int[]>();
        rIndexs = new Dictionary<int, int[]>();
    }

    public virtual void Awake()
    {
        lIndexs.Add(0, new [] { 0, -5, +5, -1 });
        lIndexs.Add(1, new [] { 0, -5, +1, -1 });
        lIndexs.Add(2, new [] { 1, -5, +1, +5 });
        lIndexs.Add(3, new [] { 6, +1, +5, -1 });
        // Each right table equals the left table two states on, so right state 0 matches left
        // state 2.
        rIndexs.Add(0, new [] { +1, -5, +1, +5 });
        rIndexs.Add(1, new [] { 6, +1, +5, -1 });
        rIndexs.Add(2, new [] { 0, -5, +5, -1 });
        rIndexs.Add(3, new [] { 0, -5, +1, -1 });
    }

    public virtual void Start()
    {
        ResetCubeIndex();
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

    public virtual int LIndex
    {
        get
        {
            return lIndex;
        }
    }

    public virtual int RIndex
    {
        get
        {
            return rIndex;
        }
    }

    public virtual int[] LIndexs
    {
        get
        {
            // Returns the stored array itself, so a caller's changes alter the table.
            return lIndexs[currentAngleNum];
        }
    }

    public virtual int[] RIndexs
    {
        get
        {
            return rIndexs[currentAngleNum];
        }
    }

    public virtual void ChangeCubeIndex()
    {
        currentAngleNum = currentAngleNum < 3 ? currentAngleNum + 1 : 0;
    }

    public virtual void ResetCubeIndex()
    {
        currentAngleNum = 0;
    }

    public virtual void Main()
    {
    }
}
