/*
 * Drives one skill slot in the UI. It shows the unlocked or locked object and spends energy
 * through a child GridAnimationCtr when the button is clicked. IsLock always returns false and
 * CanActiveThisSkill always returns true, so the unlocked object shows and every click spends
 * energy. CreatAddSpellEffect spawns an effect that is destroyed after 0.5 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellGameObjectsCtr : MonoBehaviour {

    public GameObject UnlockedSkill;
    public GameObject lockedSkill;
    public GameObject SpellEffectPrefab;
    public Transform SpellEffectPrefabParent;
    public Button ActiveSkillBtn;
    GridAnimationCtr GridAnimationCtr;
    public bool CanActiveThisSkill
    {
        get
        {
            return true;
        }
    }
    public bool IsLock
    {
        get
        {
            return false;
        }
    }
    void InitObjects()
    {
        UnlockedSkill.SetActive(!IsLock);
        lockedSkill.SetActive(IsLock);
    }
    public void CreatAddSpellEffect()
    {
        var spellEffect = Instantiate(SpellEffectPrefab,SpellEffectPrefabParent);
        Destroy(spellEffect, 0.5f);
    }
    private void Awake()
    {
        // Found in Awake so the click listener added in Start can use it; a missing child leaves
        // it null and the click throws.
        GridAnimationCtr = transform.GetComponentInChildren<GridAnimationCtr>();
    }
    // Use this for initialization
    void Start () {
        InitObjects();
        ActiveSkillBtn.onClick.AddListener(() =>
        {
            if (CanActiveThisSkill)
            {
                GridAnimationCtr.CostEnergy();
            }
        });
    }
	
	// Update is called once per frame
	void Update () {
		
	}

}
