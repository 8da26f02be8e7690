/*
 * Writes round progress as current/total, capping current at total, so round 7 of 5 shows 5/5.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeveProgressCtrl : MonoBehaviour {
    public Text textProgress; 
    
    public void UpdateprogressText(int curRound,int totalRound)
    {
        if(curRound>totalRound)
        {
            curRound=totalRound;
        }
        textProgress.text = curRound+"/"+totalRound;
    }
}
