/*
 * Plain serializable data: two positions and a count.
 */
using UnityEngine;

[System.Serializable]
public class Piece
{
    public Vector3 piecePosition;
    public Vector3 targetPosition;
    public int zipCount;
}
