/*
 * Static player state read and set across the scene; RequestDownloadOlym pushes its event onto the
 * same queue the puzzle's events use.
 */
using Boo.Lang;

public static class Player
{
    public static int atk = 1;
    public static Unit[] units = new Unit[3];
    public static bool isPausing;
    public static bool isStoryMode;
    public static int stage;
    public static int totalLightning;
    public static long highNumber;
    public static long highScore;

    public static void RequestDownloadOlym()
    {
        Hash e = new Hash();
        e["name"] = "RequestDownloadOlym";
        PuzzleEvent.Push(e);
    }
}
