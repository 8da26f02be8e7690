using UnityEngine;

public class AttackMgr : MonoBehaviour
{



    public enum AttackType
    {
        normal = 0,
        overload = 1        //Ultimate time
    };

    AttackType curAttackType;

    public void switchAttackType(AttackType toType)
    {
        curAttackType = toType;
    }



    // Use this for initialization
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {

    }
}
