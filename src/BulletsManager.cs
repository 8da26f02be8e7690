/*
 * Holds the set of balls for the selected bullet skill and fires them one after another from the
 * hero's position. It counts returned balls through OnBulletOut and starts the next round once all
 * are back. Awake registers the static instance, applies the skill chosen in GameContext,
 * initialises that skill and selects the normal list. The normal and super lists come from the
 * skill, and currentBullets points at whichever one curType selects. cancelAliveBullets stops the
 * firing coroutine, resets every ball, plays cancel effects for balls in flight and clears the
 * return count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BulletsManager : MonoBehaviour
{ // Singleton 
   //标准来说应该继承SimpleMonoSingleton， 但是要经常用rebuild于是手动实现

    // define buttons
    public Button cancelBtn;

    /// <summary>
    /// Stored so the coroutine can give every ball in the volley the same force.
    /// </summary>
    private Vector2 currentForce = Vector2.zero;

    public static BulletsManager instance;

    public BulletSkill curSkill;

    private bool isShooting;

    /// <summary>
    /// Set to the list size when a volley starts. AllBulletsRecycled compares the return count with
    /// it.
    /// </summary>
    private int currentBulletTotal = 0;

    public int TotalDeactiveBullets
    {
        get
        {
            return totalDeactiveBullets;
        }
        set
        {
            totalDeactiveBullets = value;
        }
    }

    public enum BulletType
    {
        normal = 0,
        super = 1
    }

    public bool IsShooting
    {
        get
        {
            return isShooting;
        }

        set
        {
            isShooting = value;
        }
    }

    private BulletType curType;

    List<Bullet> normalBullets;
    List<Bullet> superBullets;
    List<Bullet> currentBullets;
    IEnumerator shootCoroutine;

    /// <summary>
    /// Balls returned in the current volley. Raised by OnBulletOut and set to 0 after a full return
    /// or a cancel.
    /// </summary>
    private int totalDeactiveBullets;

    public UpgradeDelegate OnUpgradeBulletAmount;

    //-----------------method

    public bool NoneBulletsRecycled()
    {
        return totalDeactiveBullets == 0;
    }

    /// <summary>
    /// Besides answering, this clears currentBulletTotal on a match, so a second call in the same
    /// round compares against 0.
    /// </summary>
    public bool AllBulletsRecycled()
    {
        if(totalDeactiveBullets == currentBulletTotal)
        {
            currentBulletTotal = 0;
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Only repoints currentBullets at the list field's current object. If a list field is replaced
    /// later, this must run again, which is why SelectBulletSkill calls it.
    /// </summary>
    public void switchBulletType(BulletType type) {
        curType = type;
        switch (curType)
        {
            case BulletType.normal:
                currentBullets = normalBullets;
                break;
            case BulletType.super:
                currentBullets = superBullets;
                break;
            default:
                break;
        }
    }


    //-----------------launch method --------------------//

    public void launchBullets(Vector2 force) {
        currentForce = force;
        
        // Stops any earlier volley first, so a new launch restarts from the first ball and never
        // runs alongside one.
        StopAllCoroutines();
        shootCoroutine = _launchBullets();
        StartCoroutine(shootCoroutine);
        cancelBtn.interactable = true;
    }

    /// <summary>
    /// Places and launches each ball at the hero, plays a sound and triggers the hero's normal or
    /// super shoot action. The 0.15 s wait means 5 balls leave over 0.6 s.
    /// </summary>
    IEnumerator _launchBullets()
    {
        IsShooting = true;
        currentBulletTotal = currentBullets.Count;
        for (int i = 0; i < currentBullets.Count; i++)
        {
            currentBullets[i].gameObject.SetActive(true);
            currentBullets[i].transform.position = HeroController.instance.transform.position;
            currentBullets[i].launchBall(currentForce);
            SoundManager.instance.PlayShootAt(HeroController.instance.transform.position);
            if (curType == BulletType.normal)
                HeroController.instance.tryShoot();
            else
                HeroController.instance.tryGZ();

            yield return new WaitForSeconds(0.15f);
        }
        yield return null;

        
    }

    /// <summary>
    /// Stops the volley and resets every ball in the current list, whether launched or not. Only
    /// balls in flight get the cancel effect, and all are then moved back to the hero.
    /// </summary>
    public void cancelAliveBullets()
    {
        if (shootCoroutine != null)
        {
            //Unity 版本2018.3.9 StopCoroutine参数可以是 String， IEnumerator， Coroutine
            StopCoroutine(shootCoroutine);
        }
        
        for(int i =0;i<currentBullets.Count; i++)
        {
            Bullet curBullet = currentBullets[i];
            if (curBullet.IsLaunch)
            {
                HitEffectManager.instance.PlayBulletCancelEffect(curBullet.transform.position, curBullet.cancelEffect);
            }
            currentBullets[i].resetBall();
            currentBullets[i].transform.position = HeroController.instance.transform.position;
        }
         TotalDeactiveBullets = 0;
        cancelBtn.interactable = false;

    }

    /// <summary>
    /// Hides the previous skill's object and takes the new skill's lists. It keeps curType, so a
    /// super selection stays super.
    /// </summary>
    public void SelectBulletSkill( BulletSkill skill)
    {
        curSkill.gameObject.SetActive(false);
        curSkill = skill;
        
        normalBullets = curSkill.normalBullets;
        superBullets = curSkill.superBullets;
        switchBulletType(curType);
    }
    
    /// <summary>
    /// A second instance logs an error but still runs the rest of Awake, and the static instance
    /// keeps pointing at the first.
    /// </summary>
    private void Awake() {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("more than one BulletsManager existed");
        }

        //单纯为了测试加入的代码
        if(GameContext.Instance != null && GameContext.Instance.selectedBullet != null)
        {
            curSkill = GameContext.Instance.selectedBullet;
        }


        //do the process here.
        curSkill.InitSkill();
        // The lists are read only after InitSkill, so the skill fills them before they are copied
        // here.
        normalBullets = curSkill.normalBullets;
        superBullets = curSkill.superBullets;

        //默认为normal
        switchBulletType(BulletType.normal);

        cancelBtn.interactable = false;


    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Checked before the increment, so only the first ball out of a volley saves its transform
    /// through TestGameManager.
    /// </summary>
    internal void OnBulletOut(Bullet bullet)
    {
        if (NoneBulletsRecycled())
        {
            TestGameManager.instance.saveInitPosRot(bullet.transform);
        }

        //destroy ball here
        bullet.resetBall();

        // Example: with 5 balls, the 5th return makes the count 5. That matches the total, so the
        // upgrade callback runs, the next round starts and the count resets to 0.
        totalDeactiveBullets++;
        //如果所有方块都回收，开始下一个回合
        if (AllBulletsRecycled())
        {
            if(OnUpgradeBulletAmount != null)
            {
                OnUpgradeBulletAmount();
            }
            TestGameManager.instance.startNextRound();
            totalDeactiveBullets = 0;
        }

    }

    /// <summary>
    /// Sends every current ball horizontally at 6 units per second to the right.
    /// </summary>
    public void TEST_RedirectionBullets()
    {
        foreach(Bullet ball in currentBullets)
        {
            ball.BallRb2d.velocity = new Vector2(6, 0);
        }
    }

    /// <summary>
    /// Pausing cancels all balls, and resuming starts a new round without relaunching them.
    /// </summary>
    public void PauseAllCurrentBullets()
    {
        cancelAliveBullets();
    }

    public void ResumeAllCurrentBullets()
    {
        TestGameManager.instance.startNextRound();
    }
}
