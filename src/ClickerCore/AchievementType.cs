/*
 * Serializable enum of eight achievement categories, implicitly numbered zero through seven in
 * declaration order.
 */
using UnityEngine;

namespace ClickerCore {
    [System.Serializable]
    public enum AchievementType {
        AREA_CLEARED, 
        BUILDINGS_BUILDED,
        SOLDIERS_UPGRADE,
        GENERAL_UPGRADE,
        PRESTIGE,
        BUILDINGS_TAP_UPGRADE,
        BUILDINGS_IDLE_UPGRADE,
        QUESTS
    }
}
