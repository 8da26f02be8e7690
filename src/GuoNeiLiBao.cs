/*
 * Base class for package popups that holds the mask, the package list and the buy button. Start
 * calls the virtual init so subclasses can hide themselves early. Open shows the popup and
 * registers Close with the escape-key handler. The static strings are PlayerPrefs keys for
 * purchase flags.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class GuoNeiLiBao : MonoBehaviour {
	public static readonly string hasBuyGrowPackage = "BuyGrowPackage";

	public static readonly string hasBuyEnergyPackage = "BuyEnergyPackage";

	[SerializeField]
	protected GameObject blackMask;
	[SerializeField]
	protected GameObject packageList;

	[SerializeField]
	protected Button buy;


	void Start() {
		init();
	}

	public virtual void init() {

	}

	public virtual void Open() {
		blackMask.SetActive(true);
		packageList.transform.localScale = Vector3.one;
		packageList.SetActive(true);

		MCSingleton.Singleton<EscapeKeyCtr>.Instance.AddDirections(delegate
		{
			Close();
		});
	}

	/// <summary>
	/// Plays the same closing as Close, but also pops the escape-key entry that Open pushed.
	/// </summary>
	public void Close_Click() {
		packageList.transform.DOScale(0, GameUIController.Instance.closeDuration)
			.SetEase(GameUIController.Instance.animationCloseCurve)
			.OnComplete(delegate () {
				packageList.SetActive(false);
			});

		// The mask hides at once while the list is still scaling down.
		blackMask.SetActive(false);
		AudioManager.Instance.Play(SEConfigs.BUTTON);
		MCSingleton.Singleton<EscapeKeyCtr>.Instance.PopOut();
	}

	protected void Close() {
		packageList.transform.DOScale(0, GameUIController.Instance.closeDuration)
			.SetEase(GameUIController.Instance.animationCloseCurve)
			.OnComplete(delegate () {
				packageList.SetActive(false);
			});

		blackMask.SetActive(false);
		AudioManager.Instance.Play(SEConfigs.BUTTON);
	}

	/// <summary>
	/// Does nothing here. Subclasses override it with the real purchase flow.
	/// </summary>
	public virtual void Buy() {

	}

	/// <summary>
	/// Hides everything at once, without animation, including this entry's own game object.
	/// </summary>
	public virtual void CloseEntry() {
		blackMask.SetActive(false);
		packageList.SetActive(false);
		this.gameObject.SetActive(false);
	}
}
