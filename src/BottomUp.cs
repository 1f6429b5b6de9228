/// <summary>
/// The UP button under the puzzle.
/// </summary>
[System.Serializable]
public class BottomUp : MenuMonoBehaviour
{
    /// <summary>
    /// Fades the button in from clear to draw the eye to it.
    /// </summary>
    public void Blink()
    {
        EaseInOutSine(FromA(TweenA(gameObject, 0.3f, 1), 0));
    }
}
