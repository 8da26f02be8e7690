/*
 * A singleton that creates the three skill objects from prefabs, parents them under itself and
 * starts them inactive. Each select method activates one skill, deactivates the other two and
 * records the active one in curSkillScript. unSelectSkill deactivates all three and clears
 * curSkillScript.
 */
using UnityEngine;

public class SkillMgr : MonoBehaviour {
    public GameObject skillPrefab1;
    public GameObject skillPrefab2;
    public GameObject skillPrefab3;
    [HideInInspector]
    public SimpleSkill skill1;
    [HideInInspector]
    public SimpleSkill skill2;
    [HideInInspector]
    public SimpleSkill skill3;
    [HideInInspector]
    public SimpleSkill curSkillScript;


    public static SkillMgr instance;
    /// <summary>
    /// The first instance registers itself; any later one destroys its own GameObject and logs an
    /// error.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            Debug.LogError("more than one SkillMgr found");
        }
    }
	// Use this for initialization
	void Start () {
        // Each prefab must carry a SimpleSkill on its root, or skill1 to skill3 stay null and the
        // select methods throw.
        GameObject skillObj1 = Instantiate(skillPrefab1);
        skill1 = skillObj1.GetComponent<SimpleSkill>();
        GameObject skillObj2 = Instantiate(skillPrefab2);
        skill2 = skillObj2.GetComponent<SimpleSkill>();
        GameObject skillObj3 = Instantiate(skillPrefab3);
        skill3 = skillObj3.GetComponent<SimpleSkill>();

        skillObj1.transform.parent = transform;
        skillObj2.transform.parent = transform;
        skillObj3.transform.parent = transform;
        skillObj1.SetActive(false);
        skillObj2.SetActive(false);
        skillObj3.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void selectSkill1()
    {
        // Only the chosen skill's object is active, so only it receives Start, Update and trigger
        // callbacks.
        curSkillScript = skill1;
        skill1.gameObject.SetActive(true);
        skill2.gameObject.SetActive(false);
        skill3.gameObject.SetActive(false);
    }
    public void selectSkill2()
    {
        curSkillScript = skill2;
        skill1.gameObject.SetActive(false);
        skill2.gameObject.SetActive(true);
        skill3.gameObject.SetActive(false);
    } 
    public void selectSkill3()
    {
        curSkillScript = skill3;
        skill1.gameObject.SetActive(false);
        skill2.gameObject.SetActive(false);
        skill3.gameObject.SetActive(true);
    }
    void unSelectSkill()
    {
        curSkillScript = null;
        skill1.gameObject.SetActive(false);
        skill2.gameObject.SetActive(false);
        skill3.gameObject.SetActive(false);
    }
    /// <summary>
    /// Casting here only deselects every skill.
    /// </summary>
    void castSkill()
    {
        unSelectSkill();
    }
}
