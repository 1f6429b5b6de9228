using System.Linq;
using Boo.Lang;
using UnityEngine;
using Xunit;

public class EffectTests : Scene
{
    private readonly Piece piece = new Piece { piecePosition = new Vector3(280, 1096), targetPosition = new Vector3(300, 1000), zipCount = 2 };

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
    }
}
