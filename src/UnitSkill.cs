using Boo.Lang;

public static class UnitSkill
{
    /// <summary>
    /// A unit has a skill when its master row has a skill cost.
    /// </summary>
    public static bool IsActive(Unit unit)
    {
        Hash row = GameEnv.masterUnits[unit.name] as Hash;
        return row != null && row["skill_cost"] != null;
    }

    /// <summary>
    /// Pays the cost, marks the skill used and hands it to the puzzle.
    /// </summary>
    public static void Use(Unit unit)
    {
        Player.totalLightning -= unit.master.skillCost;
        unit.canUseSkill = false;
        PuzzleEvent.Request("UseSkill", "unit", unit);
    }
}
