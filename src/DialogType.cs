/*
 * The situations the mascot speaks about; DialogsController keys its lines by them.
 */
using UnityEngine;
using System;

[Serializable]
public enum DialogType
{
    None,
    GeneralOpening,
    Fighting,
    Opponents,
    NotBuilded,
    Tappers,
    Soldiers,
    Gym,
    Achievements,
    Fireman,
    Townhall,
    DoubleCoins
}
