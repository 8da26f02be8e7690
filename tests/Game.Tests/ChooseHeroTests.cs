// Choosing a hero on the character page: the arrows step through the heroes, the select button takes
// an unlocked one (its bullet, name and the saved choice) and a locked one offers only its purchase;
// the page's skills follow the hero shown, and a locked skill says so through its tip.
using UnityEngine;
using Xunit;

public class ChooseHeroTests : GameTest
{
    /// <summary>
    /// Boots the menu, sets curLevelIndex and optionally unlocks HUO_YAN before the character page
    /// opens, so the page reads both. The step lets the page's scripts run their Start.
    /// </summary>
    MainMenu OpenPage(int level, bool fire)
    {
        MainMenu menu = MainMenu.Open(Boot).StandHeroes();
        GameContext.Instance.GetUserProfiles().curLevelIndex = level;
        if (fire)
        {
            GameContext.Instance.UnlockChar(CharID.HUO_YAN);
        }
        menu.Bottom.character.button.onClick.Invoke();
        EngineHost.Step();
        return menu;
    }

    [Fact]
    public void TheArrowsAndSelectChooseAnUnlockedHeroAndShowItsSkills()
    {
        MainMenu menu = OpenPage(1, true);
        GameContext context = GameContext.Instance;
        // The page opens on the hero already chosen, so Selected shows. There is no left arrow on
        // the first hero.
        Assert.True(menu.Selected.activeSelf);
        Assert.False(menu.Roles.Left.gameObject.activeSelf);

        // One step right shows the hero OpenPage unlocked. Select appears, the passives switch
        // from child 0 to child 1, and the skill card takes sprite 1.
        menu.Roles.Right.onClick.Invoke();
        Assert.True(menu.Select.gameObject.activeSelf && !menu.Selected.activeSelf);
        Assert.True(menu.Passives.transform.GetChild(1).gameObject.activeSelf && !menu.Passives.transform.GetChild(0).gameObject.activeSelf);
        Assert.Same(menu.SkillCard.SpritesSource[1], menu.SkillCard.templateImage.sprite);
        Assert.Equal(Color.white, menu.SkillCard.neededCoin.color); // an open skill's cost is not greyed
        // Selecting writes the choice into the context (id, bullet, spine name), into the saved
        // profile as curBullet 1 and into the LastSelectRoleID pref, then swaps Select for
        // Selected.
        menu.Select.onClick.Invoke();
        Assert.Equal(CharID.HUO_YAN, context.curCharID);
        Assert.Same(context.fireBulletPrefab.GetComponent<BulletSkill>(), context.selectedBullet);
        Assert.Equal("Spine_hero_huoyan", context.GetHeroSpineName());
        Assert.Equal(1, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).curBullet);
        Assert.Equal(1, PlayerPrefs.GetInt("LastSelectRoleID"));
        Assert.True(menu.Selected.activeSelf && !menu.Select.gameObject.activeSelf);

        // The third hero is locked, so only Buy shows and the chosen hero stays HUO_YAN.
        menu.Roles.Right.onClick.Invoke();
        Assert.True(menu.Passives.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(menu.Select.gameObject.activeSelf || menu.Selected.activeSelf);
        Assert.True(menu.Buy.gameObject.activeSelf);
        Assert.Equal(CharID.HUO_YAN, context.curCharID);
        // On the last hero the right arrow and Buy are both hidden, and the skill card takes
        // sprite 3.
        menu.Roles.Right.onClick.Invoke();
        Assert.False(menu.Roles.Right.gameObject.activeSelf || menu.Buy.gameObject.activeSelf);
        Assert.Same(menu.SkillCard.SpritesSource[3], menu.SkillCard.templateImage.sprite);

        menu.CharToggle.isOn = true;
        Assert.True(menu.CharInfo.gameObject.activeSelf && menu.CharInfo.animator.GetBool("show"));
        menu.Tabs.Tab2Click();
        Assert.True(menu.Tabs.skillWindow2.activeSelf && !menu.Tabs.skillWindow1.activeSelf);
        // Clicking the skill item hands that item to the selected-skill panel.
        menu.SkillItem.OnClick();
        UpgradeSkillSelectedPanel selected = menu.Page.GetComponentInChildren<UpgradeSkillSelectedPanel>();
        Assert.Same(menu.SkillItem, selected.upgradeSkillItem);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ALockedSkillSaysSoThroughItsTipAndAnUnlockedOneOpensItsWindow()
    {
        // At level 1 both skills are locked, so each button only shows its tip and no upgrade
        // window opens.
        MainMenu menu = OpenPage(1, false);
        menu.Overload.skillButton.onClick.Invoke();
        Assert.Equal("[en] tip 11", menu.Tip());
        menu.Spell.skillButton.onClick.Invoke();
        Assert.Equal("[en] tip 12", menu.Tip());
        Assert.False(menu.Overload.upGradeSkillWindow.activeSelf || menu.Spell.upGradeSkillWindow.activeSelf);
        Assert.True(menu.Overload.lockImage.activeSelf);

        GameContext.Instance.GetUserProfiles().curLevelIndex = 4; // past the overload's level 3, not the spell's 6
        // The same clicks after the level change open the overload window but not the spell's, so
        // the lock is judged from curLevelIndex at click time.
        menu.Overload.skillButton.onClick.Invoke();
        menu.Spell.skillButton.onClick.Invoke();
        Assert.True(menu.Overload.upGradeSkillWindow.activeSelf);
        Assert.False(menu.Spell.upGradeSkillWindow.activeSelf);
        Assert.Empty(Exceptions);
    }
}
