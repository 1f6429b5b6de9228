/*
 * Lists the states a piece can be in, numbered explicitly from 0 for UnInitialized to 12 for
 * Destroyed.
 */
using System;

[System.Serializable]
public enum PieceMode
{
    UnInitialized = 0,
    Idle = 1,
    Touching = 2,
    PreZipping = 3,
    Zipped = 4,
    Damaged = 5,
    Matched = 6,
    Deleting = 7,
    DelayedDeleting = 8,
    ChangingColor = 9,
    UpdatingZipCount = 10,
    BeforeDestroy = 11,
    Destroyed = 12,
}
