/// <summary>
/// Each setter keeps its value and returns the overlay, so that they chain.
/// </summary>
[System.Serializable]
public class PuzzleCongratulationsOverlay : PuzzleOverlayBase
{
    public int stageNumber;
    public Monster monster;

    public PuzzleCongratulationsOverlay StageNumber(int value)
    {
        stageNumber = value;
        return this;
    }

    public PuzzleCongratulationsOverlay Monster(Monster value)
    {
        monster = value;
        return this;
    }
}
