using UnityEngine;

/// <summary>
/// Shows one cell for each slot of Player.units, side by side.
/// </summary>
[System.Serializable]
public class UnitLayer : MenuMonoBehaviour
{
    public System.Collections.Generic.List<UnitCell> cells = new System.Collections.Generic.List<UnitCell>();

    public void Start()
    {
        GameObject prefab = (GameObject)Resources.Load("menu/prefab/UnitCell");
        for (int i = 0; i < Player.units.Length; i++)
        {
            GameObject g = (GameObject)Instantiate(prefab);
            g.transform.parent = transform;
            g.transform.localPosition = new Vector3(-200 + 200 * i, 0);
            UnitCell cell = g.GetComponent<UnitCell>();
            cell.unit = Player.units[i];
            cells.Add(cell);
        }
    }

    public int numCells
    {
        get { return cells.Count; }
    }

    public UnitCell cellAt(int i)
    {
        return cells[i];
    }

    /// <summary>
    /// The slot of the unit, or -1 when no cell holds it.
    /// </summary>
    public int indexOf(Unit unit)
    {
        return cells.FindIndex(c => c.unit != null && c.unit == unit);
    }

    /// <summary>
    /// The cell shows that its unit invoked a skill; spent is false when the skill was set off
    /// for it, as the love bomb does, rather than paid from the cell.
    /// </summary>
    public void NotifyUnitInvokedSkill(int i, bool spent = true)
    {
        UnitCell cell = cells[i];
        cell.invokedSkills++;
        cell.skillSpent |= spent;
        GameObject image = GetChild(cell.gameObject, "UnitImage");
        image.transform.localScale = Vector3.one * 1.3f;
        EaseOutBack(TweenS(image, 0.3f, 1));
    }
}
