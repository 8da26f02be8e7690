/// <summary>
/// 过渡场面
/// </summary>
internal class Transfer2NextClass : TutorialClass
{
    public Transfer2NextClass(TutorialManager tutorialManager) : base(tutorialManager)
    {
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Defers to the base NextStep; its switch gives no step an action of its own.
    /// </summary>
    public override void NextStep(int step)
    {
        base.NextStep(step);
        switch (step)
        {
            case 0:
                break;
            default:
                break;
        }
    }
}
