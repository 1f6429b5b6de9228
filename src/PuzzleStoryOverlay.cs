using Boo.Lang;

/// <summary>
/// Each setter keeps its value and returns the overlay, so that they chain.
/// </summary>
[System.Serializable]
public class PuzzleStoryOverlay : PuzzleOverlayBase
{
    public string storyName;
    public List images;

    public PuzzleStoryOverlay StoryName(string value)
    {
        storyName = value;
        return this;
    }

    public PuzzleStoryOverlay Images(List value)
    {
        images = value;
        return this;
    }
}
