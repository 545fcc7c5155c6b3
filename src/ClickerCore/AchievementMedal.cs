/*
 * An achievement's medal level; the tests read NONE as not won.
 */
using UnityEngine;

namespace ClickerCore {
    [System.Serializable]
    public enum AchievementMedal {
        NONE,
        BRONZE,
        SILVER,
        GOLD,
        OTHER
    }
}
