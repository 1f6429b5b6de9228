/*
 * A component holding one skill flag, true unless set otherwise.
 */
using UnityEngine;

[System.Serializable]
public class PuzzleController : MonoBehaviour
{
    public bool canUseSkill = true;
}
