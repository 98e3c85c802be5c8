using UnityEngine;

// An explosion (ObjectBomb's BoomObject): when it starts it hurts the enemies within bombRadius by bombDamage,
// then it is removed after removeTime.
[System.Serializable]
public class Boom_Remover : RemoverBase {
	public float bombDamage;
	public float bombRadius;
	public float removeTime;
	
	public Boom_Remover () {
		bombRadius = 3.5f;
		removeTime = 3;
	}
	
	public override void SetbombDamage(float damages){
		bombDamage = damages;
	}
	
	public override void SetbombRadius(float rad){
		bombRadius = rad;
	}
	
	public void Start(){
		// Damage is dealt once, in Start. With bombDamage 0 the explosion only shows, then removes
		// itself.
		if(bombDamage > 0) BombDamage(transform.position, bombDamage, bombRadius, false);
		Destroy(gameObject, removeTime);
	}
	
	// 爆炸傷害 : the enemies within radius take damage; the ones it kills are thrown off by the blast
	public static void BombDamage(Vector3 position, float damage, float radius, bool isMGL){
		foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Tag_Enemy")){
			// The distance is measured to the enemy's pivot, and an enemy at exactly radius is
			// still hit.
			if(Vector3.Distance(enemy.transform.position, position) > radius) continue;
			EnemyDoing enemydoing = enemy.GetComponent(typeof(EnemyDoing)) as EnemyDoing;
			// Enemies already at 0 HP are skipped, so overlapping blasts do not hit them again.
			if(enemydoing == null || enemydoing.GetHP() <= 0) continue;
			
			// The force data is set before ApplyDamage so a kill can use it. Example: HP 30 and
			// damage 30 throw the enemy.
			if(enemydoing.GetHP() <= damage){
				enemydoing.SetIsForceDead(1);
				enemydoing.SetForcePower(damage);
				enemydoing.SetForceRadius(radius);
				enemydoing.SetForcePosition(position);
			}
			bool isHostage = (enemy.layer == LayerMask.NameToLayer("Hostage"));
			// The second argument is false for the Hostage layer.
			enemydoing.ApplyDamage(damage, !isHostage, false, false, isMGL);
		}
	}
}
