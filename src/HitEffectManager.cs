/*
 * Plays hit, death, spawn and dust effects and shows floating heal, damage and block text. Most
 * effects are spawned by name from the "sfxPool" pool, placed, often given a random z rotation,
 * and scheduled to despawn after a fixed delay. Text is spawned from "UIObjPool" onto the text
 * canvas and despawned when a DOTween scale tween ends. Start looks up the UI camera and canvas by
 * name and sets the static instance, so the text methods need Start to have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using PathologicalGames;

public class HitEffectManager : MonoBehaviour
{
	public GameObject hitEffectPrefab;
	public GameObject dieEffectPrefab;
	public GameObject explodeEffectPrefab;
	public GameObject bulletFadeEffectPrefab;

	/// <summary>
	/// Set by the first instance whose Start runs; any later one only logs an error and leaves this
	/// unchanged.
	/// </summary>
	public static HitEffectManager instance;



	private Canvas canvas;
	private Camera uiCamera;
	public RectTransform healTran;

	void Start()
	{
		// GetComponent is called on the Find result, so a scene missing an object with exactly
		// this name throws here.
		uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
		canvas = GameObject.Find("textCanvas").GetComponent<Canvas>();
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogError("there is more than one instance of HitEffectManager");
		}

	}

	public void PlayMobSpawn(Vector3 pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("chuxian");
		fx.transform.position = pos;
		// Random.Range(0f, 1f) * 360 gives each spawn a z angle anywhere from 0 to 360 degrees.
		fx.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 1f) * 360);
		// The delayed Despawn returns the instance to the pool after 0.5 s without blocking the
		// caller.
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f);
	}

	public void PlayHitWallRange(Vector3 pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("Hit_fangyu");
		fx.transform.position = pos;
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f);
	}

	public void PlayEnergyParticle(Transform pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("Fx_NengLiang_blast");
		fx.transform.position = pos.position;
		// Parenting to pos makes the effect follow the target. Passing the pool's transform to
		// Despawn sets the parent the instance is moved under when it returns, so it does not stay
		// a child of pos.
		fx.transform.SetParent(pos);
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f, PathologicalGames.PoolManager.Pools["sfxPool"].transform);
	}
	public void PlayHitWallMere(Vector3 pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("hit_last");
		fx.transform.position = pos;
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f);
	}

	public void PlayHitEffect(Vector3 pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("Hit_a");
		fx.transform.position = pos;
		fx.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 1f) * 360);
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f);
	}


	public void PlayHitEffect(Vector3 pos, Transform prefab)
	{
		// This overload spawns by prefab rather than by name and keeps the effect 0.8 s instead of
		// 0.5 s.
		Transform effect = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn(prefab, pos, Quaternion.identity);
		effect.transform.position = pos;
		effect.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 1f) * 360);
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(effect, 0.8f);
	}


	public void PlayRunDustEffect(Transform tgt)
	{
		Transform effect = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("fx_dust");
		effect.transform.position = tgt.position;
		effect.parent = tgt;
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(effect, 0.5f, PathologicalGames.PoolManager.Pools["sfxPool"].transform);
	}

	public void PlayBlockEffect(Vector3 pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("Hit_b");
		fx.transform.position = pos;
		fx.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 1f) * 360);
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f);
	}

	public void PlayMobDieEffect(Vector3 pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("xiaoshi");
		fx.transform.position = pos;
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f);
	}
	public void PlayBossDieEffect(Vector3 pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("xiaoshi_boss");
		fx.transform.position = pos;
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f);
	}
	public void PlaySheepDieEffect(Vector3 pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("xiaoshi_sheep");
		fx.transform.position = pos;
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f);
	}
	public void PlayBoss1DieEffect(Vector3 pos)
	{
		Transform fx = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn("xiaoshi_boss");
		fx.transform.position = pos;
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(fx, 0.5f);
	}

	public void playEffect(Vector3 pos, GameObject effect)
	{
		// This uses a plain Instantiate with no pool and no timed destroy, so the object's
		// lifetime is left to its own components.
		GameObject go = Instantiate(effect);
		go.transform.position = pos;
		go.transform.rotation = Quaternion.Euler(0f, 0f, 360 * Random.Range(0f, 1f));
	}


	public void PlayParticleEffect(Vector3 pos, ParticleEffectPlayer effect)
	{
		// Detaching lets the effect stay where it was played if its former parent moves or is
		// destroyed. The object is destroyed after the time GetDuration returns.
		effect.transform.parent = null;
		effect.transform.position = pos;
		effect.Play();
		Destroy(effect.gameObject, effect.GetDuration());
	}

	public void PlayParticleEffect(Vector3 pos, string effectname)
	{
		Transform go = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn(effectname);
		go.transform.position = pos;
		go.transform.rotation = Quaternion.Euler(0f, 0f, 360 * Random.Range(0f, 1f));
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(go, 0.9f);
	}

	public void PlayParticleEffect(Vector3 pos, string effectname, float delay)
	{
		// The coroutine runs on this component, so disabling or destroying the manager before the
		// delay ends stops the spawn. Unlike the two-argument overload, the effect gets no random
		// rotation.
		StartCoroutine(_PlayParticleEffect(pos, effectname, delay));
	}

	IEnumerator _PlayParticleEffect(Vector3 pos, string effectname, float delay)
	{
		yield return new WaitForSeconds(delay);
		Transform go = PathologicalGames.PoolManager.Pools["sfxPool"].Spawn(effectname);
		go.transform.position = pos;
		PathologicalGames.PoolManager.Pools["sfxPool"].Despawn(go, 0.9f);
	}


	public void PlayBulletCancelEffect(Vector3 pos, ParticleEffectPlayer effect)
	{
		// A null effect is ignored. Nothing here despawns or destroys the object, leaving its
		// lifetime to PlayOnce.
		if (effect == null)
		{
			return;
		}
		effect.transform.parent = null;
		effect.transform.position = pos;
		effect.PlayOnce();
	}

	public void PlayHealNumber(int amount)
	{
		Transform textObj = PoolManager.Pools["UIObjPool"].Spawn("TextUI");
		Text txt = textObj.GetComponent<Text>();
		txt.fontSize = 25;
		txt.text = "+" + amount + "";
		txt.color = Color.green;
		textObj.SetParent(canvas.transform);
		// Heal text always appears at healTran rather than at a target, and grows from 0.1 to 1.2
		// over 0.9 s.
		textObj.position = healTran.position;
		textObj.localScale = Vector3.one * 0.1f;
		textObj.DOScale(1.2f, 0.9f).OnComplete(() =>
		{
			// Scale is reset to one before despawn so a reused TextUI does not start from the
			// tween's final scale.
			textObj.localScale = Vector3.one;
			PoolManager.Pools["UIObjPool"].Despawn(textObj);
		});
	}

	public void PlayDamageNumber(Transform tran, int dmg)
	{
		// The target's world position goes to screen space through the main camera and is lifted
		// 40 pixels. That point is then mapped onto the canvas plane through the UI camera,
		// placing the text just above the target.
		Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, tran.position) + Vector2.up * 40;
		Vector3 worldPos = Vector3.zero;
		RectTransformUtility.ScreenPointToWorldPointInRectangle(canvas.GetComponent<RectTransform>(), screenPos, uiCamera, out worldPos);
		Transform textObj = PoolManager.Pools["UIObjPool"].Spawn("TextUI");
		Text txt = textObj.GetComponent<Text>();
		txt.fontSize = 25;
		txt.color = Color.white;
		txt.text = "-" + dmg + "";
		textObj.SetParent(canvas.transform);
		// The offset is random: x within ±0.15 and y within -0.1 to 0.05 world units, so
		// consecutive numbers rarely land on the same spot.
		textObj.position = worldPos + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.1f, 0.05f), 0);
		textObj.localScale = Vector3.one * 1.2f;
		textObj.DOScale(0.7f, 0.2f).OnComplete(() =>
		{
			textObj.localScale = Vector3.one;
			PoolManager.Pools["UIObjPool"].Despawn(textObj);
		});
	}

	public void PlayDamageNumber(Transform tran, int dmg, Color color)
	{
		// Placement is the same as the two-argument overload, but lifted 50 pixels. The colour is
		// also passed to TextCtrl.SetColor.
		Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, tran.position) + Vector2.up * 50;
		Vector3 worldPos = Vector3.zero;
		RectTransformUtility.ScreenPointToWorldPointInRectangle(canvas.GetComponent<RectTransform>(), screenPos, uiCamera, out worldPos);
		Transform textObj = PoolManager.Pools["UIObjPool"].Spawn("TextUI");
		Text txt = textObj.GetComponent<Text>();
		txt.fontSize = 25;
		txt.text = "-" + dmg + "";
		txt.color = color;
		textObj.GetComponent<TextCtrl>().SetColor(color);
		textObj.SetParent(canvas.transform);
		textObj.position = worldPos + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.1f, 0.05f), 0);
		// Only an exact match with Color.red starts at 1.8. Every other colour starts at 1.2, and
		// both shrink to 0.9 over 0.4 s.
		if (color == Color.red)
		{
			textObj.localScale = Vector3.one * 1.8f;
		}
		else
		{
			textObj.localScale = Vector3.one * 1.2f;
		}
		textObj.DOScale(0.9f, 0.4f).OnComplete(() =>
		{
			textObj.localScale = Vector3.one;
			PoolManager.Pools["UIObjPool"].Despawn(textObj);
		});
	}

	public void PlayHitBlockText(Transform tran)
	{
		Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, tran.position) + Vector2.up * 40;
		Vector3 worldPos = Vector3.zero;
		RectTransformUtility.ScreenPointToWorldPointInRectangle(canvas.GetComponent<RectTransform>(), screenPos, uiCamera, out worldPos);
		Transform textObj = PoolManager.Pools["UIObjPool"].Spawn("TextUI");
		Text txt = textObj.GetComponent<Text>();
		txt.fontSize = 25;
		txt.color = Color.white;
		txt.text = "格挡";
		txt.fontStyle = FontStyle.Bold;
		textObj.SetParent(canvas.transform);
		// Unlike the damage numbers, block text gets no random offset.
		textObj.position = worldPos;
		textObj.localScale = Vector3.one * 0.9f;
		textObj.DOScale(0.7f, 0.2f).OnComplete(() =>
		{
			textObj.localScale = Vector3.one;
			PoolManager.Pools["UIObjPool"].Despawn(textObj);
		});
	}
}
