/*
 * Tutorial hook that detects clicks on the skill buttons. On each left-button press while
 * TutorialManager allows full-screen clicks, it reads the stored Tutorial stage. At stage 7 or 9
 * it raycasts this canvas's UI at the pointer. On a hit tagged MagicBallSkill or SpellSkill it
 * runs the matching static callback once and clears it, so the next tutorial step starts only
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 通过手动发射射线链接获取UI，当SO指定教学的阶段为
/// 7：激活魔法球技能
/// 9：激活魔咒技能
/// 
/// 
/// 本脚本属于教学模块
/// </summary>
public class GraphicRaycasterCtr : MonoBehaviour
{
    //用于射线检测
    private GraphicRaycaster m_Raycaster;
    //返回点信息
    private PointerEventData m_PointerEventData;
    //申明事件系统
    private EventSystem m_EventSystem;

    void Start()
    {
        // The GraphicRaycaster and EventSystem must sit on this same GameObject.
        m_Raycaster = GetComponent<GraphicRaycaster>();
        m_EventSystem = GetComponent<EventSystem>();
    }

    /// <summary>
    /// Public static so other code can assign them; each runs at most once per assignment, since
    /// Update nulls it after the call.
    /// </summary>
    public static UnityAction ActiveMagicBallAndNextStep;
    public static UnityAction ActiveSpellAndNextStep;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && TutorialManager.FullScreenClickResponse)
        {

            int stage = PlayerPrefs.GetInt("Tutorial");
            if (stage == 7)
            {
                //2.设置点击坐标
                m_PointerEventData = new PointerEventData(m_EventSystem);
                m_PointerEventData.position = Input.mousePosition;
                //创建了一个射线检测返回点信息
                List<RaycastResult> results = new List<RaycastResult>();
                //3.射线检测
                m_Raycaster.Raycast(m_PointerEventData, results);

                GameUITool.Log(results.Count.ToString());
                //遍历检测结果
                foreach (RaycastResult result in results)
                {
                    //打印检测的结果
                    GameUITool.Log(result.gameObject.tag);
                    if (result.gameObject.tag == "MagicBallSkill")
                    {
                        GameUITool.Log("点击中了魔法球技能" + result.gameObject.name);
                        //执行委托通知下一个步骤
                        if (ActiveMagicBallAndNextStep != null)
                        {
                            ActiveMagicBallAndNextStep();
                            // Cleared right after the call, so extra clicks or a second tagged hit
                            // in the same results do not repeat the step.
                            ActiveMagicBallAndNextStep = null;
                        }
                    }
                }
            }

            // Stage 9 mirrors stage 7 but matches the SpellSkill tag and its own callback.
            if (stage == 9)
            {
                //2.设置点击坐标
                m_PointerEventData = new PointerEventData(m_EventSystem);
                m_PointerEventData.position = Input.mousePosition;
                //创建了一个射线检测返回点信息
                List<RaycastResult> results = new List<RaycastResult>();
                //3.射线检测
                m_Raycaster.Raycast(m_PointerEventData, results);

                GameUITool.Log(results.Count.ToString());
                //遍历检测结果
                foreach (RaycastResult result in results)
                {
                    //打印检测的结果
                    GameUITool.Log(result.gameObject.tag);
                    if (result.gameObject.tag == "SpellSkill")
                    {
                        GameUITool.Log("点击中了魔咒技能" + result.gameObject.name);
                        //执行委托通知下一个步骤
                        if (ActiveSpellAndNextStep != null)
                        {
                            ActiveSpellAndNextStep();
                            ActiveSpellAndNextStep = null;
                        }
                    }
                }
            }
        }
    }
}
