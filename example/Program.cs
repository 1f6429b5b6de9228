// The start: does the engine's part and no more. It builds the scene, signs the local user in,
// gives the player three units, then plays a short scripted session as the puzzle and a player
// would, printing after each step what the scene shows and what the stand-ins received.
using System;
using System.Linq;
using Boo.Lang;
using FiveRocksUnity;
using UnityEngine;

/// <summary>
/// Drives a scripted session: each Push only enqueues an event on PuzzleEvent, and the scene reacts
/// when a later Step runs the engine, so each printout covers everything queued since the previous
/// Step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // These objects must exist before anything looks them up by name: the lines below,
        // GetPuzzleController and the overlay presenters all use GameObject.Find with these exact
        // names.
        foreach (string root in new[] { "PuzzleEffectLayer", "Header", "UnitLayer", "BottomUp", "PuzzleController", "OverlayLayer", "PuzzleOverlayLayer" })
        {
            new GameObject(root);
        }
        GameObject.Find("PuzzleEffectLayer").AddComponent<PuzzleEffectLayer>();
        GameObject header = GameObject.Find("Header");
        header.transform.localPosition = new Vector3(139, 404);
        header.AddComponent<Header>();
        header.AddComponent<HighScoreTitle>();
        GameObject.Find("UnitLayer").transform.localPosition = new Vector3(0, -420);
        GameObject.Find("UnitLayer").AddComponent<UnitLayer>();
        GameObject bottomUp = GameObject.Find("BottomUp");
        bottomUp.transform.localPosition = new Vector3(60, -256);
        bottomUp.AddComponent<UIWidget>();
        bottomUp.AddComponent<MenuButton>();
        bottomUp.AddComponent<BottomUp>();
        GameObject.Find("PuzzleController").AddComponent<PuzzleController>();
        Social.localUser.Authenticate(success => Console.WriteLine("signed in: " + success));
        // Only the first two units set canUseSkill; the skill menu pushed later opens on units[0].
        Player.units = new[] {
            new Unit { name = "zeus", atk = 2, canUseSkill = true },
            new Unit { name = "hera", atk = 1, canUseSkill = true },
            new Unit { name = "athena", atk = 3 },
        };
        Player.atk = 3;
        Player.stage = 3;
        Player.totalLightning = 5;
        Player.highScore = 12000;
        Step("the scene", 0.1f);

        Push(Event("MonsterNew", "monster", new Monster { name = "cyclops" }, "hp", 12000));
        Piece piece = new Piece { piecePosition = new Vector3(280, 1096), targetPosition = new Vector3(280, 1000), zipCount = 2 };
        // "side_effects" nests further hashes built by Event, so this one broken piece also
        // carries a stack, an exp gain and a damage.
        Push(Event("BrokePiece", "position", piece.piecePosition, "origin", piece, "mode", "explosion", "color_index", 1, "zip_count", 2, "texture", "piece_red",
            "side_effects", new List<Hash> { Event("Stacked", "old_score", 100, "score", 700, "all", 4), Event("ExpAdded"), Event("MonsterDamage") }));
        Step("a broken piece, with a stack, exp and damage", 0.2f);
        Push(Event("Stacked", "num", 3, "position", piece.piecePosition, "is_sword", true, "old_score", 0, "score", 90));
        Push(Event("ExpAdded", "exp", 2500, "position", piece.piecePosition));
        Step("a sword stack and exp", 0.2f);
        Push(Event("MonsterDamage", "damage", 5000, "position", piece.piecePosition, "hp", 7000, "has_heal", true));
        Push(Event("MonsterHeal"));
        Step("a monster damage: the header takes it 0.8 s later", 1f);
        Step("the heal, 1.8 s after the damage", 1f);

        Monster monster = new Monster { name = "cyclops", leaderBoardId = "STAGE_3_TURNS", totalTurn = 11 };
        // Event(null, ...) gives the result hash a null "name"; only its "item" and "name" pairs
        // carry data.
        Push(Event("MonsterDead", "monster", monster, "stage", 3, "result", Event(null, "item", "unit", "name", "hera")));
        Push(Event("RequestReview"));
        Step("the monster is beaten", 3f);
        // Close acts on the first overlay found across the roots, so these three calls close
        // overlays in that search order, with the engine run for 0.2 s between them.
        Close("the congratulations closed");
        Close("the new unit closed");
        Close("the review closed");
        Push(Event("MonsterNew", "monster", new Monster { name = "minotaur" }, "hp", 20000));
        Step("a new monster", 0.1f);

        // The lambda is cast to VoidAction because a lambda has no type of its own and cannot be
        // passed as a params object element.
        Push(Event("SkillMenu", "unit", Player.units[0], "slot", 0, "lightning", 3, "info", (CompilerGenerated.VoidAction)(() => Console.WriteLine("(the unit's detail)"))));
        Step("the skill menu", 0.5f);
        Tap("UseSkillConfirm", "the skill used", 0.5f);
        Push(Event("LightningMenu", "position", new Vector3(400, 600), "is_box", false));
        Step("the lightning menu", 0.5f);
        Tap("LightningDelete", "Destroy tapped", 0.5f);
        Push(Event("Lightning", "lightning", 2, "position", new Vector3(400, 600), "color_index", 2, "is_box", false));
        Step("a lightning shot", 0.5f);
        Push(Event("Reward", "date", "2026-12-14", "old_value", 4, "lightning", 3));
        Step("the daily reward", 0.1f);
        Close("the daily reward closed");
        Close("the Olym overlay closed");
        Step("the end, once the effects are done", 3f);
    }

    /// <summary>
    /// Pairs alternate key and value, so their count must be even or pairs[i + 1] throws; e.g.
    /// Event("Stacked", "num", 3) gives {name: "Stacked", num: 3}, and a "name" key among the pairs
    /// would overwrite the first argument.
    /// </summary>
    private static Hash Event(string name, params object[] pairs)
    {
        Hash e = new Hash();
        e["name"] = name;
        for (int i = 0; i < pairs.Length; i += 2)
        {
            e[pairs[i]] = pairs[i + 1];
        }
        return e;
    }

    private static void Push(Hash e)
    {
        PuzzleEvent.Push(e);
    }

    private static void Tap(string button, string what, float seconds)
    {
        // Click runs the handler only while touchEnabled is true and a handler is set, so a tap
        // can do nothing.
        GameObject.Find(button).GetComponent<MenuButton>().Click();
        Step(what, seconds);
    }

    private static void Close(string what)
    {
        // First throws InvalidOperationException when no overlay is present, so each Close needs
        // an open overlay.
        EngineLoop.Roots().SelectMany(r => r.GetComponentsInChildren<OverlayBase>()).First().Close();
        Step(what, 0.2f);
    }

    /// <summary>
    /// Runs the engine, prints the object tree, then drains the three record lists and the request
    /// queue, so the next Step prints only what is new.
    /// </summary>
    private static void Step(string what, float seconds)
    {
        EngineLoop.Run(seconds);
        Console.WriteLine("== " + what + " (t = " + Time.time.ToString("F2") + " s)");
        foreach (GameObject root in EngineLoop.Roots())
        {
            Show(root.transform, "");
        }
        Received("sound", AudioSource.played);
        Received("analytics", FiveRocks.tracked);
        Received("leaderboard", Social.reports);
        Hash request;
        while ((request = PuzzleEvent.TakeRequest()) != null)
        {
            // A request without a "type" must carry a Unit under "unit", or the cast gives a null
            // and the name look-up fails.
            Console.WriteLine("  to the puzzle: " + request["name"] + " " + (request["type"] ?? ((Unit)request["unit"]).name));
        }
    }

    /// <summary>
    /// Prints one line for each object, or for each kind of childless object with its count.
    /// </summary>
    private static void Show(Transform t, string indent)
    {
        string line = indent + t.gameObject.name + " " + t.localPosition;
        UILabel label = t.gameObject.GetComponent<UILabel>();
        if (label != null && label.text != null)
        {
            line += " \"" + label.text + "\"";
        }
        foreach (Component c in new Component[] { t.gameObject.GetComponent<OverlayBase>(), t.gameObject.GetComponent<Header>(), t.gameObject.GetComponent<UnitCell>(), t.gameObject.GetComponent<HighScoreTitle>() }.Where(c => c != null))
        {
            // Only public fields declared in the component's own assembly, minus OverlayBase's,
            // are printed, so closeHandler and fields inherited from the engine's classes are left
            // out.
            line += " {" + string.Join(", ", c.GetType().GetFields().Where(f => f.DeclaringType != typeof(OverlayBase) && f.DeclaringType.Assembly == c.GetType().Assembly).Select(f => f.Name + "=" + Describe(f.GetValue(c)))) + "}";
        }
        Console.WriteLine(line);
        // Children are grouped by name in order of first appearance; e.g. ten children named
        // BrokenPiece print as one "BrokenPiece x10" line, while a group of three or fewer is
        // shown object by object.
        foreach (var group in t.Cast<Transform>().GroupBy(c => c.gameObject.name))
        {
            if (group.Count() > 3)
            {
                Console.WriteLine(indent + "  " + group.Key + " x" + group.Count());
                continue;
            }
            foreach (Transform child in group)
            {
                Show(child, indent + "  ");
            }
        }
    }

    private static string Describe(object value)
    {
        if (value is Monster)
        {
            return ((Monster)value).name;
        }
        if (value is UnitMaster)
        {
            return ((UnitMaster)value).name;
        }
        if (value is Unit)
        {
            return ((Unit)value).name;
        }
        // A string is itself enumerable, so it is excluded here to print as text and not as a list
        // of characters; other collections print their items through Describe recursively.
        if (value is System.Collections.IEnumerable && !(value is string))
        {
            return "[" + string.Join(", ", ((System.Collections.IEnumerable)value).Cast<object>().Select(Describe)) + "]";
        }
        return value == null ? "null" : value.ToString();
    }

    private static void Received(string standIn, System.Collections.Generic.List<string> records)
    {
        foreach (string record in records)
        {
            Console.WriteLine("  " + standIn + ": " + record);
        }
        // Clearing the caller's list makes each record print only once.
        records.Clear();
    }
}
