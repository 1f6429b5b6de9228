using UnityEngine;

/// <summary>
/// One unit slot under the puzzle.
/// </summary>
[System.Serializable]
public class UnitCell : MenuMonoBehaviour
{
    public Unit unit;
    public int invokedSkills;
    public bool skillSpent;
}
