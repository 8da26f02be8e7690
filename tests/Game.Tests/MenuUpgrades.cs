// The character panel's upgrade cards as the scene holds them, awake at load under the open panel:
// the roles' manager (the three heroes, then the one to come; its role button), and one card a kind
// (ball, defence, passive skill) with a template sprite a role, its button in a holder, the arrow with
// its tween, the stars (a dim row, then a bright row of five) with the star effect, the upgrade effect,
// the max text and a shake.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Xunit;

public partial class MainMenu
{
    public PlayerAttributeContentCtr[] Cards;

    /// <summary>As Open, with the upgrade cards on the character panel.</summary>
    public static MainMenu OpenWithUpgrades(Func<GameContext> boot)
    {
        return Open(boot, menu => menu.StandUpgrades());
    }

    void StandUpgrades()
    {
        Transform panel = Characters.CharacterPanel.transform;
        if (UnityEngine.Object.FindObjectOfType<RolesManager>() == null)
        {
            Stage.Stand<RolesManager>("Roles", m =>
            {
                m.Roles = new RoleCtr[4];
                for (int i = 0; i < 4; i++)
                {
                    m.Roles[i] = Stage.Stand<RoleCtr>("Role" + i, r =>
                    {
                        r.m_RoleID = (RoleCtr.RoleID)i;
                        r.IsFireOrLigting = i == 1 || i == 2;
                    }, m.transform);
                }
                RoleButtonCtr button = Stage.Make<RectTransform>("RoleButton", m.transform).gameObject.AddComponent<RoleButtonCtr>();
                button.gameObject.SetActive(false);
                foreach (string part in new[] { "Select", "Selected", "Buy", "Locked" })
                {
                    Stage.Make<Button>(part, button.transform);
                }
                button.rolesManager = m;
                button.gameObject.SetActive(true);
            }, panel);
        }
        Cards = new PlayerAttributeContentCtr[3];
        for (int kind = 0; kind < 3; kind++)
        {
            Cards[kind] = Stage.Stand<PlayerAttributeContentCtr>(((PlayerCardType)kind) + "Card", c =>
            {
                c.m_CardType = (PlayerCardType)kind;
                c.SpritesSource = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
                c.levelUp = new Sprite();
                c.NotlevelUp = new Sprite();
                c.levelUpButton = Stage.Make<Button>("LevelUp", Stage.Make<RectTransform>("ButtonHolder", c.transform));
                c.levelUpButton.targetGraphic = c.levelUpButton.gameObject.AddComponent<Image>();
                c.upLevelImage.gameObject.AddComponent<DOTweenAnimation>();
                c.starsAndUpgradeCost.gameObject1 = Stage.Make<RectTransform>("Stars", c.transform).gameObject;
                c.starsAndUpgradeCost.gameObject2 = Stage.Make<RectTransform>("Cost", c.transform).gameObject;
                Transform stars = c.starsAndUpgradeCost.gameObject1.transform;
                Stage.Make<RectTransform>("Dim", stars);
                Transform bright = Stage.Make<RectTransform>("Bright", stars);
                for (int i = 0; i < 5; i++)
                {
                    Stage.Make<RectTransform>("Star" + i, bright);
                }
                stars.gameObject.AddComponent<UpgradeStarCtr>().starAnimation = UpgradePrefab("StarAnimation");
                c.m_upgradeSkillEffectCtr = Stage.Stand<UpgradeSkillEffectCtr>("UpgradeEffect", e => e.UpGradeSkillEffect = "animation", c.transform);
                Stage.Make<DoShake>("Shake", c.transform);
            }, panel);
        }
    }

    static GameObject UpgradePrefab(string name)
    {
        GameObject prefab = new GameObject(name, typeof(RectTransform));
        EngineHost.MakeAsset(prefab);
        return prefab;
    }

    /// <summary>How many of a card's bright stars are lit.</summary>
    public static int LitStars(PlayerAttributeContentCtr card)
    {
        int lit = 0;
        foreach (Transform star in card.starsAndUpgradeCost.gameObject1.transform.GetChild(1))
        {
            lit += star.gameObject.activeSelf ? 1 : 0;
        }
        return lit;
    }
}
