// The heroes in the main menu scene: the roles (RolesManager with the three heroes' RoleCtr, then the one
// to come, and the role button below it: select, selected, buy, locked) stay awake on the canvas, as the new-hero panel's refresh
// finds them from the level map; the character page "characterPanel" holds the passive-skill texts, the
// skill card, the overload and spell buttons, the char/mob toggle with the panel it shows, the skill tabs
// and the upgrade-skill item with its selected-item and detail panels. Resources: the new-hero panels
// ("Prefabs/GetNewRole", "Prefabs/GetNewRole2").
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public partial class MainMenu
{
    public RolesManager Roles;
    public Button Select, Buy;
    public GameObject Selected, Page;
    public PassiveSkillTextCtr Passives;
    public PlayerSkillContentCtr SkillCard;
    public PlayerPositiveSkillCtr Overload, Spell;
    public Toggle CharToggle;
    public CharacterPanelCtrl CharInfo;
    public CharSkillTabCtrl Tabs;
    public UpgradeSkillItem SkillItem;

    /// <summary>Stands the heroes up (call after Open, or from sceneLoaded after Open's own handler).</summary>
    public MainMenu StandHeroes()
    {
        EngineHost.RegisterResource("Prefabs/GetNewRole", NewRolePanel("GetNewRole"));
        EngineHost.RegisterResource("Prefabs/GetNewRole2", NewRolePanel("GetNewRole2"));
        Roles = Stage.Stand<RolesManager>("Roles", m =>
        {
            m.Roles = new RoleCtr[4];
            for (int i = 0; i < 4; i++)
            {
                RoleCtr role = Stage.Make<RoleCtr>("Role" + i, m.transform);
                Stage.Make<RectTransform>("Figure", role.transform);
                role.m_RoleID = (RoleCtr.RoleID)i;
                role.IsFireOrLigting = i == 1 || i == 2;
                m.Roles[i] = Stage.Fill(role);
            }
            RoleButtonCtr button = Stage.Make<RoleButtonCtr>("RoleButton", m.transform);
            Select = Stage.Make<Button>("Select", button.transform);
            Selected = Stage.Make<RectTransform>("Selected", button.transform).gameObject;
            Buy = Stage.Make<Button>("Buy", button.transform);
            Stage.Make<Button>("Locked", button.transform);
            Stage.Make<DoShake>("Shake", button.transform);
            button.rolesManager = m;
            button.choosingAnimation = Stage.Make<SkeletonGraphic>("Choosing", button.transform).gameObject.AddComponent<ChoosingAnimation>();
            Stage.Fill(button);
        }, Canvas.transform);

        Page = Stage.Make<CharacterStage>("characterPanel", Canvas.transform).gameObject;
        Page.SetActive(false);
        Characters.CharacterPanel = Page;
        Transform page = Page.transform;
        Passives = Stage.Stand<PassiveSkillTextCtr>("PassiveSkillText", p =>
        {
            for (int i = 0; i < 3; i++)
            {
                Stage.Make<Text>("Text" + i, p.transform);
            }
        }, page);
        SkillCard = Stage.Stand<PlayerSkillContentCtr>("SkillCard", s =>
        {
            s.SpritesSource = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
            s.levelUpButton.targetGraphic = s.levelUpButton.gameObject.AddComponent<Image>();
            Transform stars = Stage.Make<UpgradeStarCtr>("Stars", s.transform).transform;
            Stage.Make<RectTransform>("Dim", stars);
            Stage.Make<RectTransform>("Bright", stars);
        }, page);
        Overload = PositiveSkill(PlayerPositiveSkillCtr.SkillType.Overload, page);
        Spell = PositiveSkill(PlayerPositiveSkillCtr.SkillType.Spell, page);
        CharInfo = Stage.Stand<CharacterPanelCtrl>("CharInfo", p => p.gameObject.AddComponent<Animator>(), page);
        CharToggle = Stage.Stand<Toggle>("CharToggle", t =>
        {
            t.gameObject.AddComponent<Animator>();
            CharMobStartToggleBtn shows = t.gameObject.AddComponent<CharMobStartToggleBtn>();
            shows.panelCtrl = CharInfo;
            CharSkillToggleBtn look = t.gameObject.AddComponent<CharSkillToggleBtn>();
            look.toggle = t;
            Stage.Fill(look);
            t.onValueChanged.AddListener(shows.OnToggle);
            t.onValueChanged.AddListener(look.OnToggleSwitch);
        }, page);
        Tabs = Stage.Stand<CharSkillTabCtrl>("SkillTabs", null, page);
        Transform skills = Stage.Make<RectTransform>("upgradeSkillPanel", Stage.Make<RectTransform>("mainPanelContainer", page)).transform;
        SkillItem = Stage.Stand<UpgradeSkillItem>("SkillItem", null, skills);
        UpgradeSkillSelectedPanel selected = Stage.Make<UpgradeSkillSelectedPanel>("selectedItemPanel", skills);
        selected.upgradeSkillItem = SkillItem;
        Stage.Fill(selected).gameObject.SetActive(false);
        return this;
    }

    static PlayerPositiveSkillCtr PositiveSkill(PlayerPositiveSkillCtr.SkillType type, Transform page)
    {
        return Stage.Stand<PlayerPositiveSkillCtr>(type + "Skill", s =>
        {
            s.m_SkillType = type;
            s.frames = new[] { new Sprite(), new Sprite() };
            s.items = new[] { new Sprite(), new Sprite() };
            Stage.Make<RectTransform>("Window", s.upGradeSkillWindow.transform);
            s.upGradeSkillWindow.SetActive(false);
            Stage.Make<DG.Tweening.DOTweenAnimation>("Shake", s.transform);
        }, page);
    }

    /// <summary>A new-hero panel prefab: its body (child 0) with the close button, go-to-use, the two heroes.</summary>
    static GameObject NewRolePanel(string name)
    {
        GameObject prefab = new GameObject(name, typeof(RectTransform));
        EngineHost.MakeAsset(prefab);
        GameObject body = new GameObject("Panel", typeof(RectTransform));
        body.transform.SetParent(prefab.transform, false);
        GameObject close = new GameObject("Ok", typeof(RectTransform), typeof(Button));
        close.transform.SetParent(body.transform, false);
        GetNewRolePanel panel = Stage.Fill(prefab.AddComponent<GetNewRolePanel>());
        panel.FireRole.SetActive(false);
        panel.LightingRole.SetActive(false);
        return prefab;
    }
}
