/*
 * Shows the stamina recovery time on this object's Text, refreshing it and the stamina display
 * every 0.3 s through GameUIController, and hides the text while powerFullFlag is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecoverTime : MonoBehaviour
{
    Text recoverTime;

    public GameObject powerFullFlag;
    void Awake()
    {
        recoverTime = GetComponent<Text>();
    }
    void Start()
    {
        InvokeRepeating("UpdateRecoverTime", 0, 0.3f);
    }
    private void Update()
    {
        recoverTime.enabled = !powerFullFlag.activeSelf;
    }
    void UpdateRecoverTime()
    {
        recoverTime.text = GameUIController.Instance.CountRecoverTime();

        GameUIController.Instance.RefreshStamina();
    }
}
