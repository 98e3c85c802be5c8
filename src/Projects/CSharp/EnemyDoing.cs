/*
 * Tracks an enemy's health and hit flash and turns its death into a ragdoll swap or a death
 * animation, depending on the effect level. ApplyDamage lowers HP, adds to an interrupt counter
 * and tints the renderers through SetHurt. At zero HP it calls Dead and reports the kill to
 * GameControl. At High effect level, Start creates deadReplacement as an inactive child, and Dead
 * detaches it, passes on force settings, copies the live pose onto it and destroys the enemy.
 * Otherwise Dead cross-fades a death animation, and Update destroys the object when the fade ends.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
[System.Serializable]
public class EnemyDoing : MonoBehaviour
{
	public GameObject deadReplacement;
	public float HP;
	public int AttPower;
	public bool IsHurt;
	public float HurtTime;
	private float HurtTimeCnt;
	public Color HurtColor;
	private Color OriginalColor;
	public Renderer[] AllRenderer;
	public AudioClip HurtSound;
	/// <summary>
	/// Once damageCount reaches this, isInterrupt reports true until resetInterruptCount clears
	/// both.
	/// </summary>
	public float InterruptCount;
	private bool IsInterrupt;
	private float damageCount;
	private bool IsHit;
	private float forcePower;
	private float forceRadius;
	private Vector3 forcePosition;
	private int isForceDead;
	
	private EnemyExtraDoing EEDScript;
	private GameControl GCScript;
	private Effect_Level effectLevel;
	[HideInInspector]
	public GameObject deadObject;
	private EnemyDeadDoing deadScript;
	private AIAnimation_Base aiAnimation;
	private bool IsDead;
	private float deadExtendTime;
	private float deadCrossFadeTime;
	private float deadPassTime;
	public EnemyDoing() {
		HP = 100;
		AttPower = 100;
		HurtTime = 0.02f;
		HurtColor = Color.red;
		InterruptCount = 500;
		deadExtendTime = 0.5f;
		deadCrossFadeTime = 0.3f;
	}
	public virtual void Awake() {
		if(AllRenderer.Length > 0) {
			// Only the first renderer's color is saved, and it is the color every renderer gets
			// back after a flash.
			if(AllRenderer[0] != null) OriginalColor = AllRenderer[0].renderer.material.GetColor("_Color"); else if(Debug.isDebugBuild) Debug.LogError(" *AllRenderer[0]  is Empty ! name:" + transform.name);
		}else if(Debug.isDebugBuild) Debug.LogWarning(" *AllRenderer  is Empty ! name:" + transform.name);
	}
	public virtual void Start() {
		// Starting equal to HurtTime means no flash is pending.
		HurtTimeCnt = HurtTime;
		EEDScript = (EnemyExtraDoing)GetComponent("EnemyExtraDoing");
		GameObject player = GameObject.FindWithTag("Player");
		GCScript = (GameControl)player.GetComponentInChildren(typeof(GameControl));
		effectLevel = ConstInstance.getEffectLevel();
		if(effectLevel == Effect_Level.High) {
			if(deadReplacement) {
				// The body is built early, scaled by EEDScript.localSize and deactivated, so Dead
				// only has to reveal it.
				deadObject = (GameObject)UnityEngine.Object.Instantiate(deadReplacement);
				deadScript = (EnemyDeadDoing)deadObject.GetComponent("EnemyDeadDoing");
				deadObject.transform.parent = transform;
				deadObject.transform.localPosition = Vector3.zero;
				deadObject.transform.localScale = deadObject.transform.localScale * EEDScript.localSize;
				deadObject.SetActiveRecursively(false);
			}
		}else {
			// aiAnimation is fetched only at other effect levels, which are the only path where
			// Update and Dead use it.
			aiAnimation = (AIAnimation_Base)GetComponent(typeof(AIAnimation_Base));
		}
	}
	public virtual void Update() {
		if(IsDead) {
			deadPassTime += Time.deltaTime;
			// Destroys the enemy once the death cross-fade plus its extension time is over.
			if(!aiAnimation.isCrossFading(deadPassTime, deadCrossFadeTime, deadExtendTime)) {
				Destroy(gameObject);
				return;
			}
		}
		if(IsHurt) {
			// IsHit stays true only until the next Update after a hit.
			IsHit = false;
			HurtTimeCnt += Time.deltaTime;
			if(HurtTimeCnt > HurtTime) {
				HurtTimeCnt = HurtTime;
				IsHurt = false;
				SetModelColor(OriginalColor);
			}
		}
	}
	public virtual void GetHP(Hashtable ht) {
		// Hashtable.Add throws if the key "1" is already present, so the table passed in must not
		// hold it yet.
		ht.Add("1", HP);
	}
	public virtual float GetHP() {
		return HP;
	}
	public virtual void SetHP(float hp) {
		HP = hp;
	}
	public virtual bool GetIsHit() {
		return IsHit;
	}
	public virtual void SetIsHit(bool isset) {
		IsHit = isset;
	}
	public virtual void SetWeaponDamage(float damage) {
		// The cast truncates: 12.9 becomes 12.
		AttPower = (int)damage;
	}
	public virtual int GetWeaponDamage() {
		return AttPower;
	}
	public virtual bool ApplyDamage(float damage, bool updateKill, bool isGunShot) {
		return ApplyDamage(damage, updateKill, isGunShot, false);
	}
	public virtual bool ApplyDamage(float damage, bool updateKill, bool isGunShot, bool isHeadShot) {
		return ApplyDamage(damage, updateKill, isGunShot, isHeadShot, false);
	}
	public virtual bool ApplyDamage(float damage, bool updateKill, bool isGunShot, bool isHeadShot, bool isMGL) {
		// Hits after death are ignored and return false, so a kill is reported only once.
		if(HP <= 0) {
			if(Debug.isDebugBuild) Debug.Log(name + "EnemyDoing ApplyDamage HP <= 0 ");
			return false;
		}
		HP -= damage;
		damageCount += damage;
		// With the default 500, hits of 200, 200 and 150 set the interrupt on the third.
		if(damageCount >= InterruptCount) IsInterrupt = true;
		if(Debug.isDebugBuild) Debug.Log("ApplyDamage = " + damage + " , now HP: " + HP + ",damageCount = " + damageCount);
		SetHurt();
		if(HP <= 0) {
			HP = 0;
			Dead();
			EnemyAI_Base enemy;
			enemy = (EnemyAI_Base)this.gameObject.GetComponent(typeof(EnemyAI_Base));
			GCScript.killEnemy(this.gameObject, updateKill, isGunShot, isHeadShot, enemy.isFlashed, isMGL);
			if(EEDScript != null && EEDScript.StaminaToBreakBulletPath((int)damage)) {
			}
		}
		// True only for the killing hit.
		return HP <= 0;
	}
	public virtual void resetInterruptCount() {
		damageCount = 0;
		IsInterrupt = false;
	}
	public virtual bool isInterrupt() {
		return IsInterrupt;
	}
	public virtual void SetForcePower(float power) {
		forcePower = power;
	}
	public virtual void SetForceRadius(float radius) {
		forceRadius = radius;
	}
	public virtual void SetForcePosition(Vector3 position) {
		forcePosition = position;
	}
	public virtual void SetIsForceDead(int isforce) {
		isForceDead = isforce;
	}
	public virtual void SetHurt() {
		IsHurt = true;
		// Starting just below zero keeps the red flash through the current frame's Update and for
		// HurtTime (0.02 s by default) after it.
		HurtTimeCnt = -Time.deltaTime;
		IsHit = true;
		SetModelColor(HurtColor);
		if(EEDScript != null) EEDScript.SetBigHeadPicIdx(1);
		if(HurtSound) AudioSource.PlayClipAtPoint(HurtSound, transform.position);
	}
	public virtual void SetModelColor(Color color) {
		foreach (Renderer ar in AllRenderer) {
			if(ar != null) ar.renderer.material.color = color;		// 顔の色も変えてしまう
		}
	}
	public virtual void Dead() {
		// High effect level: swap in the prepared ragdoll and destroy the live enemy.
		if(effectLevel == Effect_Level.High) {
			if(animation.isPlaying) animation.Stop();
			if(deadObject) {
				deadObject.transform.parent = null;
				if(isForceDead > 0 && deadScript != null) {
					deadScript.forcePower = forcePower;
					deadScript.forceRadius = forceRadius;
					deadScript.forcePosition = forcePosition;
					deadScript.isForceDead = isForceDead;
				}
				RecursiveDeepActivation(transform, deadObject.transform);
				if(EEDScript != null) EEDScript.FallOnHandWeapons();
			}
			if(EEDScript != null) EEDScript.StopBulletPath();
			Destroy(gameObject);
		}else {
			// Other levels: IsDead starts Update's timer, which destroys the object after the
			// fade.
			IsDead = true;
			Destroy((EnemyAI_Base)this.GetComponent(typeof(EnemyAI_Base)));
			aiAnimation.CrossFadeDeath(deadCrossFadeTime);
			if(EEDScript != null) EEDScript.StopBulletPath();
		}
		// The death sound plays on the ragdoll when it exists, otherwise on this object.
		if(deadObject) AddSoundToGameObject(deadObject.transform); else AddSoundToGameObject(transform);
	}
	public virtual void AddSoundToGameObject(Transform tf) {
		AudioDynamicObject buff;
		buff = (AudioDynamicObject)GetComponent("AudioDynamicObject");
		if(buff != null) {
			buff.PlaySound(tf);
		}
	}
	/// <summary>
	/// Activates dst and copies world position and rotation from src, then recurses into each dst
	/// child that has a same-named child under src; unmatched children keep their prefab pose.
	/// </summary>
	public virtual void RecursiveDeepActivation(Transform src, Transform dst) {
		dst.gameObject.active = true;
		dst.position = src.position;
		dst.rotation = src.rotation;
		foreach (Transform dchild in dst) {
			Transform schild = src.Find(dchild.name);
			if(schild) {
				RecursiveDeepActivation(schild, dchild);
			}
		}
		
	}
	public virtual void Main() {
	}
}
