/// <summary>
/// Final tutorial stage: after base initialization it only closes the tutorial canvas.
/// </summary>
class EndTutorial : TutorialClass
{
    public EndTutorial(TutorialManager tutorialManager) : base(tutorialManager)
    {
    }

    public override void Init()
    {
        base.Init();
        CloseTutorialCanvas();
    }
}
