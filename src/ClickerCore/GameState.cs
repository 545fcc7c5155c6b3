/*
 * Serializable enum of eight game states, implicitly numbered from zero in order.
 */
using UnityEngine;

namespace ClickerCore {
	[System.Serializable]
	public enum GameState {
		PLAY,
		PAUSE,
		PRE_FIGHT,
		FIGHT,
		ON_GUI,
        DOUBLE_COINS,
		AD,
		QUEST
    }
}
