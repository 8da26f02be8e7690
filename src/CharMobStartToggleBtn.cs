// ------------------------
// CharMobStartToggleBtn.cs
// ------------------------

using UnityEngine;
using UnityEngine.UI;

public class CharMobStartToggleBtn : MonoBehaviour
{

    public ITogglePanel panelCtrl; //转换到的界面
    private Animator animator;
    private Toggle toggle;

    void Start()
    {
        //获取动画组件
        animator = GetComponent<Animator>();
        toggle = GetComponent<Toggle>();
    }

    /// <summary>
    /// Called with the Toggle's new value: it sets the Animator bool "on" to that value, then shows
    /// panelCtrl when true and hides it when false; a null panelCtrl only skips the panel part.
    /// </summary>
    public void OnToggle(bool value)
    {
        animator.SetBool("on", value);
        if (value == false)
        {
            if (panelCtrl != null)
            {
                panelCtrl.Hide();
            }
        }
        else
        {
            if (panelCtrl != null)
            {
                panelCtrl.Show();
            }
        }
    }
}
