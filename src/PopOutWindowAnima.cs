/*
 * Declares a UIPanelAnimationCtr subtype that adds no members of its own.
 */
using DG.Tweening;
using UnityEngine;

public class PopOutWindowAnima : UIPanelAnimationCtr
{
}
