/*
 * Lists path side checks, with NO_CHECK as the zero default.
 */
using UnityEngine;

public enum PathSide
{
    NO_CHECK = 0x0,
    BOTH = 0x1,
    LEFT = 0x2,
    RIGHT = 0x3
}
