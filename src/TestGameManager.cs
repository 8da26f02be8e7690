using UnityEngine;

/// <summary>
/// Battle-scene manager: holds the level being played, its result, the current combat mode and the
/// round flow.
/// </summary>
public class TestGameManager : MonoBehaviour
{
    public static TestGameManager instance;

    public LevelData currentLevelData;
    public LevelResult currentLevelResult;

    public CombatMode CurMode;
    public bool IsUserInteractFinished;
    public bool isLose;

    public float BallSpeed;
    public float globalMobScale = 1f;
    public float mobSpeedMultiply = 1f;
    public int CurrentCombo;

    public void SetInteractable(bool interactable)
    {
        throw new System.NotImplementedException();
    }

    public void switchToNormalMode()
    {
        throw new System.NotImplementedException();
    }

    public void switchToSkillMode(int skillIndex)
    {
        throw new System.NotImplementedException();
    }

    public void switchToSuperMode()
    {
        throw new System.NotImplementedException();
    }

    public void startNextRound()
    {
        throw new System.NotImplementedException();
    }

    public void cancelBulletsStartNextRound()
    {
        throw new System.NotImplementedException();
    }

    public void saveInitPosRot(Transform transform)
    {
        throw new System.NotImplementedException();
    }

    public void CreateEnergyParticle(Vector3 position, Transform gzPanelTran)
    {
        throw new System.NotImplementedException();
    }

    public bool IsDaimondEnoughToRevive()
    {
        throw new System.NotImplementedException();
    }

    public void ConfirmRevive()
    {
        throw new System.NotImplementedException();
    }

    public void Revive(int hp)
    {
        throw new System.NotImplementedException();
    }

    public void CheckWinAllEnemiesDied()
    {
        throw new System.NotImplementedException();
    }
}
