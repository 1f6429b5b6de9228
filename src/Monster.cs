/// <summary>
/// Plain serializable data: two strings and a turn count.
/// </summary>
[System.Serializable]
public class Monster
{
    public string name;
    public string leaderBoardId;
    public int totalTurn;
}
