/*
 * Keeps shared state for the level buttons in static fields: a list of LevelBtnCtr components and
 * a current level number.
 */
using System.Collections.Generic;
using MCSingleton;
using UnityEngine;

public class LevelButtonsParent
{
    static LevelButtonsParent instance;

    public static LevelButtonsParent Instance
    {
        get
        {
            return instance ?? (instance = new LevelButtonsParent());
        }
    }

	public static List<LevelBtnCtr> levelBtnCtrs = new List<LevelBtnCtr>();

    public static int currentChoosingLevel;

}
