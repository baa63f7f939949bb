/*
 * Holds five public true-or-false flags, all false until something sets them.
 */
using UnityEngine;

public class BaoshiManager : MonoBehaviour
{
    public bool Hongbaoshi = false;
    public bool Lanbaoshi = false;
    public bool Qingbaoshi = false;
    public bool Huangbaoshi = false;
    public bool Chengbaoshi = false;
}
