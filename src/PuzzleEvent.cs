using System.Collections.Generic;
using Boo.Lang;

/// <summary>
/// The queue between the puzzle and the effect layer: the puzzle pushes its events, the layer
/// shifts them off; requests go the other way, for the puzzle to take.
/// </summary>
public static class PuzzleEvent
{
    private static readonly Queue<Hash> events = new Queue<Hash>();
    private static readonly Queue<Hash> requests = new Queue<Hash>();

    public static void Push(Hash e)
    {
        events.Enqueue(e);
    }

    /// <summary>
    /// The next event, or null when there is none.
    /// </summary>
    public static Hash Shift()
    {
        return events.Count > 0 ? events.Dequeue() : null;
    }

    /// <summary>
    /// Hands a lightning shot ("damage" or "cancel") to the puzzle.
    /// </summary>
    public static void ShotLightning(string type)
    {
        Request("ShotLightning", "type", type);
    }

    public static void Request(string name, string key, object value)
    {
        Hash request = new Hash();
        request["name"] = name;
        request[key] = value;
        requests.Enqueue(request);
    }

    /// <summary>
    /// What the puzzle takes: the next request, or null when there is none.
    /// </summary>
    public static Hash TakeRequest()
    {
        return requests.Count > 0 ? requests.Dequeue() : null;
    }

    public static void Clear()
    {
        events.Clear();
        requests.Clear();
    }
}
