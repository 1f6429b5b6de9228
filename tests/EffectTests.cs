/*
 * Checks the effects that puzzle events produce: each test builds events with Event, a name then
 * key and value pairs, passes them to Push and inspects what Effects returns for a name. Timed
 * checks advance with Run, so they rest on how long each effect lasts. One shared piece at (280,
 * 1096) is used throughout, and (-40, -177) is where effects made at it are expected.
 */
using System.Linq;
using Boo.Lang;
using UnityEngine;
using Xunit;

public class EffectTests : Scene
{
    private readonly Piece piece = new Piece { piecePosition = new Vector3(280, 1096), targetPosition = new Vector3(300, 1000), zipCount = 2 };

    /// <summary>
    /// An explosion-mode BrokePiece event at the shared piece, with zip count 2 as on the piece and
    /// the given side effects listed under side_effects.
    /// </summary>
    private Hash BrokePiece(int colorIndex, params Hash[] sideEffects)
    {
        List<Hash> list = new List<Hash>();
        list.AddRange(sideEffects);
        return Event("BrokePiece", "position", piece.piecePosition, "origin", piece, "mode", "explosion", "color_index", colorIndex, "zip_count", 2, "texture", "red", "side_effects", list);
    }

    [Fact]
    public void BrokePieceInExplosionModeMakesSmokeAndExplosionAtThePiece()
    {
        Push(BrokePiece(1));

        Assert.Equal(new Vector3(-40, -177), Effects("BrokenSmoke").Single().transform.localPosition);
        Assert.Equal(new Vector3(-40, -177), Effects("Explosion").Single().transform.localPosition);

        // Zip mode adds a second smoke but no explosion, so only explosion mode makes one.
        Hash zipped = BrokePiece(1);
        zipped["mode"] = "zip";
        Push(zipped);
        Assert.Equal(2, Effects("BrokenSmoke").Length);
        Assert.Single(Effects("Explosion"));
    }

    [Fact]
    public void BrokePieceSideEffectsSendParticlesAndSlimesThatLeaveWhenDone()
    {
        Push(Event("MonsterNew", "monster", new Monster { name = "cyclops" }, "hp", 900),
            BrokePiece(1, Event("Stacked", "old_score", 100, "score", 700, "all", 4), Event("ExpAdded"), Event("MonsterDamage")));

        // 600 gained, half of the zip: 300, three particles of the hundreds digit.
        Assert.Equal(3, Effects("PieceParticle").Length);
        PieceSlime[] slimes = Effects("PieceSlime").Select(g => g.GetComponent<PieceSlime>()).ToArray();
        // Slimes follow side-effect order: the ExpAdded one ends at slot 0's exp meter, the
        // MonsterDamage one at the monster.
        Assert.Equal(layer.exp_meter_position_of(0), slimes[0].to());
        Assert.Equal(layer.monster_position(), slimes[1].to());
        // Within three seconds every particle and slime has removed itself.
        Run(3);
        Assert.Equal(0, ChildCount());
    }

    [Fact]
    public void ExpSlimeGoesToTheFixedPointWithoutAUnitSlot()
    {
        Push(BrokePiece(0, Event("ExpAdded")), BrokePiece(4, Event("ExpAdded")));

        // Colour indexes 0 and 4 have no unit slot, so both slimes end at (0, 60).
        Assert.All(Effects("PieceSlime"), g => Assert.Equal(new Vector3(0, 60), g.GetComponent<PieceSlime>().to()));
    }

    [Fact]
    public void OnlyOneSlimeFliesToADeadMonsterUntilTheNextOne()
    {
        Push(Event("MonsterDead", "monster", new Monster { name = "cyclops" }, "stage", 3));
        Push(BrokePiece(1, Event("MonsterDamage")), BrokePiece(1, Event("MonsterDamage")));
        // After the death two damage events make one slime; the new monster lets the next one fly,
        // giving two.
        Assert.Single(Effects("PieceSlime"));

        Push(Event("MonsterNew", "monster", new Monster { name = "minotaur" }, "hp", 900), BrokePiece(1, Event("MonsterDamage")));
        Assert.Equal(2, Effects("PieceSlime").Length);
    }

    [Fact]
    public void SwordStackSendsParticlesFromEachUnitWithAtk()
    {
        Push(Event("Stacked", "num", 3, "position", piece.piecePosition, "is_sword", true, "old_score", 0, "score", 90));

        // 90 over atk 3 leaves 60 for 2 points: zeus (atk 2) 60, hera (atk 1) 30, athena (atk 3) 90.
        Assert.Equal(18, Effects("SwordParticle").Length);
        // The popup shows the num field, 3, not the score 90.
        Assert.Equal("3 stack", Text(Effects("ScoreDisplay").Single()));
    }

    [Fact]
    public void PlainStackShowsOnlyThePopup()
    {
        Push(Event("Stacked", "num", 12, "position", piece.piecePosition));

        Assert.Empty(Effects("SwordParticle"));
        Assert.Equal("12 stack", Text(Effects("ScoreDisplay").Single()));
    }

    [Fact]
    public void ExpAddedShowsThePopupAndPlaysItsSound()
    {
        Push(Event("ExpAdded", "exp", 2500, "position", piece.piecePosition));

        Assert.Equal("2500 exp", Text(Effects("ScoreDisplay").Single()));
        Assert.Equal(new[] { "unit_exp_add" }, AudioSource.played);
    }

    [Fact]
    public void MonsterDamageHitsTheHeaderLaterAndTheHealWaitsForIt()
    {
        Push(Event("MonsterNew", "monster", new Monster { name = "cyclops" }, "hp", 12000));
        Push(Event("MonsterDamage", "damage", 5000, "position", piece.piecePosition, "hp", 7000, "has_heal", true), Event("MonsterHeal"));

        Assert.Equal("5000 damage", Text(Effects("ScoreDisplay").Single()));
        // The header's damagedHp takes 7000 at once while hp keeps showing 12000 until the hit
        // lands.
        Assert.Equal(7000, header.damagedHp);
        Assert.Equal(12000, header.hp);
        // After 0.85 s the hit has landed: hp is 7000, with two attack smokes and one monster
        // smoke.
        Run(0.85f);
        Assert.Equal(7000, header.hp);
        Assert.Equal(2, Effects("AttackSmoke").Length);
        Assert.Single(Effects("BrokenMonsterSmoke"));
        // At 1.7 s in all the heal is still waiting; by 1.9 s it has restored 12000.
        Run(0.85f);
        Assert.Equal(7000, header.hp);
        Run(0.2f);
        Assert.Equal(12000, header.hp);
    }

    [Fact]
    public void TurnOverOnANewMonsterKeepsItsHp()
    {
        Push(Event("MonsterNew", "monster", new Monster { name = "cyclops" }, "hp", 15000));
        Push(Event("MonsterDamage", "damage", 3000, "position", piece.piecePosition, "hp", 12000, "has_heal", false));
        Run(0.85f);
        Push(Event("TurnOver"));
        Run(1.9f);
        // TurnOver keeps the damaged 12000 rather than the monster's starting 15000.
        Assert.Equal(12000, header.hp);

        Push(Event("MonsterNew", "monster", new Monster { name = "minotaur" }, "hp", 30000), Event("TurnOver"));
        // A new monster's 30000 shows at once, with no frames run.
        Assert.Equal(30000, header.hp);
    }

    [Fact]
    public void LostWarningPutsABalloonOnEachPieceUntilTheEnd()
    {
        List pieces = new List { piece, new Piece { piecePosition = new Vector3(600, 500) } };
        Push(Event("LostWarning", "pieces", pieces));

        GameObject[] balloons = Effects("Balloon");
        // The first balloon sits 50 above the effect point for this piece: -127 against -177.
        Assert.Equal(new Vector3(-40, -127), balloons[0].transform.localPosition);
        // At x 280 the balloon stops at 100 and its arrows move over to point at the piece.
        Assert.Equal(new Vector3(100, 469), balloons[1].transform.localPosition);
        // Held at x 100, the arrow moves to 180 and its shadow to 176, four to its left.
        Assert.Equal(180, balloons[1].transform.Find("Arrow").localPosition.x);
        Assert.Equal(176, balloons[1].transform.Find("ShadowArrow").localPosition.x);
        Push(Event("LostWarningEnd"));
        Run(0.5f);
        Assert.Empty(Effects("Balloon"));
    }

    [Fact]
    public void UnitFactorsShowEachFilledSlotsAtk()
    {
        Player.units[1] = null;
        // With slot 1 emptied, only the two filled slots show factors, x2 and x3.
        layer.display_unit_factors(piece.piecePosition);

        Assert.Equal(new[] { "x2", "x3" }, Effects("UnitFactor").Select(Text));
    }

    [Fact]
    public void StackedPieceSlimeFliesToItsPiece()
    {
        layer.make_stacked_piece_slime(Event(null, "position", new Vector3(100, 100), "origin", piece, "color_index", 2));

        // The slime ends at its piece's own point, the same (-40, -177) as the smoke.
        Assert.Equal(new Vector3(-40, -177), Effects("PieceSlime").Single().GetComponent<PieceSlime>().to());
    }
}
