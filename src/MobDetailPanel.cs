/*
 * Holds references to a mob detail panel's texts, icons and bars, plus inspector-hidden fields for
 * mob name, class, profession, threat and strength; Start and InitMobInfo have empty bodies, so
 * nothing here fills the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class MobDetailPanel : MonoBehaviour {

    public Text mobName, mobDesc;
    public Image mobIcon, mobIconBorder, mobIconDecoration;
    public Image threatBar;
    public Text trheatText;
    public Image strengthBar;
    public Text strenghtText;

    [HideInInspector]
    public string mobNameString;
    [HideInInspector]
    public int mobClass;//"法师LH" 攻风害,"战士LH" 物防血,"坦克LH" 防血攻,
    [HideInInspector]
    public int mobProfession;//"法师LH" 1,"战士LH" 2,"坦克LH" 3

    [HideInInspector]
    public int threat;
    [HideInInspector]
    public int strength;
    // Use this for initialization
    void Start ()
    {
	}

    public void InitMobInfo()
    {
    }
}
