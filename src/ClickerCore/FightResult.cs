/*
 * Serializable enum of three fight outcomes, numbered zero to two in order.
 */
using UnityEngine;

namespace ClickerCore {
    [System.Serializable]
    public enum FightResult {
        TIME_OVER,
        VICTORY,
        FIGTING
    }
}
