using Boo.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// A unit's row of the master data.
/// </summary>
[System.Serializable]
public class UnitMaster
{
    public string name;
    public int skillCost;

    public UnitMaster(string name)
    {
        this.name = name;
        Hash row = GameEnv.masterUnits[name] as Hash;
        if (row != null && row["skill_cost"] != null)
        {
            skillCost = RuntimeServices.UnboxInt32(row["skill_cost"]);
        }
    }
}
