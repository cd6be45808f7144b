/*
 * Labels for on-screen items such as scores, buttons, chest and health bar.
 */
using UnityEngine;

public enum ItemType {
	HighScore,
	HighCoinStreak,
	PreviousScore,
	Logo,
	RestartButton,
	TreasureChest,
	SoundToggles,
	HealthBar,
	PlayPauseButton
}
