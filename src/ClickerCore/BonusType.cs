/*
 * Serializable enum of six bonus sources; ALL is last, numbered five.
 */
using UnityEngine;

namespace ClickerCore {
    [System.Serializable]
    public enum BonusType {
        GENERAL_RESEARCH,
        MERCHANT,
        ACHIEVEMENT,
        PALACE,
        PRESTIGE,
        ALL

    }

}
