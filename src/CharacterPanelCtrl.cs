/*
 * A togglable panel driven by its Animator's "show" bool. Show and Hide both activate the
 * GameObject before setting the bool, because an inactive object's Animator does not run. Start
 * hides the panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using MCSingleton;
public class CharacterPanelCtrl : ITogglePanel
{
    public Animator animator;
    void Start() {
        animator = GetComponent<Animator>();
        gameObject.SetActive(false);
    }

    public void PlayFadeOut()
    {
        gameObject.SetActive(true);
        animator.SetBool("show", false);
    }
    public void PlayFadeIn()
    {
        gameObject.SetActive(true);
        animator.SetBool("show", true);
    }

    void Update()
    {
        
    }

    public override void Hide()
    {
        PlayFadeOut();
    }

    public override void Show()
    {
        PlayFadeIn();
    }
}
