/// <summary>
/// The button that uses a unit's skill, showing its cost.
/// </summary>
[System.Serializable]
public class UseSkillConfirm : MenuMonoBehaviour
{
    public void Lightning(int n)
    {
        GetChild(gameObject, "Label").GetComponent<UILabel>().text = n.ToString();
    }
}
