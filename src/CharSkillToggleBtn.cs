/*
 * Keeps a toggle's look in step with its state: on shows the on image and a white label, off shows
 * the off image and a grey label; Start applies the initial state.
 */
using UnityEngine;
using UnityEngine.UI;
public class CharSkillToggleBtn : MonoBehaviour
{
    public Image off, on;
	public Text label;
    public Toggle toggle;
    public Color greyTextColor;
    void Start()
    {
        OnToggleSwitch(toggle.isOn);
    }
    public void OnToggleSwitch(bool val)
    {
        if(val)
        {
            on.enabled = true;
            off.enabled = false;
            label.color = Color.white;
        }
        else
        {
            on.enabled = false;
            off.enabled = true;
			label.color = greyTextColor;
        }
    }
}
