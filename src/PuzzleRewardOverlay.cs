/// <summary>
/// Each setter keeps its value and returns the overlay, so that they chain.
/// </summary>
[System.Serializable]
public class PuzzleRewardOverlay : PuzzleOverlayBase
{
    public string titleName;
    public string messageString;
    public int amount;

    public PuzzleRewardOverlay TitleName(string value)
    {
        titleName = value;
        return this;
    }

    public PuzzleRewardOverlay MessageString(string value)
    {
        messageString = value;
        return this;
    }

    public PuzzleRewardOverlay Amount(int value)
    {
        amount = value;
        return this;
    }
}
