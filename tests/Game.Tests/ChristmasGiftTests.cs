// The Christmas gift pays 30 diamonds, 500 gold and 10 of each stone once taken, and is kept as taken.
using UnityEngine;
using Xunit;

public class ChristmasGiftTests : GameTest
{
    [Fact]
    public void TakingTheGiftPaysItAndMarksItTaken()
    {
        Boot();
        NewBehaviourScript gift = Stage.Make<NewBehaviourScript>("Gift");
        Assert.False(gift.IsChristmasGiftAcquired());
        gift.OnAcquireChristmasGift();
        Assert.True(gift.IsChristmasGiftAcquired());

        Restart();
        UserProfiles user = GameContext.Instance.GetUserProfiles();
        Assert.Equal(new[] { 30, 500, 10, 10, 10 }, new[] { user.diamond, user.gold, user.hpStone, user.dmgStone, user.effectStone });
        Assert.True(Stage.Make<NewBehaviourScript>("Gift").IsChristmasGiftAcquired());
        Assert.Empty(Exceptions);
    }
}
