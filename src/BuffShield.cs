/*
 * A shield buff whose hooks do nothing. Its SHD type is what keeps BulletSkill splash from
 * affecting a unit.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/buff/shield")]
public class BuffShield:BuffTemplate {
	public int ShieldHP = 100; 
	public override void OnAdd(BaseUnit target){
	}

	public override void OnEffect(BaseUnit target){}

	public override void OnRemove(BaseUnit target){
	}
}
