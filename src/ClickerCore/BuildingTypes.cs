/*
 * Serializable enum of eight building kinds, numbered implicitly from zero in declaration order.
 */
using UnityEngine;

namespace ClickerCore {
    [System.Serializable]
    public enum BuildingTypes {
        GENERAL,
        SOLDIERS_RESEARCH,
        GENERAL_RESEARCH,
        QUEST,
        ACHIEVEMENTS,
        CASTLE,
        BLESSED,
        PRESTIGE
    }
}
