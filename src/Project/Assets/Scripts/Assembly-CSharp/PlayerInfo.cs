/*
 * Holds one player's health, armor, per-slot ammo and match statistics, plus values kept across
 * matches such as money, the help counter and the free-ammo flags. At match start resetGameInfo
 * calls getEquipmentInfo, which reads stored counts from ConstInstance.StoreItemData into the
 * magazine and reserve arrays. During play, applyDamage, updateHit and the other counters change
 * this state, and getResult packs the totals. updateEquipmentInfo writes remaining armor and ammo
 * back into StoreItemData and reports whether anything is below its limit.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class PlayerInfo
{
		public PlayerInfo()
		{
			this.bulletCurrentCount = new int[]{0, 0, 0};
			this.bulletCurrentTotal = new int[]{0, 0, 0};
			this.weaponKills = new int[]{0, 0, 0};
			var isPaid = ConstInstance.isPaidVersion || ConstInstance.isXperiaPlayPaid;
			// Paid builds start with 100000 money, or 50000 when buildLocal is ko_KR; other builds
			// start at 0.
			this.moneyDefaultValue = isPaid ? ConstInstance.buildLocal != Local.ko_KR ? 100000 : 50000 : 0;
			this.EquipmentDefaultValue = "0,0,0,-1";
			// The four entries are the three ammo slots and the armor slot; -1 means nothing is
			// equipped, so armor starts empty.
			this.EquipmentIndex = new int[]{0, 0, 0, -1};
			this.showHelpCntDefaultValue = 3;
			this.showHelpCnt = 3;
		}
		/// <summary>
		/// Upper bound for hp in updateHP and the value the parameterless resetGameInfo restores.
		/// </summary>
		[System.NonSerialized]
		public static float MAX_HP = 100f;
		/// <summary>
		/// The order is fixed: rounded damage taken, hits, kills, headshots, shots, score, money,
		/// items. Callers read the values by position.
		/// </summary>
		public virtual int[] getResult()
		{
			return new int[]{Mathf.RoundToInt(this.totalHurt),
			this.hitCount,
			this.kill,
			this.headShotCount,
			this.totalShotCount,
			this.killScore,
			this.killMoney,
			this.hitItemCount};
		}
		
		/// <summary>
		/// Unlike the overload below, this one also reloads armor and ammo from the store through
		/// getEquipmentInfo before zeroing the counters.
		/// </summary>
		public virtual void resetGameInfo()
		{
			this.hp = PlayerInfo.MAX_HP;
			this.getEquipmentInfo();
			this.kill = 0;
			this.hitCount = 0;
			this.totalShotCount = 0;
			this.headShotCount = 0;
			this.totalHurt = 0f;
			this.killMoney = 0;
			this.killScore = 0;
			this.hitItemCount = 0;
			this.weaponKills = new int[]{0, 0, 0};
			this.bestHitCombo = 0;
			this.currentHitCombo = 0;
			this.bestGunKillCombo = 0;
			this.bestBombKillCombo = 0;
			this.currentFlashedKillCombo = 0;
			this.bestFlashedKillCombo = 0;
			this.headShotKill = 0;
		}
		
		/// <summary>
		/// Takes hp and armor directly and leaves the ammo arrays and EquipmentIndex unchanged.
		/// </summary>
		public virtual void resetGameInfo(float _hp, float _def)
		{
			this.hp = _hp;
			this.defent = _def;
			this.kill = 0;
			this.hitCount = 0;
			this.totalShotCount = 0;
			this.headShotCount = 0;
			this.totalHurt = 0f;
			this.killMoney = 0;
			this.killScore = 0;
			this.hitItemCount = 0;
			this.weaponKills = new int[]{0, 0, 0};
			this.bestHitCombo = 0;
			this.currentHitCombo = 0;
			this.bestGunKillCombo = 0;
			this.bestBombKillCombo = 0;
			this.currentFlashedKillCombo = 0;
			this.bestFlashedKillCombo = 0;
			this.headShotKill = 0;
		}
		
		/// <summary>
		/// Caps the result at MAX_HP but sets no lower bound. For example, hp 90 plus 25 gives 100.
		/// </summary>
		public virtual void updateHP(float _hp)
		{
			this.hp = Mathf.Min(PlayerInfo.MAX_HP, this.hp + _hp);
		}
		
		/// <summary>
		/// Armor is reset from the item's LIMIT field, and slot 2 gets one supply. After that,
		/// slots 0 and 1 are refilled, and slot 1's reserve is never changed.
		/// </summary>
		public virtual void doReviveUpdateBullet()
		{
			this.defent = ((this.EquipmentIndex[3] != -1) ? int.Parse(LevelData.ItemFullData[3][this.EquipmentIndex[3]][LevelData.ITEM_SUBITEM_LIMIT]) : 0);
			this.addSupplyBullet(2);
			for (var i = 0; i < 2; i++) {
				// When the carried ammo is below the stored count, the magazine is filled to full
				// size and, for slot 0, the reserve becomes the stored count minus the magazine.
				if ((this.bulletCurrentTotal[i] + this.bulletCurrentCount[i]) < ConstInstance.StoreItemData[i][this.EquipmentIndex[i]][2]) { 
					this.bulletCurrentCount[i] = (int)LevelData.Weapons_Data_List[i][this.EquipmentIndex[i]][0];
					if (i != 1) {
						this.bulletCurrentTotal[i] = ConstInstance.StoreItemData[i][this.EquipmentIndex[i]][2] - this.bulletCurrentCount[i];
					}
;
				}
				 else {
					// Tops up the magazine from the reserve. For example, a size of 30, a current
					// count of 10 and a reserve of 50 give plusCount 20, so the magazine becomes
					// 30 and the reserve 30.
					var plusCount = Mathf.Min(LevelData.Weapons_Data_List[i][this.EquipmentIndex[i]][0] - this.bulletCurrentCount[i], (float)this.bulletCurrentTotal[i]);
					this.bulletCurrentCount[i] = (int)(this.bulletCurrentCount[i] + plusCount);
					if (i != 1) {
						this.bulletCurrentTotal[i] = (int)(this.bulletCurrentTotal[i] - plusCount);
					}
;
				}
;
			}
;
		}
		
		/// <summary>
		/// Does nothing when the slot is -1. Slot 2 adds its supply straight to the current count,
		/// and the other slots add to the reserve. Both are capped at 999.
		/// </summary>
		public virtual void addSupplyBullet(int idx)
		{
			if (this.EquipmentIndex[idx] >= 0) {
				if (idx == 2) {
					this.bulletCurrentCount[idx] = Mathf.Min(999, this.bulletCurrentCount[idx] + int.Parse(LevelData.ItemFullData[idx][this.EquipmentIndex[idx]][LevelData.ITEM_SUBITEM_SUPPLY]));
				} else {
					this.bulletCurrentTotal[idx] = Mathf.Min(999, this.bulletCurrentTotal[idx] + int.Parse(LevelData.ItemFullData[idx][this.EquipmentIndex[idx]][LevelData.ITEM_SUBITEM_SUPPLY]));
				}
;
			}
;
		}
		
		public virtual void getEquipmentInfo()
		{
			// The free-ammo refills run first, so the stored counts read below are already at
			// their limits.
			this.updateFreeBullet();
			this.updateFreeGrenade();
			this.defent = ((this.EquipmentIndex[3] != -1) ? ConstInstance.StoreItemData[3][this.EquipmentIndex[3]][2] : 0);
			this.bulletCurrentCount = new int[]{0, 0, 0};
			this.bulletCurrentTotal = new int[]{0, 0, 0};
			// Each equipped slot puts its whole stored count into the reserve and then moves up to
			// one magazine into the current count. Slot 1 keeps the full reserve as well.
			for (var i = 0; i < 3; i++) {
				if (this.EquipmentIndex[i] != -1) { 
					this.bulletCurrentTotal[i] = ConstInstance.StoreItemData[i][this.EquipmentIndex[i]][2];
					if (this.bulletCurrentTotal[i] != 0) { 
						var plusCount = Mathf.Min(LevelData.Weapons_Data_List[i][this.EquipmentIndex[i]][0] - this.bulletCurrentCount[i], (float)this.bulletCurrentTotal[i]);
						this.bulletCurrentCount[i] = (int)(this.bulletCurrentCount[i] + plusCount);
						if (i != 1) {
							this.bulletCurrentTotal[i] = (int)(this.bulletCurrentTotal[i] - plusCount);
						}
;
					}
;
				}
;
			}
;
		}
		
		/// <summary>
		/// Returns true when the armor is below the item's BONUS value, or when the ammo stored for
		/// slot 0 or slot 2 is below its LIMIT.
		/// </summary>
		public virtual bool updateEquipmentInfo()
		{
			var resupply = false;
			if (this.EquipmentIndex[3] != -1) {
				ConstInstance.StoreItemData[3][this.EquipmentIndex[3]][2] = (int)this.defent;
				if (this.defent < (float)int.Parse(LevelData.ItemFullData[3][this.EquipmentIndex[3]][LevelData.ITEM_SUBITEM_BONUS])) {
					resupply = true;
				}
;
			}
;
			for (var i = 0; i < 3; i++) {
				if (this.EquipmentIndex[i] != -1 && i != 1) { 
					// Writes the magazine plus the reserve back, capped at LIMIT. A free-ammo flag
					// then overwrites it with LIMIT, so a free slot never asks for resupply.
					ConstInstance.StoreItemData[i][this.EquipmentIndex[i]][2] = Mathf.Min(int.Parse(LevelData.ItemFullData[i][this.EquipmentIndex[i]][LevelData.ITEM_SUBITEM_LIMIT]), this.bulletCurrentTotal[i] + this.bulletCurrentCount[i]);
					if (i == 0) {
						this.updateFreeBullet();
					} else if (i == 2) {
						this.updateFreeGrenade();
					}
;
					if (ConstInstance.StoreItemData[i][this.EquipmentIndex[i]][2] < int.Parse(LevelData.ItemFullData[i][this.EquipmentIndex[i]][LevelData.ITEM_SUBITEM_LIMIT])) {
						resupply = true;
					}
;
				}
;
			}
;
			return resupply;
		}
		
		/// <summary>
		/// The result is remapped: index 0 is whether hp is below MAX_HP, index 1 is slot 0's ammo
		/// shortage, and index 2 is slot 2's. Slot 1 is never checked.
		/// </summary>
		public virtual bool[] checkSupplyInfo()
		{
			var ret = new bool[]{false, false, false};
			for (var i = 0; i < 3; i++) {
				if (this.EquipmentIndex[i] != -1 && i != 1 && (this.bulletCurrentTotal[i] + this.bulletCurrentCount[i]) < int.Parse(LevelData.ItemFullData[i][this.EquipmentIndex[i]][LevelData.ITEM_SUBITEM_LIMIT])) { 
					ret[i] = true;
				}
;
			}
;
			ret[1] = ret[0];
			ret[0] = (this.hp < PlayerInfo.MAX_HP);
			return ret;
		}
		
		public virtual bool[] checkBulletEmpty()
		{
			// A slot with nothing equipped stays false.
			var empty = new bool[]{false, false, false};
			for (var i = 0; i < 3; i++) {
				if (this.EquipmentIndex[i] != -1) { 
					empty[i] = ((this.bulletCurrentTotal[i] + this.bulletCurrentCount[i]) == 0);
				}
;
			}
;
			return empty;
		}
		
		public virtual void updatePlayerMoney(int updateMoney)
		{
			if (Debug.isDebugBuild) {
				Debug.Log(("PlayerInfo updatePlayerMoney() money = " + money) + "+" + updateMoney);
			}
;
			this.money += updateMoney;
		}
		
		public virtual void updateShowHelpCnt()
		{
			if (Debug.isDebugBuild) {
				Debug.Log("PlayerInfo updateShowHelpCnt() showHelpCnt = " + this.showHelpCnt);
			}
;
			// Counts down to 0 and then stays there.
			this.showHelpCnt--;
			if (this.showHelpCnt < 0) {
				this.showHelpCnt = 0;
			}
;
		}
		
		public virtual void updateKill()
		{
			this.kill++;
		}
		
		public virtual void updateShot()
		{
			this.totalShotCount++;
		}
		
		public virtual void updateHit(bool isHit)
		{
			// A miss resets the current streak, and bestHitCombo keeps the highest streak seen.
			if (isHit) {
				this.hitCount++;
				this.currentHitCombo++;
				if (this.currentHitCombo > this.bestHitCombo) {
					this.bestHitCombo = this.currentHitCombo;
				}
;
			} else {
				this.currentHitCombo = 0;
			}
;
		}
		
		public virtual void updateheadShot()
		{
			this.headShotCount++;
		}
		
		/// <summary>
		/// Returns true while hp is at least 0.5. totalHurt adds the full damage no matter how much
		/// the armor absorbed.
		/// </summary>
		public virtual bool applyDamage(float damage)
		{
			if (this.defent > 0) { 
				// The item's BLOCK value is a percentage, so 50 becomes 0.5. EquipmentIndex[3] is
				// read only when armor is above zero.
				float block = int.Parse(LevelData.ItemFullData[3][this.EquipmentIndex[3]][LevelData.ITEM_SUBITEM_BLOCK]);
				block /= 100;
				if (Debug.isDebugBuild) {
					Debug.Log("ConstInstance PlayerInfo applyDamage() block=" + block);
				}
;
				// With damage 20, block 0.5 and armor 30, the armor falls to 20 and hp by 10. With
				// armor 5, hp falls by (20-5)*0.5 = 7.5 and the armor becomes 0.
				if ((this.defent - (damage * block)) >= 0) { 
					this.defent = Mathf.Max((float)0, this.defent - (damage * block));
					this.hp = Mathf.Max((float)0, this.hp - (damage * (1 - block)));
				} else {
					this.hp = Mathf.Max((float)0, this.hp - ((damage - this.defent) * (1 - block)));
					this.defent = 0;
				}
;
			} else { 
				this.hp = Mathf.Max((float)0, this.hp - damage);
			}
;
			this.totalHurt += damage;
			return !(this.hp < 0.5f);
		}
		
		public virtual void updateFreeBullet()
		{
			if (this.freeBullet) {
				this.updateFreeBullet(this.EquipmentIndex[0]);
			}
;
		}
		
		/// <summary>
		/// Sets the stored count of the given slot 0 item to its LIMIT, so each call to
		/// getEquipmentInfo starts with the maximum ammo.
		/// </summary>
		public virtual void updateFreeBullet(int _equipment_index)
		{
			if (this.freeBullet) {
				var itemIndex = 0;
				ConstInstance.StoreItemData[itemIndex][_equipment_index][2] = int.Parse(LevelData.ItemFullData[itemIndex][_equipment_index][LevelData.ITEM_SUBITEM_LIMIT]);
			}
;
		}
		
		public virtual void updateFreeGrenade()
		{
			if (this.freeGrenade) {
				this.updateFreeGrenade(this.EquipmentIndex[2]);
			}
;
		}
		
		/// <summary>
		/// Does the same for slot 2 items when freeGrenade is set.
		/// </summary>
		public virtual void updateFreeGrenade(int _equipment_index)
		{
			if (this.freeGrenade) {
				var itemIndex = 2;
				ConstInstance.StoreItemData[itemIndex][_equipment_index][2] = int.Parse(LevelData.ItemFullData[itemIndex][_equipment_index][LevelData.ITEM_SUBITEM_LIMIT]);
			}
;
		}

    public float hp;
    /// <summary>
    /// Armor points. Damage takes from these before hp, and they are stored back into the armor
    /// item's StoreItemData entry.
    /// </summary>
    public float defent;
    public int kill;
    public int hitCount;
    public int totalShotCount;
    public int headShotCount;
    public int killMoney;
    public int killScore;
    public float totalHurt;
    public int hitItemCount;
    /// <summary>
    /// Indexed by slot 0–2 and paired with bulletCurrentTotal. Together they give the ammo a slot
    /// carries.
    /// </summary>
    public int[] bulletCurrentCount;
    public int[] bulletCurrentTotal;
    public int[] weaponKills;
    public int bestHitCombo;
    public int currentHitCombo;
    public int bestGunKillCombo;
    public int bestBombKillCombo;
    public int currentFlashedKillCombo;
    public int bestFlashedKillCombo;
    public int headShotKill;
    public int moneyDefaultValue;
    public int money;
    public string EquipmentDefaultValue;
    public int[] EquipmentIndex;
    public int showHelpCntDefaultValue;
    public int showHelpCnt;
    public bool freeBulletDefaultValue;
    public bool freeBullet;
    public bool freeGrenadeDefaultValue;
    public bool freeGrenade;
}
