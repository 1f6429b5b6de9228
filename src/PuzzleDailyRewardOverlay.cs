/// <summary>
/// Each setter keeps its value and returns the overlay, so that they chain.
/// </summary>
[System.Serializable]
public class PuzzleDailyRewardOverlay : PuzzleOverlayBase
{
    public int oldValue;
    public int amount;

    public PuzzleDailyRewardOverlay OldValue(int value)
    {
        oldValue = value;
        return this;
    }

    public PuzzleDailyRewardOverlay Amount(int value)
    {
        amount = value;
        return this;
    }
}
