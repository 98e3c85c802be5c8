/*
 * Manages the weapon an enemy holds and what happens when it attacks. AddDummyObject puts an
 * instance of the right-hand or left-hand weapon prefab on the matching hand dummy, depending on
 * IsRightDirection. It then finds the weapon's "Dummy_bullet" and "Dummy_fire" children, which are
 * used for shell ejection, the muzzle flash and rocket loading. Attack dispatches on WeaponsKind:
 * it throws the held grenade, fires a gun (shell, flash and, for continuous guns, a bullet path),
 * or launches the loaded rocket. SetDirection and SetTarget should come before AddDummyObject and
 * Attack, since placement and aiming read IsRightDirection and WeaponsTarget. Update separately
 * counts down the big-head and hurt-texture timers.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyExtraDoing : MonoBehaviour
{
    /// <summary>
    /// Stored and exchanged as an int through SetWeaponsKind and GetWeaponsKind, so the order fixes
    /// the numbers: GRENADE 0, GUN 1, CONTINUOUS_GUN_2 2, CONTINUOUS_GUN_3 3, ROCKET 4.
    /// </summary>
    [Serializable]
    public enum WEAPONS_KIND
    {
        GRENADE = 0,
        GUN,
        CONTINUOUS_GUN_2,
        CONTINUOUS_GUN_3,
        ROCKET
    }

    public WEAPONS_KIND WeaponsKind = WEAPONS_KIND.GRENADE;
    public GameObject BulletPathObject;
    /// <summary>
    /// Only the most recent path made by AddBulletPath; StopBulletPath and StaminaToBreakBulletPath
    /// act on this one alone.
    /// </summary>
    private GameObject DynamicBulletPathObject;

    // Frame variables common to all components
    public Transform MySelfDummyRObject;
    public Transform MySelfDummyLObject;
    public GameObject WeaponsRObject;
    public GameObject WeaponsLObject;
    public GameObject WeaponsOutObject;
    public Transform WeaponsTarget;
    public float WeaponsHight = 3;
    public float WeaponsFlyTime = 3;
    public Transform BulletDummyObject;
    public GameObject BulletObject;
    public GameObject BulletOutObject;

    /// <summary>
    /// Rocket loaded under BulletDummyObject or under the dropped weapon's "Dummy_fire"; once
    /// destroyed it compares equal to null, which lets AddBulletObject load again.
    /// </summary>
    private GameObject DynamicBulletObject;

    // Frame variables related to the rifle
    public GameObject ShellObject;
    /// <summary>
    /// Cleared when a new weapon is instantiated and by FireRocket; set when a rocket is loaded or
    /// a grenade's shell is dropped. AddBulletObject loads only while it is false, and the grenade
    /// paths strip the shell child from spawned copies while it is true.
    /// </summary>
    private bool IsProduceShell;
    public Transform ShellDummyRObject;
    public Transform ShellDummyLObject;
    /// <summary>
    /// Base force for ejected shells (x negated) and for dropped treasure (x kept).
    /// </summary>
    public Vector3 ShellVForce = new Vector3(-50, 100, -25);
    public Transform GunFireDummyObject;
    public GameObject GunFireObject;
    public float GunFireObjectSize = 1;
    private GameObject DynamicGunFireObject;
    /// <summary>
    /// Seconds the muzzle flash stays visible after each shot; DynamicGunFireTimes counts up toward
    /// it in LateUpdate.
    /// </summary>
    public float DynamicGunFireTime = 0.03f;
    private float DynamicGunFireTimes;
    /// <summary>
    /// Steps by 45 degrees per shot, so successive flashes are rotated 0, 45, ... 315 and then back
    /// to 0.
    /// </summary>
    private float GunFireRotationZ;

    // dynamic control variable
    private GameObject DynamicObject;
    [HideInInspector] public float BigHeadTime = 10;
    /// <summary>
    /// Awake sets the counter equal to BigHeadTime, so the timer is idle until something sets it
    /// back to 0.
    /// </summary>
    private float BigHeadTimeCnt;
    private float OriginalBigHeadSize;
    public float HurtTime = 3;
    /// <summary>
    /// Same idle-until-reset scheme as BigHeadTimeCnt; reset by SetBigHeadPicIdx with a nonzero
    /// index.
    /// </summary>
    private float HurtTimeCnt;
    private bool IsRightDirection;
    public GameObject MySelfBigHeadObject;
    [HideInInspector] public Transform FallTreasureDummyObject;
    private GameObject FallTreasureObject;
    private BulletMarkPath bulletmarkScript;

    // Reference Object
    private EnemyDoing EDScript;
    private GameControl GCScript;
    private AudioDynamicObjectOnEnemy ADOEScript;
    private AudioSource MyASDynamicObject;

    //------ For External Variable ------
    public float localSize = 1;

    public virtual bool AddDummyObject()
    {
        return AddDummyObject(false, false);
    }

    public virtual bool AddDummyObject(bool reallocate, bool reload)
    {
        var isAdded = false;
        if (WeaponsKind == WEAPONS_KIND.GRENADE)
        {
            // Grenades are used up by each throw, so a grenade always recreates and re-equips its
            // weapon.
            reallocate = true;
            reload = true;
        }
        // Already holding a weapon with nothing forced counts as success.
        if (DynamicObject != null && !reallocate && !reload) return true;
        if (DynamicObject == null || reallocate)
            if (IsRightDirection) isAdded = AddDummyRObject();
            else isAdded = AddDummyLObject();
        // A reload-only call (weapon kept, reload true) still refreshes the dummies but returns
        // false, because isAdded stays false.
        if (isAdded || reload)
            if (WeaponsKind == WEAPONS_KIND.GUN || WeaponsKind == WEAPONS_KIND.CONTINUOUS_GUN_2 || WeaponsKind == WEAPONS_KIND.CONTINUOUS_GUN_3)
            {
                // Both shell dummies point to the same "Dummy_bullet" child; the search stops once
                // the shell and fire dummies are both found.
                if (!ShellDummyRObject || !GunFireDummyObject)
                    foreach (var dummyObject in DynamicObject.GetComponentsInChildren<Transform>())
                    {
                        if (dummyObject.name == "Dummy_bullet")
                        {
                            ShellDummyRObject = dummyObject;
                            ShellDummyLObject = dummyObject;
                        }
                        if (dummyObject.name == "Dummy_fire") GunFireDummyObject = dummyObject;
                        if (ShellDummyRObject && GunFireDummyObject) break;
                    }
            }
            else if (WeaponsKind == WEAPONS_KIND.ROCKET)
                if (!BulletDummyObject || reload)
                {
                    foreach (var dummyObject in DynamicObject.GetComponentsInChildren<Transform>())
                    {
                        if (dummyObject.name == "Dummy_fire") BulletDummyObject = dummyObject;
                        if (BulletDummyObject) break;
                    }
                    AddBulletObject();
                }

        return isAdded;
    }

    public virtual void AddBulletObject()
    {
        // Loads at most one rocket: it needs no rocket already present, IsProduceShell false, and
        // both the dummy and the prefab.
        if (DynamicBulletObject == null && !IsProduceShell && BulletDummyObject != null && BulletObject != null)
        {
            DynamicBulletObject = Instantiate(BulletObject) as GameObject;
            if (DynamicBulletObject != null)
            {
                DynamicBulletObject.transform.parent = BulletDummyObject;
                DynamicBulletObject.transform.rotation = BulletDummyObject.rotation;
                DynamicBulletObject.transform.localPosition = Vector3.zero;
                // Exact comparison with 1 using float.Epsilon, so any other value, e.g. 0.5,
                // halves the prefab's own scale.
                if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                    DynamicBulletObject.transform.localScale = DynamicBulletObject.transform.localScale * localSize;
            }
            IsProduceShell = true;
        }
    }

    /// <summary>
    /// If a weapon is already held, it is moved to the right hand only when facing right, but true
    /// is returned either way. Otherwise a fresh right-hand weapon is created whichever way the
    /// enemy faces. It returns false only when there is no weapon and no right dummy or prefab.
    /// </summary>
    public virtual bool AddDummyRObject()
    {
        bool retValue;

        if (DynamicObject)
        {
            if (IsRightDirection && MySelfDummyRObject)
            {
                DynamicObject.transform.parent = MySelfDummyRObject;
                DynamicObject.transform.rotation = MySelfDummyRObject.rotation;
                DynamicObject.transform.localPosition = Vector3.zero;
                if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                    DynamicObject.transform.localScale = DynamicObject.transform.localScale * localSize;
            }
            retValue = true;
        }
        else if (MySelfDummyRObject && WeaponsRObject)
        {
            DynamicObject = Instantiate(WeaponsRObject) as GameObject;
            if (DynamicObject != null)
            {
                DynamicObject.transform.parent = MySelfDummyRObject;
                DynamicObject.transform.rotation = MySelfDummyRObject.rotation;
                DynamicObject.transform.localPosition = Vector3.zero;
                if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                    DynamicObject.transform.localScale = DynamicObject.transform.localScale * localSize;
            }
            // A new weapon starts unloaded, so AddBulletObject may put a rocket in it.
            IsProduceShell = false;
            retValue = true;
        }
        else retValue = false;
        return retValue;
    }

    /// <summary>
    /// Mirror of AddDummyRObject for the left hand and the !IsRightDirection case.
    /// </summary>
    public virtual bool AddDummyLObject()
    {
        bool retValue;

        if (DynamicObject)
        {
            if (!IsRightDirection && MySelfDummyLObject)
            {
                DynamicObject.transform.parent = MySelfDummyLObject;
                DynamicObject.transform.rotation = MySelfDummyLObject.rotation;
                DynamicObject.transform.localPosition = Vector3.zero;
                if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                    DynamicObject.transform.localScale = DynamicObject.transform.localScale * localSize;
            }
            retValue = true;
        }
        else if (MySelfDummyLObject && WeaponsLObject)
        {
            DynamicObject = Instantiate(WeaponsLObject) as GameObject;
            if (DynamicObject != null)
            {
                DynamicObject.transform.parent = MySelfDummyLObject;
                DynamicObject.transform.rotation = MySelfDummyLObject.rotation;
                DynamicObject.transform.localPosition = Vector3.zero;
                if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                    DynamicObject.transform.localScale = DynamicObject.transform.localScale * localSize;
            }
            IsProduceShell = false;
            retValue = true;
        }
        else retValue = false;
        return retValue;
    }

    public virtual bool DelDummyObject()
    {
        bool retValue;

        if (DynamicObject)
        {
            // Unity destroys at the end of the frame; detaching first removes it from the hand
            // hierarchy at once.
            DynamicObject.transform.parent = null;
            Destroy(DynamicObject);
            retValue = true;
        }
        else retValue = false;
        return retValue;
    }

    /// <summary>
    /// Removes the loaded rocket, not the held weapon; returns false when none is loaded.
    /// </summary>
    public virtual bool DelWeaponDummyObject()
    {
        bool retValue;

        if (DynamicBulletObject)
        {
            DynamicBulletObject.transform.parent = null;
            Destroy(DynamicBulletObject);
            retValue = true;
        }
        else retValue = false;
        return retValue;
    }

    /// <summary>
    /// Any size above the original restarts BigHeadTimeCnt, so Update restores the original after
    /// BigHeadTime seconds. A size at or below the original leaves the timer untouched.
    /// </summary>
    public virtual void SetBigHeadSize(float bgs)
    {
        if (MySelfBigHeadObject != null)
        {
            if (!(bgs <= OriginalBigHeadSize))
                BigHeadTimeCnt = 0;
            MySelfBigHeadObject.transform.localScale = new Vector3(bgs, bgs, bgs);
        }
    }

    /// <summary>
    /// Example: original scale 2 and time 5 give a head scale of 3, which Update sets back to 2
    /// five seconds later.
    /// </summary>
    public virtual void SetBigHeadMode(float time)
    {
        BigHeadTime = time;
        BigHeadTimeCnt = 0;
        if (MySelfBigHeadObject != null)
            SetBigHeadSize(OriginalBigHeadSize * 1.5f);
    }

    /// <summary>
    /// Shifts the texture by idx * 0.5 horizontally, so idx 0 shows offset 0 and idx 1 shows offset
    /// 0.5. A nonzero idx restarts the hurt timer, and Update calls this with 0 when HurtTime runs
    /// out. A HurtTime of 0 turns the effect off.
    /// </summary>
    public virtual void SetBigHeadPicIdx(int idx)
    {
        if (Math.Abs(HurtTime) < float.Epsilon) return;
        if (MySelfBigHeadObject != null && idx >= 0)
        {
            MySelfBigHeadObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(idx * 0.5f, 0));
            if (idx > 0) HurtTimeCnt = 0;
        }
    }

    /// <summary>
    /// Grenades only: the first child named like ShellObject is replaced by a free copy with the
    /// same pose and scale. That copy is registered with ShellAmountManager, and IsProduceShell
    /// records that the shell is gone.
    /// </summary>
    public virtual void DelShellsObject()
    {
        if (WeaponsKind == WEAPONS_KIND.GRENADE && DynamicObject)
            foreach (var child in DynamicObject.GetComponentsInChildren<Transform>())
                if (child.name == ShellObject.name)
                {
                    var shell = Instantiate(ShellObject, child.position, child.rotation) as GameObject;
                    shell.transform.parent = DynamicObject.transform;
                    shell.transform.rotation = DynamicObject.transform.rotation;
                    shell.transform.localScale = child.localScale;
                    shell.transform.parent = null;
                    child.parent = null;
                    Destroy(child.gameObject);
                    IsProduceShell = true;
                    if (shell != null) ShellAmountManager.Add(shell);
                    break;
                }
    }

    /// <summary>
    /// Spawns the given prefab at FallTreasureDummyObject and pushes it with ShellVForce, x and y
    /// shifted by pt.Rand values; the prefab needs a rigidbody.
    /// </summary>
    public virtual void SetFallTreasureObject(GameObject myobject)
    {
        FallTreasureObject = myobject;
        GameObject treasure = null;

        if (FallTreasureDummyObject)
        {
            treasure =
                (Instantiate(FallTreasureObject, FallTreasureDummyObject.position, FallTreasureDummyObject.rotation) as
                 GameObject);
            treasure.transform.parent = FallTreasureDummyObject;
            Debug.Log("Treasure:" + treasure);
            treasure.transform.parent = null;
            var force = new Vector3(ShellVForce.x + pt.Rand(0, 80), ShellVForce.y + pt.Rand(-80, 80), ShellVForce.z);
            treasure.rigidbody.AddForce(force);
        }
    }

    /// <summary>
    /// Parenting and then detaching gives the shell the dummy's rotation and the localSize scale
    /// while leaving it free to fly. It is pushed with x negated, spun about its own y axis and
    /// registered with ShellAmountManager.
    /// </summary>
    public virtual void AddShellsObject()
    {
        GameObject shell = null;
        if (ShellDummyRObject)
        {
            shell = Instantiate(ShellObject, ShellDummyRObject.position, ShellDummyRObject.rotation) as GameObject;
            shell.transform.parent = ShellDummyRObject;
            shell.transform.rotation = ShellDummyRObject.rotation;
            if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                shell.transform.localScale = shell.transform.localScale * localSize;
            shell.transform.parent = null;
            var force = new Vector3(-ShellVForce.x + pt.Rand(0, 80), ShellVForce.y + pt.Rand(-80, 80), ShellVForce.z);
            shell.rigidbody.AddForce(force);
            shell.rigidbody.AddRelativeTorque(0, 100, 0);
        }
        if (shell != null) ShellAmountManager.Add(shell);
    }

    /// <summary>
    /// One flash object is created on the first shot and then reused. Each shot reactivates it,
    /// re-parents it to the muzzle, advances its z rotation and restarts the timer that LateUpdate
    /// uses to hide it.
    /// </summary>
    public virtual void AddGunFireObject()
    {
        if (GunFireDummyObject)
        {
            if (DynamicGunFireObject == null)
            {
                DynamicGunFireObject =
                    Instantiate(GunFireObject, GunFireDummyObject.position, GunFireDummyObject.rotation) as GameObject;
                DynamicGunFireObject.transform.localScale = DynamicGunFireObject.transform.localScale *
                                                            GunFireObjectSize * localSize;
            }
            DynamicGunFireObject.active = true;
            DynamicGunFireObject.transform.parent = GunFireDummyObject;

            GunFireRotationZ += 45;
            if (GunFireRotationZ >= 360) GunFireRotationZ = 0;
            DynamicGunFireObject.transform.eulerAngles = new Vector3(0, 0, GunFireRotationZ);
            DynamicGunFireTimes = 0;
        }
    }

    /// <summary>
    /// Swaps the held weapon for a free copy of WeaponsOutObject at the hand it faces, which needs
    /// that hand's dummy set. For grenades, the copy loses its shell if the shell was already
    /// dropped and gets the enemy's damage. For rockets, while IsProduceShell is true, a new rocket
    /// goes under the copy's "Dummy_fire" and becomes DynamicBulletObject.
    /// </summary>
    public virtual void FallOnHandWeapons()
    {
        bool isRight = true;

        if (DynamicObject && WeaponsOutObject)
        {
            DynamicObject.transform.parent = null;
            Destroy(DynamicObject);

            GameObject newWeapon = null;
            Grenade_Remover grenadeRemoverScript = null;
            if (IsRightDirection)
            {
                newWeapon =
                    Instantiate(WeaponsOutObject, MySelfDummyRObject.transform.position,
                                MySelfDummyRObject.transform.rotation) as GameObject;
                newWeapon.transform.parent = MySelfDummyRObject;
                newWeapon.transform.rotation = MySelfDummyRObject.rotation;
                newWeapon.transform.localPosition = Vector3.zero;
                if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                    newWeapon.transform.localScale = newWeapon.transform.localScale * localSize;
                // Dropped weapon keeps the hand's pose and scale but no longer follows the hand.
                newWeapon.transform.parent = null;
                if (WeaponsKind == WEAPONS_KIND.GRENADE)
                {
                    if (IsProduceShell)
                        foreach (var child in newWeapon.GetComponentsInChildren<Transform>())
                        {
                            if (child.name == ShellObject.name)
                            {
                                child.parent = null;
                                Destroy(child.gameObject);
                                break;
                            }
                        }
                    grenadeRemoverScript = (Grenade_Remover) newWeapon.GetComponentInChildren(typeof (Grenade_Remover));
                    if (grenadeRemoverScript != null)
                        grenadeRemoverScript.SetbombDamage(EDScript.GetWeaponDamage());
                }
            }
            else
            {
                newWeapon =
                    Instantiate(WeaponsOutObject, MySelfDummyLObject.transform.position,
                                MySelfDummyLObject.transform.rotation) as GameObject;
                newWeapon.transform.parent = MySelfDummyLObject;
                newWeapon.transform.rotation = MySelfDummyLObject.rotation;
                newWeapon.transform.localPosition = Vector3.zero;
                if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                    newWeapon.transform.localScale = newWeapon.transform.localScale * localSize;
                newWeapon.transform.parent = null;
                if (WeaponsKind == WEAPONS_KIND.GRENADE)
                {
                    if (IsProduceShell)
                        foreach (var child in newWeapon.GetComponentsInChildren<Transform>())
                        {
                            if (child.name == ShellObject.name)
                            {
                                child.parent = null;
                                Destroy(child.gameObject);
                                break;
                            }
                        }
                    grenadeRemoverScript = (Grenade_Remover) newWeapon.GetComponentInChildren(typeof (Grenade_Remover));
                    if (grenadeRemoverScript != null)
                        grenadeRemoverScript.SetbombDamage(EDScript.GetWeaponDamage());
                }
            }
            if (WeaponsKind == WEAPONS_KIND.ROCKET && IsProduceShell == isRight)
                foreach (var child in newWeapon.GetComponentsInChildren<Transform>())
                {
                    if (child.name == "Dummy_fire")
                    {
                        DynamicBulletObject = Instantiate(BulletObject) as GameObject;
                        if (DynamicBulletObject != null)
                        {
                            DynamicBulletObject.transform.parent = child;
                            DynamicBulletObject.transform.rotation = child.rotation;
                            DynamicBulletObject.transform.localPosition = Vector3.zero;
                            if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                                DynamicBulletObject.transform.localScale = DynamicBulletObject.transform.localScale *
                                                                           localSize;
                        }
                        break;
                    }
                }
        }
    }

    public virtual void SetWeaponsKind(int weaponkind)
    {
        WeaponsKind = (WEAPONS_KIND) weaponkind;
    }

    public virtual int GetWeaponsKind()
    {
        return (int) WeaponsKind;
    }

    /// <summary>
    /// Spawns grenade_out_obj at dynamic_obj and aims it at WeaponsTarget, which must be set. The
    /// Bomb gets a lob toward the target, with x shifted by pt.Rand(-0.2f, 0.2f), WeaponsHight and
    /// WeaponsFlyTime. The Grenade_Remover is set to hit only the player, with damage from
    /// EDScript, which Start must have fetched.
    /// </summary>
    public virtual GameObject AddITweenGrenadeObject(GameObject dynamic_obj, GameObject grenade_out_obj)
    {
        var grenade = Instantiate(grenade_out_obj, dynamic_obj.transform.position, dynamic_obj.transform.rotation) as
                      GameObject;

        if (grenade != null)
        {
            if (Math.Abs(localSize - 1.0f) > float.Epsilon)
                grenade.transform.localScale = grenade.transform.localScale * localSize;
            grenade.transform.LookAt(WeaponsTarget);
            var bombScript = grenade.GetComponent<Bomb>();
            if (bombScript != null)
            {
                bombScript.targetPosition = WeaponsTarget.position;
                bombScript.targetPosition.x = bombScript.targetPosition.x + pt.Rand(-0.2f, 0.2f);
                bombScript.IsTarget = true;
                bombScript.lobHeight = WeaponsHight;
                bombScript.lobTime = WeaponsFlyTime;
            }
            var grenadeScript = grenade.GetComponentInChildren<Grenade_Remover>();
            if (grenadeScript != null)
            {
                grenadeScript.SetRocket(true);
                grenadeScript.SetUseITween(true);
                grenadeScript.SetbombDamage(EDScript.GetWeaponDamage());
                grenadeScript.SetOnlyHitPlayer(true);
            }
        }
        return grenade;
    }

    /// <summary>
    /// Launches a copy of WeaponsOutObject from the held grenade and destroys the held one. If the
    /// shell was already dropped, the copy's shell child is removed so it does not show again.
    /// </summary>
    public virtual void ThrowGrenade()
    {
        if (DynamicObject != null)
        {
            var grenade = AddITweenGrenadeObject(DynamicObject, WeaponsOutObject);
            DelDummyObject();
            if (IsProduceShell && ShellObject)
                foreach (var child in grenade.GetComponentsInChildren<Transform>())
                    if (child.name == ShellObject.name)
                    {
                        child.parent = null;
                        Destroy(child.gameObject);
                        break;
                    }
        }
    }

    public virtual void GunFire()
    {
        AddShellsObject();
        AddGunFireObject();
    }

    /// <summary>
    /// The path is placed on the line from target to enemy, dis units from the target: target at
    /// (0,0,0), enemy at (0,0,10) and dis 2 give (0,0,2). MoveTowards stops at the enemy if dis
    /// exceeds the gap, and dis is 0 without GameControl. param picks the path number.
    /// </summary>
    public virtual void AddBulletPath(int param)
    {
        if (BulletPathObject != null)
        {
            var dis = 0f;
            if (GCScript != null) dis = GCScript.GetEnemyToPlayerOffset();

            var location = new Vector3();
            location = Vector3.MoveTowards(WeaponsTarget.position, transform.position, dis);

            DynamicBulletPathObject = Instantiate(BulletPathObject, location, WeaponsTarget.rotation) as GameObject;
            DynamicBulletPathObject.transform.LookAt(transform);

            bulletmarkScript = DynamicBulletPathObject.GetComponentInChildren(typeof (BulletMarkPath)) as BulletMarkPath;
            if (bulletmarkScript != null)
            {
                bulletmarkScript.SetPathNo(param);
                bulletmarkScript.SetDamage(EDScript.GetWeaponDamage());
            }
        }
    }

    public virtual void StopBulletPath()
    {
        if (DynamicBulletPathObject != null && bulletmarkScript != null)
            bulletmarkScript.StopPlay();
    }

    /// <summary>
    /// False when there is no active path; otherwise BulletMarkPath decides whether the damage
    /// breaks it.
    /// </summary>
    public virtual bool StaminaToBreakBulletPath(int damage)
    {
        return DynamicBulletPathObject != null && bulletmarkScript != null &&
               bulletmarkScript.StaminaToBreakDoing(damage);
    }

    /// <summary>
    /// Clearing the flag first lets AddBulletObject load the next rocket; the loaded rocket is
    /// launched as a copy of BulletOutObject and then destroyed.
    /// </summary>
    public virtual void FireRocket()
    {
        IsProduceShell = false;
        if (DynamicBulletObject != null)
        {
            AddITweenGrenadeObject(DynamicBulletObject, BulletOutObject);
            DelWeaponDummyObject();
        }
    }

    /// <summary>
    /// param matters only to the continuous guns; rockets play no fire sound here.
    /// </summary>
    public virtual void Attack(int param)
    {
        if (WeaponsKind == WEAPONS_KIND.GRENADE)
            ThrowGrenade();
        else if (WeaponsKind == WEAPONS_KIND.GUN)
            GunFire();
        else if (WeaponsKind == WEAPONS_KIND.CONTINUOUS_GUN_2 || WeaponsKind == WEAPONS_KIND.CONTINUOUS_GUN_3)
        {
            GunFire();
            AddBulletPath(param);
        }
        else if (WeaponsKind == WEAPONS_KIND.ROCKET)
            FireRocket();
        if (WeaponsKind != WEAPONS_KIND.ROCKET)
            PlayFireSound();
    }

    /// <summary>
    /// 1 means right; any other value means left.
    /// </summary>
    public virtual void SetDirection(int idirection)
    {
        if (idirection == 1) IsRightDirection = true;
        else IsRightDirection = false;
    }

    public virtual void SetTarget(Transform atktarget)
    {
        WeaponsTarget = atktarget;
    }

    /// <summary>
    /// Returns 0 without an EnemyDoing.
    /// </summary>
    public virtual float GetHP()
    {
        return EDScript != null ? EDScript.GetHP() : 0;
    }

    public virtual int GetAttackPower()
    {
        // Defaults to damage 1 without an EnemyDoing.
        return EDScript != null ? EDScript.GetWeaponDamage() : 1;
    }

    public virtual void PlayFireSound()
    {
        // The first call keeps the AudioSource that is returned, and later shots replay through
        // it.
        if (ADOEScript != null)
            if (MyASDynamicObject == null)
                MyASDynamicObject = ADOEScript.PlayFireSound();
            else ADOEScript.PlayFireSound(MyASDynamicObject);
    }

    public virtual void Awake()
    {
        // Counters start full so neither timer runs at spawn; the original head size is read from
        // its x scale.
        HurtTimeCnt = HurtTime;
        BigHeadTimeCnt = BigHeadTime;
        if (MySelfBigHeadObject != null)
            OriginalBigHeadSize = MySelfBigHeadObject.transform.localScale.x;
        ADOEScript = GetComponent("AudioDynamicObjectOnEnemy") as AudioDynamicObjectOnEnemy;
    }

    public virtual void Start()
    {
        EDScript = GetComponent("EnemyDoing") as EnemyDoing;

        // Needs an object tagged "Player" with a GameControl in its children.
        var player = GameObject.FindWithTag("Player");
        GCScript = (GameControl) player.GetComponentInChildren(typeof (GameControl));
        // Overwrites the enemy's prefab scale with a uniform localSize.
        transform.localScale = new Vector3(localSize, localSize, localSize);
    }

    public virtual void LateUpdate()
    {
        if (DynamicGunFireObject != null && DynamicGunFireObject.active)
        {
            DynamicGunFireTimes += Time.deltaTime;
            // Hides the flash once DynamicGunFireTime has passed since the last AddGunFireObject.
            if (DynamicGunFireTimes >= DynamicGunFireTime)
                DynamicGunFireObject.active = false;
        }
    }

    public virtual void Update()
    {
        if (HurtTimeCnt < HurtTime)
        {
            HurtTimeCnt += Time.deltaTime;
            // Clamping to HurtTime keeps the timer idle until it is reset again.
            if (HurtTimeCnt >= HurtTime)
            {
                HurtTimeCnt = HurtTime;
                SetBigHeadPicIdx(0);
            }
        }
        if (BigHeadTimeCnt < BigHeadTime)
        {
            BigHeadTimeCnt += Time.deltaTime;
            // Clamped like the hurt timer; the head returns to its Awake size.
            if (BigHeadTimeCnt >= BigHeadTime)
            {
                BigHeadTimeCnt = BigHeadTime;
                SetBigHeadSize(OriginalBigHeadSize);
            }
        }
    }
}
