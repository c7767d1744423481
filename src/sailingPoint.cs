/*
 * Five points of sail, from running downwind to in irons.
 */
using UnityEngine;

public enum sailingPoint
{
    running,
    broadReach,
    beamReach,
    closeReach,
    irons
}
