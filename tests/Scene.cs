using System.Linq;
using Boo.Lang;
using FiveRocksUnity;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the scene the game runs in, built anew, with the user signed in and
/// three units: zeus (atk 2, can use its skill), hera (atk 1) and athena (atk 3).
/// </summary>
public abstract class Scene
{
    protected readonly PuzzleEffectLayer layer;
    protected readonly Header header;
    protected readonly UnitLayer unitLayer;
    protected readonly GameObject bottomUp;

    protected Scene()
    {
        EngineLoop.Clear();
        PuzzleEvent.Clear();
        AudioSource.played.Clear();
        FiveRocks.tracked.Clear();
        Social.reports.Clear();
        Social.refusing = false;
        Social.localUser = new LocalUser();
        Social.localUser.Authenticate(success => { });
        HighScoreTitle.needsReload = false;
        Player.units = new[] { new Unit { name = "zeus", atk = 2, canUseSkill = true }, new Unit { name = "hera", atk = 1 }, new Unit { name = "athena", atk = 3 } };
        Player.atk = 3;
        Player.stage = 3;
        Player.totalLightning = 5;
        Player.isPausing = false;
        Player.isStoryMode = false;
        layer = new GameObject("PuzzleEffectLayer").AddComponent<PuzzleEffectLayer>();
        header = new GameObject("Header").AddComponent<Header>();
        header.transform.localPosition = new Vector3(139, 404);
        unitLayer = new GameObject("UnitLayer").AddComponent<UnitLayer>();
        unitLayer.transform.localPosition = new Vector3(0, -420);
        bottomUp = new GameObject("BottomUp");
        bottomUp.AddComponent<UIWidget>();
        bottomUp.AddComponent<MenuButton>();
        bottomUp.AddComponent<BottomUp>();
        new GameObject("PuzzleController").AddComponent<PuzzleController>();
        new GameObject("OverlayLayer");
        new GameObject("PuzzleOverlayLayer");
        EngineLoop.Step();
    }

    public static Hash Event(string name, params object[] pairs)
    {
        Hash e = new Hash();
        e["name"] = name;
        for (int i = 0; i < pairs.Length; i += 2)
        {
            e[pairs[i]] = pairs[i + 1];
        }
        return e;
    }

    /// <summary>
    /// Queues the events as the puzzle does, then plays a frame.
    /// </summary>
    protected static void Push(params Hash[] events)
    {
        foreach (Hash e in events)
        {
            PuzzleEvent.Push(e);
        }
        EngineLoop.Step();
    }

    protected static void Run(float seconds)
    {
        EngineLoop.Run(seconds);
    }

    /// <summary>
    /// The layer's children of that name.
    /// </summary>
    protected GameObject[] Effects(string name)
    {
        return layer.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToArray();
    }

    protected int ChildCount()
    {
        return layer.transform.Cast<Transform>().Count();
    }

    /// <summary>
    /// The overlay of that type that is open now, or null.
    /// </summary>
    protected static T Overlay<T>() where T : OverlayBase
    {
        return EngineLoop.Roots().SelectMany(r => r.GetComponentsInChildren<T>()).FirstOrDefault();
    }

    protected static void Tap(GameObject button)
    {
        button.GetComponent<MenuButton>().Click();
    }

    protected static string Text(GameObject g)
    {
        return (g.GetComponent<UILabel>() ?? g.transform.Find("Label").gameObject.GetComponent<UILabel>()).text;
    }
}
