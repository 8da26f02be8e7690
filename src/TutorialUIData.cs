/*
 * Chooses UI resource folders and anchor positions for the tutorial according to whether the
 * screen is tall (18:9) or standard (16:9). The path properties re-check the screen on every read,
 * while the static Vector2 fields are fixed once when the class is first used.
 */
using UnityEngine;


public static class TutorialUIData 
{
   
	public static bool iphoneX = false;

    public static string TipsPos
    {
        get
        {

            if (Is18_9)
            {
                return "GuideTipsPos/18_9";
            }
            else
            {
                return "GuideTipsPos/16_9";
            }
        }
    }

    public static string WindowMaskPath
    {
        get
        {
            if (Is18_9)
            {
                return "WindowMask/18_9/";
            }
            else
            {
                return "WindowMask/16_9/";
            }
            
        }
    }

    public static string RedArrow
    {
        get
        {
            if (Is18_9)
            {
                return "RedArrow/18_9/";
            }
            else
            {
                return "RedArrow/16_9/";
            }
        }
    }




    public static bool Is18_9
    {
        get
        {
            // This is the width divided by the height, so it assumes a portrait screen. For
            // example, 1080×2160 gives 0.5 and counts as 18:9, while 1080×1920 gives 0.5625 and
            // counts as 16:9.
            float result = (float)Screen.width / (float)Screen.height;
            // Logs on every read, and every path property above reads this.
            GameUITool.Log(string.Format("screen aspect ration is {0}/{1}",Screen.width,Screen.height));
            if (result <= 0.5f)
            {

                return true;
            }
            else
            {
                return false;
            }

        }
    }



    internal static Vector2 animaThumbSpinePos
    {
        get
        {
            if (Is18_9 == false)
            {
                return new Vector2(-191,-413);
            }
            else
            {
                return new Vector2(-188, -491);
            }
        }
    }

    static public Vector2 arrowPos_ShowEnemy = new Vector2(244, 202);

    static public Vector2 arrowPos_ShowPlayerDefence = new Vector2(198, -428);



    /// <summary>
    /// These are static initializers, so the aspect check here and on thumbPosOnMagicBall runs
    /// once, when the class is first accessed. Later screen changes do not update these values.
    /// </summary>
    static public Vector2 arrowPos_ComboReward = Is18_9 ? new Vector2(198,496) : new Vector2(198, 401);


    static public Vector2 tutorialTipsPos_UpgradeCharacter = new Vector2(-188,-39);



    static public Vector2 thumbPosOnMagicBall = Is18_9 ? new Vector2(-228, -543) : new Vector2(-220, -463);

    static public Vector2 thumbPosOnSpell = new Vector2(228, -456);


}
