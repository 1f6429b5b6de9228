using UnityEngine;

/// <summary>
/// Each setter keeps its value and returns the overlay, so that they chain.
/// </summary>
[System.Serializable]
public class PuzzleNewUnitOverlay : PuzzleOverlayBase
{
    public UnitMaster master;
    public Vector3 firstPosition;

    public PuzzleNewUnitOverlay Master(UnitMaster value)
    {
        master = value;
        return this;
    }

    public PuzzleNewUnitOverlay FirstPosition(Vector3 value)
    {
        firstPosition = value;
        return this;
    }
}
