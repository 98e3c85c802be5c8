using System;
using UnityEngine;

// A grenade or rocket: the player's (thrown by WeaponsManager) goes off after removeTime, a rocket also where it
// hits; an enemy's (lobbed by Bomb, SetUseITween) goes off where the lob ends and hurts only the player.
// Shot down by the player (HitDead) it goes off at once. A grenade of no more than LevelData.Grenade_Damage_Min
// damage is a flash grenade: that damage is the time it stuns the enemies around.
[Serializable]
public class Grenade_Remover : RemoverBase
{
	public GameObject BoomObject; // explosion
	public float bombDamage;
	public float bombRadius;
	public float removeTime;

	private bool isRocket;
	private bool useITween;
	private bool onlyHitPlayer;
	private float passTime;
	private bool isDead;

	public Grenade_Remover()
	{
		bombDamage = 100;
		bombRadius = 3.5f;
		removeTime = 2;
	}

	public override void SetbombDamage(float damages)
	{
		bombDamage = damages;
	}

	public override void SetbombRadius(float rad)
	{
		bombRadius = rad;
	}

	public void SetRocket(bool rocket)
	{
		isRocket = rocket;
	}

	public void SetUseITween(bool use)
	{
		useITween = use;
	}

	public void SetOnlyHitPlayer(bool only)
	{
		onlyHitPlayer = only;
	}

	public void Update()
	{
		if (useITween) return;
		passTime += Time.deltaTime;
		if (passTime >= removeTime) Dead();
	}

	public void OnCollisionEnter(Collision collision)
	{
		if (isRocket && !useITween) Dead();
	}

	public override void Dead()
	{
		if (isDead) return;
		isDead = true;

		Vector3 position = transform.position;
		if (BoomObject) BombEffectAmountManager.Add((GameObject)Instantiate(BoomObject, position, Quaternion.identity));

		if (onlyHitPlayer) {
			GameObject player = GameObject.FindWithTag("Player");
			if (player && Vector3.Distance(player.transform.position, position) <= bombRadius) {
				GameControlBase playerScript = player.GetComponentInChildren(typeof(GameControlBase)) as GameControlBase;
				if (playerScript) playerScript.applyDamage(bombDamage);
			}
		} else if (bombDamage <= LevelData.Grenade_Damage_Min) {
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Tag_Enemy")) {
				EnemyAI_Base enemyAI = enemy.GetComponent(typeof(EnemyAI_Base)) as EnemyAI_Base;
				if (enemyAI && Vector3.Distance(enemy.transform.position, position) <= bombRadius) enemyAI.setFlashTime(bombDamage);
			}
		} else {
			Boom_Remover.BombDamage(position, bombDamage, bombRadius, isRocket);
		}

		Destroy(transform.root.gameObject);
	}
}
