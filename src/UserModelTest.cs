using System;

/// <summary>
/// The part of the saved user profile that the rate-us prompt writes.
/// </summary>
[Serializable]
public class UserModelTest
{
    /// <summary>1 once the player has rated the game.</summary>
    public int isRated;
}
