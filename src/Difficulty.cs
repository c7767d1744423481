/*
 * Two difficulty levels, easy and hard, held as an enum.
 */
using UnityEngine;

public enum Difficulty
{
    easy,
    hard
}
