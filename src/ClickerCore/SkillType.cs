/*
 * Serializable enum with two skill kinds: TAP is zero, IDLE is one.
 */
using UnityEngine;

namespace ClickerCore {
    [System.Serializable]
    public enum SkillType {
        TAP,IDLE
    }
}
