/*
 * Plays the pop-in and pop-out of a tutorial guide with DOTween sequences. PlayAnimation(true)
 * scales the guide up from 0.2 to 1, starts the breathing tween, waits stayTime, then raises the
 * pop-out flag and enters Breath. PlayAnimation(false) pauses breathing, shrinks the guide to zero
 * in a third of PopOutTime, waits nextGuideInterval, and hides it. Tween callbacks only set flags.
 * Update fires the matching event on a later frame and then removes its listeners, so listeners
 * must be added again before every animation.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuideTipsCtr : MonoBehaviour {

	/// <summary>
	/// Breath means the guide is fully shown. IsActive reports exactly that state.
	/// </summary>
	public enum State { Null, Breath };

	public DOTweenAnimation		GuideBreathTween;
	public Transform					guides;
	public float					PopOutTime;
	public float					stayTime;
	public float					nextGuideInterval;

	public UnityEvent				PopOutEnd;		// 对话框动态打开结束后事件
	[HideInInspector]
	public UnityEvent				ShrinkBackEnd = new UnityEvent();		// 对话框动态消失结束后事件

	private bool					shrinkBackEnd = false;
	private bool					popOutEnd = false;
	public State					state = State.Null;


	private bool enable = false;


	void Awake() {

	}

	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {

		if(ShrinkBackEnd != null && shrinkBackEnd == true) {
			ShrinkBackEnd.Invoke();
			ShrinkBackEnd.RemoveAllListeners();
			shrinkBackEnd = false;
		}

		if(PopOutEnd != null && popOutEnd == true) {
			PopOutEnd.Invoke();
			popOutEnd = false;
			PopOutEnd.RemoveAllListeners();
		}
	}

	public GuideTipsCtr PlayAnimation(bool active = true) {
		if (active) {
			TutorialManager.Instance.SetGuidePos ();
			AudioManager.Instance.Play (SEConfigs.GUIDE);
			guides.gameObject.SetActive(true);
			guides.localScale = 0.2f * Vector3.one;
			Sequence mySequence = DOTween.Sequence();
			mySequence.Append(guides.DOScale(1f, PopOutTime).SetEase(Ease.OutExpo)).AppendCallback(() =>{
				GuideBreathTween.DOPlay();
			}).AppendInterval(stayTime).AppendCallback (()=> {
				popOutEnd = true;
				// Full-screen clicks are accepted only after the stay time has passed.
				TutorialManager.FullScreenClickResponse = true;
				state = State.Breath;
			});
		} else {
			GuideBreathTween.DOPause();

			Sequence mySequence = DOTween.Sequence();
			// With PopOutTime 0.6, the shrink takes 0.2 seconds and is followed by
			// nextGuideInterval before the guide is hidden.
			mySequence.Append (guides.DOScale (0 * Vector3.one, PopOutTime / 3f).SetEase (Ease.InExpo)).AppendInterval (nextGuideInterval).AppendCallback (() => {
				guides.gameObject.SetActive (active);
				state = State.Null;
				shrinkBackEnd = true;
				TutorialManager.Instance.GuideTyperCtr.GetComponent<Text> ().text = null;
			});
		}
		return this;
	}

	void OnDisable() {
		enable = false;
	}

	private void OnEnable() {
		enable = false;
	}

	public bool IsActive {
		get {
			return state == State.Breath ? true : false;
		}
	}

	/// <summary>
	/// Sets alpha on every Image and Text child, inactive ones included. Unity colour channels run
	/// from 0 to 1, so 0 is fully transparent and 1 is opaque.
	/// </summary>
	internal void ColorClear(int alpha) {
		Image[] images = this.GetComponentsInChildren<Image>(true);

		for (int i = 0; i < images.Length; ++i) {
			Color s = images[i].color;
			images[i].color = new Color(s.r, s.g, s.b, alpha);
		}


		Text[] texts = this.GetComponentsInChildren<Text>(true);
		for (int i = 0; i < texts.Length; ++i) {
			Color s = texts[i].color;
			texts[i].color = new Color(s.r, s.g, s.b, alpha);
		}
	}
}
