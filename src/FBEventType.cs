/// <summary>
/// Game event kinds, from game start to session duration; declaration order fixes each value.
/// </summary>
public enum FBEventType
{
  GameStarted,
  DragonDeath,
  InterstitialShown,
  InterstitialClicked,
  CoinCollected,
  PowerupReceived,
  PowerdownReceived,
  ItemUnlocked,
  SessionDuration,
};
