/*
 * Eight compass points listed clockwise starting from north.
 */
using UnityEngine;

public enum Direction
{
    N,
    NE,
    E,
    SE,
    S,
    SW,
    W,
    NW
}
