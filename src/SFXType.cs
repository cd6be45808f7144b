/*
 * Names each sound effect passed to SoundFXManager.playSound; the callers here use ItemUnlock,
 * ItemSelect and AccessDenied.
 */
using UnityEngine;

public enum SFXType {
	AccessDenied,
	Coin,
	Death,
	StartGame,
	HealthWarning,
	HealthWarningRush,
	PlayPause,
	PowerDown,
	PowerUp,
	PowerWarning,
	WallBounce,
	WingFlap1,
	WingFlap2,
	WingFlap3,
	WingFlap4,
	WingFlap5,
	WingFlap6,
	CoinMultiplierEx2,
	CoinMultiplierEx4,
	HighScore,
	DragonBounce,
	ItemSelect,
	ItemUnlock,
	ChestClose,
	ChestOpen,
}
