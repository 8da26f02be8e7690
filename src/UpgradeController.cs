/*
 * A MonoBehaviour with no members, so attaching it adds no behavior.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Talvetia.UI;
public class UpgradeController : MonoBehaviour
{
    
}
