using UnityEngine;

/// <summary>
/// Each setter keeps its value and returns the overlay, so that they chain.
/// </summary>
[System.Serializable]
public class PuzzleNewWeaponOverlay : PuzzleOverlayBase
{
    public string weaponName;
    public int weaponGrade;
    public UnitMaster master;
    public Vector3 firstPosition;

    public PuzzleNewWeaponOverlay WeaponName(string value)
    {
        weaponName = value;
        return this;
    }

    public PuzzleNewWeaponOverlay WeaponGrade(int value)
    {
        weaponGrade = value;
        return this;
    }

    public PuzzleNewWeaponOverlay Master(UnitMaster value)
    {
        master = value;
        return this;
    }

    public PuzzleNewWeaponOverlay FirstPosition(Vector3 value)
    {
        firstPosition = value;
        return this;
    }
}
