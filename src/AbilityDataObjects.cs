/*
 * Editor-created asset holding six prefab references: arcane and fire, each with base, ultra and
 * active variants.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/创建技能配置")]
public class AbilityDataObjects : ScriptableObject {
    public GameObject arcane;
    public GameObject arcaneUltra;
    public GameObject arcaneActive;
    public GameObject fire;
    public GameObject fireUltra;
    public GameObject fireActive;
}
