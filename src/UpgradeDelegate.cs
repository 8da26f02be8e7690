/// <summary>
/// Called when the bullet amount is upgraded during a battle.
/// </summary>
public delegate void UpgradeDelegate();
