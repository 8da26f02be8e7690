/// <summary>
/// Build indices of the scenes that the loading screen (scene 1) opens. The battle scene
/// (xh3_battleScene, 3) plays the tutorial battle; 2 is the main menu, 4 and 5 the loading
/// screens into and back from a battle, 6 the opening story.
/// </summary>
public enum SceneBuildIndex
{
    BattleMainScene = 2,
    TutorialScene = 3,
    Plot = 6
}
