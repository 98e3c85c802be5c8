using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// Grenades and the flash stun, explosive barrels, drops and pick-ups, enemy weapons, effect quality.
public class LevelExtrasTests : LevelTest
{
    /// <summary>
    /// Slot 2 is the grenade slot: loaded plus reserve.
    /// </summary>
    static int Grenades() { return ConstInstance.playerInfo.bulletCurrentCount[2] + ConstInstance.playerInfo.bulletCurrentTotal[2]; }

    /// The count falls at the throw and is saved with the equipment when the level ends.
    [Fact]
    public void AThrownGrenadeLowersTheCountAndKillsTheEnemyInItsRadius()
    {
        StartLevel(GameMode.Campaign, 0, 0);
        EnemyDoing enemy = WaitForEnemyAt(15);
        int grenades = Grenades();
        Assert.Equal(grenades.ToString(), Find("Bullet_Grenade").guiText.text);
        AimAt(enemy.transform.position);
        Host.Click("Button_Grenade");
        Assert.Equal(grenades - 1, Grenades());
        Assert.Equal((grenades - 1).ToString(), Find("Bullet_Grenade").guiText.text);
        Assert.NotNull(Find("Grenade_Bomb(Clone)"));
        Engine.Wait(1.5f);
        Assert.True(enemy == null || enemy.HP == 0);
        Assert.NotNull(Find("Grenade_Bomb_Boom(Clone)"));
        // Result entry 2 is the kill count, and weaponKills[2] credits the kill to the grenade
        // slot.
        Assert.Equal(1, ConstInstance.playerInfo.getResult()[2]);
        Assert.Equal(1, ConstInstance.playerInfo.weaponKills[2]);
        WaitForResult();
        // After the result, a restart reloads the saved equipment, which holds one grenade fewer.
        Restart();
        Assert.Equal(grenades - 1, ConstInstance.StoreItemData[2][0][2]);
    }

    /// The MGL's shell goes off where it hits: the enemy it hits dies (and any other near it), kills of the main weapon.
    [Fact]
    public void AnMGLShellGoesOffWhereItHits()
    {
        Equip(0, 14, 12);
        StartLevel(GameMode.Campaign, 0, 0);
        EnemyDoing enemy = WaitForEnemyAt(25);
        AimAt(enemy.transform.position);
        Host.Click("Button_Fire");
        Assert.NotNull(Find("Grenade_MGL(Clone)"));
        Engine.Wait(0.5f);
        // The shell is gone within 0.5 s, so it hit and went off.
        Assert.Null(Find("Grenade_MGL(Clone)"));
        Assert.True(enemy == null || enemy.HP == 0);
        // One or two kills: the target, plus one near it if any. All are credited to slot 0, the
        // main weapon.
        Assert.InRange(ConstInstance.playerInfo.getResult()[2], 1, 2);
        Assert.Equal(ConstInstance.playerInfo.getResult()[2], ConstInstance.playerInfo.weaponKills[0]);
    }

    /// The M134 spins up for 0.3 s while Fire is held (`hold`), firing nothing, then fires as often as its 0.04 s
    /// interval and the frames allow until let go; its aim cursor turns with it.
    [Fact]
    public void TheM134SpinsUpThenFiresWhileHeld()
    {
        Equip(0, 15, 400);
        StartLevel(GameMode.Campaign, 0, 0);
        Engine.Wait(3);
        // 0.2 s is under the 0.3 s spin-up, so no shot is fired.
        Host.Run("hold Button_Fire 0.2");
        Assert.Equal("TS:0", Hud("TotalShot"));
        Engine.Wait(0.5f); // let go, the spin runs down
        Host.Run("hold Button_Fire 1");
        // The HUD reads "TS:" followed by the count; Substring(3) leaves the number.
        Assert.InRange(int.Parse(Hud("TotalShot").Substring(3)), 10, 14);
        // Any suffix after the underscore passes, so every turned frame of the cursor counts.
        Assert.StartsWith("GUI/Aim/" + LevelData.ItemFullData[0][15][LevelData.ITEM_AIM_TEXTURE] + "_", Find("Aim_WeaponA").guiTexture.texture.name);
    }

    [Fact]
    public void WithNoGrenadesLeftTheButtonThrowsNothing()
    {
        // Set before the level starts, so it begins with no grenades.
        ConstInstance.StoreItemData[2][0][2] = 0;
        StartLevel(GameMode.Campaign, 0, 0);
        Engine.Wait(3);
        Host.Click("Button_Grenade");
        Assert.Null(Find("Grenade_Bomb(Clone)"));
        Assert.Equal("The grenade has run out!", Find("Weapon_Tips").guiText.text);
    }

    /// The shots of an enemy: the shell cases its gun throws out (new ones near it since the last call).
    static int NewShells(EnemyDoing enemy, HashSet<GameObject> seen)
    {
        int shots = 0;
        // seen.Add returns false for a shell already met, so each shell counts once across calls.
        // Shells over one unit away on x belong to other enemies. A null enemy counts nothing, but
        // its shells are still marked seen.
        foreach (GameObject shell in Engine.AllObjects().Where(g => g.name == "Shell(Clone)" && seen.Add(g)))
            if (enemy != null && Mathf.Abs(shell.transform.position.x - enemy.transform.position.x) < 1) shots++;
        return shots;
    }

    /// A flash grenade (3 s) stuns the enemy it goes off by for max(its flashed time min 2, 3 - its reduction 1) = 2 s:
    /// no shot while stunned, then it shoots again.
    [Fact]
    public void AFlashGrenadeStopsAnEnemysAttacksForItsStunTime()
    {
        Equip(2, 1, 5);
        StartLevel(GameMode.Campaign, 0, 0);
        EnemyDoing enemy = WaitForEnemyAt(15);
        EnemyAI_Base ai = enemy.GetComponent<EnemyAI_Base>();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        AimAt(enemy.transform.position);
        Host.Click("Button_Grenade");
        Assert.NotNull(Find("Grenade_Flash(Clone)"));
        // This allows up to 2 s for the flash to go off.
        for (int i = 0; i < 60 && !ai.isFlashed; i++) Engine.Step();
        Assert.True(ai.isFlashed);
        // This marks the shells already out, so only new ones count while stunned.
        NewShells(enemy, seen);
        int frames = 0, shots = 0;
        for (; frames < 150 && ai.isFlashed; frames++)
        {
            Engine.Step();
            shots += NewShells(enemy, seen);
        }
        Assert.Equal(0, shots);
        // 60 frames at 30 per second is the 2 s stun; the range allows a frame either side.
        Assert.InRange(frames, 59, 61);
        // Within 3 s of the stun ending the enemy shoots again; the loop stops at its first shot.
        for (int i = 0; i < 90 && shots == 0; i++)
        {
            Engine.Step();
            shots += NewShells(enemy, seen);
        }
        Assert.Equal(1, shots);
    }

    /// An enemy shot dead while stunned counts in the flashed combo and as a grenade kill.
    [Fact]
    public void AKillWhileFlashedFeedsTheFlashedCombo()
    {
        Equip(2, 1, 5);
        StartLevel(GameMode.Campaign, 0, 0);
        EnemyDoing enemy = WaitForEnemyAt(15);
        AimAt(enemy.transform.position);
        Host.Click("Button_Grenade");
        for (int i = 0; i < 60 && !enemy.GetComponent<EnemyAI_Base>().isFlashed; i++) Engine.Step();
        for (int i = 0; i < 10 && enemy.HP > 0; i++) Host.Click("Button_Fire");
        Assert.Equal(0, enemy.HP);
        // The shot kill still credits the grenade slot, because the enemy died while flashed.
        Assert.Equal(1, ConstInstance.playerInfo.currentFlashedKillCombo);
        Assert.Equal(1, ConstInstance.playerInfo.weaponKills[2]);
    }

    [Fact]
    public void AShotBarrelExplodesAndKillsTheEnemiesNearIt()
    {
        StartLevel(GameMode.Campaign, 0, 0);
        EnemyDoing enemy = WaitForEnemyAt(15);
        // This picks the barrel within 2 units on x of the enemy; First throws if there is none.
        GameObject barrel = Enumerable.Range(0, 4).Select(i => Find("Barrel_" + i))
            .First(b => Mathf.Abs(b.transform.position.x - enemy.transform.position.x) < 2);
        AimAt(barrel.transform.position);
        Host.Click("Button_Fire");
        // The barrel goes on the same click, with no wait.
        Assert.True(barrel == null);
        Assert.NotNull(Find("Barrel_Boom(Clone)"));
        Assert.True(enemy == null || enemy.HP == 0);
        Assert.Equal(1, ConstInstance.playerInfo.getResult()[2]);
    }

    /// An item-drop enemy killed (by a grenade, which leaves the gun's aim steady) drops an item; a shot at it applies
    /// it (one of those the supply allows).
    [Fact]
    public void AKilledItemDropEnemyDropsAnItemThatAShotTakes()
    {
        StartLevel(GameMode.Campaign, 0, 5);
        EnemyDoing enemy = WaitForEnemyAt(15, LevelData.ENEMY_UNIT_ITEMDROP, 120);
        Vector3 at = enemy.transform.position;
        AimAt(at);
        Host.Click("Button_Grenade");
        Engine.Wait(1.5f);
        Assert.True(enemy == null);
        ItemHandler item = Engine.AllObjects().Select(g => g.GetComponent<ItemHandler>()).Single(h => h != null);
        Assert.Equal("Item_" + item.itemType, item.name);
        // The item appears one unit above where the enemy stood, within 0.2.
        Assert.InRange(Vector3.Distance(at + Vector3.up, item.transform.position), 0, 0.2f);
        PlayerInfo player = ConstInstance.playerInfo;
        float hp = player.hp;
        int ammo = player.bulletCurrentTotal[0], grenades = Grenades();
        AimAt(item.transform.position);
        Host.Click("Button_Fire");
        // Result entry 7 counts items taken.
        Assert.Equal(1, player.getResult()[7]);
        switch (item.itemType)
        {
            // Medic adds 40 but never above 100.
            case DropItem.Medic: Assert.Equal(Mathf.Min(100, hp + 40), player.hp); break;
            case DropItem.Ammo: Assert.True(player.bulletCurrentTotal[0] > ammo); break;
            case DropItem.Grenade: Assert.True(Grenades() > grenades); break;
            case DropItem.Scope: Assert.Contains(Engine.AllObjects(), g => g.name == "head" && g.transform.localScale.x == 1.5f); break;
            case DropItem.SlowMotion: Assert.Equal(LevelData.SLOW_MOTION_NUMBER, Time.timeScale); break;
            // Cash, Gold, Helmet and WalkieTalkie are not drops of this enemy.
            default: Assert.Fail("not a drop of an item-drop enemy: " + item.itemType); break;
        }
        Engine.Wait(0.5f);
        // A taken item is removed within 0.5 s.
        Assert.True(item == null);
    }

    /// An item placed as GameControl drops it (its ItemHandler and money), in front of the player.
    static ItemHandler PlaceItem(DropItem type, int money, Vector3 at)
    {
        GameObject obj = (GameObject)Object.Instantiate(Resources.Load("Prefab/Item/Item_" + LevelData.Drop_Item_Prefab[(int)type]));
        obj.transform.position = at;
        ItemHandler item = obj.AddComponent<ItemHandler>();
        item.itemType = type;
        item.SetMoney(money);
        // One step so the item has started before it is shot.
        Engine.Step();
        return item;
    }

    /// Shooting each pick-up applies it: Medic +40 HP, Ammo and Grenade a supply of the equipped one, Cash twice and
    /// Gold three times its money, Helmet no damage for its time, SlowMotion the slow time scale for its time,
    /// WalkieTalkie an air strike on the enemies in front.
    [Theory]
    [InlineData(DropItem.Medic)]
    [InlineData(DropItem.Ammo)]
    [InlineData(DropItem.Grenade)]
    [InlineData(DropItem.Cash)]
    [InlineData(DropItem.Gold)]
    [InlineData(DropItem.Helmet)]
    [InlineData(DropItem.SlowMotion)]
    [InlineData(DropItem.WalkieTalkie)]
    public void AShotPickUpAppliesIt(DropItem type)
    {
        StartLevel(GameMode.Campaign, 0, 0);
        Engine.Wait(3);
        PlayerInfo player = ConstInstance.playerInfo;
        // 50 HP leaves room for Medic's +40, shown zero-padded as "090", and shows Helmet's
        // blocked damage as no change.
        player.hp = 50;
        int money = player.killMoney, ammo = player.bulletCurrentTotal[0], grenades = Grenades();
        // With 100 money, Cash gives 200 and Gold 300.
        ItemHandler item = PlaceItem(type, 100, new Vector3(0, 1.5f, 8));
        AimAt(item.transform.position);
        Host.Click("Button_Fire");
        switch (type)
        {
            case DropItem.Medic: Assert.Equal("090", Hud("HP")); Floating("+40"); break;
            case DropItem.Ammo: Assert.Equal(ammo + int.Parse(LevelData.ItemFullData[0][0][LevelData.ITEM_SUBITEM_SUPPLY]), player.bulletCurrentTotal[0]); break;
            case DropItem.Grenade: Assert.Equal(grenades + int.Parse(LevelData.ItemFullData[2][0][LevelData.ITEM_SUBITEM_SUPPLY]), Grenades()); break;
            case DropItem.Cash: Assert.Equal(money + 200, player.killMoney); Floating("200"); break;
            case DropItem.Gold: Assert.Equal(money + 300, player.killMoney); Floating("300"); break;
            case DropItem.Helmet:
                Find("Player").GetComponent<GameControl>().applyDamage(10);
                // Damage is ignored while the helmet lasts: checked 0.2 s before it ends and 0.2 s
                // after.
                Engine.Wait(LevelData.I_AM_GOD_TIME - 0.2f);
                Assert.Equal(50, player.hp);
                Engine.Wait(0.4f);
                float hp = player.hp;
                Find("Player").GetComponent<GameControl>().applyDamage(10);
                Assert.Equal(hp - 10, player.hp);
                break;
            case DropItem.SlowMotion:
                Assert.Equal(LevelData.SLOW_MOTION_NUMBER, Time.timeScale);
                Floating("SLOW MOTION");
                Engine.Wait(LevelData.SLOW_MOTION_TIME - 0.2f);
                Assert.Equal(LevelData.SLOW_MOTION_NUMBER, Time.timeScale);
                Engine.Wait(0.4f);
                Assert.Equal(1, Time.timeScale);
                break;
            case DropItem.WalkieTalkie:
                // Enemies are counted before the strike; after 2 s each of them is a kill.
                int enemies = Engine.AllObjects().Count(g => g.activeInHierarchy && g.GetComponent<EnemyAI_Base>() != null);
                Assert.InRange(enemies, 1, 4);
                Engine.Wait(2);
                Assert.Equal(enemies, player.getResult()[2]);
                break;
        }
        // Every pick-up type counts one item taken.
        Assert.Equal(1, player.getResult()[7]);
    }

    /// The floating text over a pick-up.
    static void Floating(string text)
    {
        // Only an active text counts, not a pooled one left over.
        Assert.Contains(Engine.AllObjects(), g => g.name == "HitScore(Clone)" && g.activeInHierarchy && g.GetComponent<TextMesh>().text == text);
    }

    /// A Scope gives the enemies on the field a 1.5 times head for BIG_HEAD_TIME s.
    [Fact]
    public void AScopeGivesBigHeadsForTheirTime()
    {
        StartLevel(GameMode.Campaign, 0, 0);
        EnemyDoing enemy = WaitForEnemyAt(15);
        Transform head = enemy.transform.Find("head");
        ItemHandler item = PlaceItem(DropItem.Scope, 0, new Vector3(-3, 3, 8));
        AimAt(item.transform.position);
        Host.Click("Button_Fire");
        // The scale changes on the shot itself.
        Assert.Equal(1.5f, head.localScale.x);
        Engine.Wait(LevelData.BIG_HEAD_TIME - 0.3f);
        Assert.Equal(1.5f, head.localScale.x);
        Engine.Wait(0.3f);
        Assert.Equal(1f, head.localScale.x);
    }

    /// Item-drop enemies always drop one item, weighted by DropItemWeight among Scope, SlowMotion and the supplies
    /// the player lacks (Medic below full HP, Ammo below the gun's limit, Grenade below the grenades' limit).
    [Fact]
    public void DropsFollowTheWeightsAndTheSupplyGate()
    {
        GameControl control = StartLevel(GameMode.Campaign, 0, 0);
        EnemyDoing enemy = WaitForEnemyAt(15);
        PlayerInfo player = ConstInstance.playerInfo;
        // Ammo and grenades are at their limits, so Ammo and Grenade are gated out of the drops.
        player.bulletCurrentTotal[0] = int.Parse(LevelData.ItemFullData[0][0][LevelData.ITEM_SUBITEM_LIMIT]);
        player.bulletCurrentTotal[2] = int.Parse(LevelData.ItemFullData[2][0][LevelData.ITEM_SUBITEM_LIMIT]);
        System.Action drop = () => control.generateItem(enemy.gameObject);
        player.hp = PlayerInfo.MAX_HP;
        // HP is set full before every drop so Medic stays gated out.
        Dictionary<string, int> full = Drops(() => { player.hp = PlayerInfo.MAX_HP; drop(); }, 400);
        Assert.Equal(new[] { "Item_Scope", "Item_SlowMotion" }, full.Keys.OrderBy(k => k));
        // With only Scope and SlowMotion possible, Scope near 200 of 400 means their weights are
        // equal.
        Assert.InRange(full["Item_Scope"], 160, 240);
        player.hp = 50;
        Dictionary<string, int> hurt = Drops(drop, 400);
        Assert.Equal(new[] { "Item_Medic", "Item_Scope", "Item_SlowMotion" }, hurt.Keys.OrderBy(k => k));
        // Medic near 200 of 400 means its weight equals Scope and SlowMotion together.
        Assert.InRange(hurt["Item_Medic"], 160, 240);
    }

    /// Army, flying and boss enemies drop Cash or Gold (equal weights) at 8% of their kills, with their money.
    [Fact]
    public void EightPercentOfArmyKillsDropCashOrGold()
    {
        GameControl control = StartLevel(GameMode.Campaign, 0, 0);
        EnemyDoing enemy = WaitForEnemyAt(15);
        // 8% of 2000 kills is 160; the range 130 to 190 allows for chance.
        Dictionary<string, int> drops = Drops(() => control.updateKill(enemy.gameObject, false, false, false, false, false), 2000);
        Assert.Equal(new[] { "Item_Cash", "Item_Gold" }, drops.Keys.OrderBy(k => k));
        Assert.InRange(drops.Values.Sum(), 130, 190);
        // Equal weights put Cash near half of the drops.
        Assert.InRange(drops["Item_Cash"], drops.Values.Sum() * 0.35, drops.Values.Sum() * 0.65);
        int[] row = LevelData.getLevelData();
        // row[4] is the number of enemy entries, each seven values from index 5, with the id first
        // and the money last. Entry 1, for example, starts at 12, so its money is row[18].
        int money = row[5 + Enumerable.Range(0, row[4]).First(t => row[5 + t * 7] == enemy.GetComponent<EnemyAI_Base>().enemyID) * 7 + 6];
        Assert.All(Engine.AllObjects().Select(g => g.GetComponent<ItemHandler>()).Where(h => h != null), h => Assert.Equal(money, h.GetMoney()));
    }

    /// Runs `drop` n times and counts the items it leaves, by name; each one's type is the one its name says.
    static Dictionary<string, int> Drops(System.Action drop, int n)
    {
        Dictionary<string, int> count = new Dictionary<string, int>();
        // Destroy takes effect at the end of the frame, so a step clears the old items before
        // counting.
        foreach (ItemHandler old in Engine.AllObjects().Select(g => g.GetComponent<ItemHandler>()).Where(h => h != null).ToList()) Object.Destroy(old.gameObject);
        Engine.Step();
        for (int i = 0; i < n; i++) drop();
        foreach (ItemHandler item in Engine.AllObjects().Select(g => g.GetComponent<ItemHandler>()).Where(h => h != null))
        {
            Assert.Equal("Item_" + item.itemType, item.name);
            count[item.name] = count.TryGetValue(item.name, out int c) ? c + 1 : 1;
        }
        return count;
    }

    /// A grenade thrower's grenade and a rocket man's rocket, lobbed at the player, hurt it by the thrower's damage
    /// (its level row's entry) where they land.
    [Theory]
    [InlineData(0, 6, "EnemyGrenade", 6)]
    [InlineData(2, 6, "EnemyRocket", 1)]
    public void AnEnemyGrenadeOrRocketHurtsThePlayer(int stage, int sub, string name, int entry)
    {
        StartLevel(GameMode.Campaign, stage, sub);
        PlayerInfo player = ConstInstance.playerInfo;
        Grenade_Remover grenade = null;
        // This waits up to 120 s, keeping HP full so the player survives until the throw.
        for (int i = 0; i < 120 * 30 && grenade == null; i++)
        {
            Engine.Step();
            player.hp = PlayerInfo.MAX_HP;
            grenade = Engine.AllObjects().Where(g => g.name == name + "(Clone)").Select(g => g.GetComponent<Grenade_Remover>()).FirstOrDefault();
        }
        Assert.NotNull(grenade);
        // turning, the thrower moves the weapon in hand to the hand on that side
        foreach (EnemyExtraDoing thrower in Engine.AllObjects().Select(g => g.GetComponent<EnemyExtraDoing>())
            .Where(e => e != null && e.gameObject.activeInHierarchy && e.WeaponsKind == EnemyExtraDoing.WEAPONS_KIND.GRENADE))
            foreach (int side in new[] { 1, 0, 1 })
            {
                thrower.SetDirection(side);
                thrower.AddDummyObject();
                Assert.Equal(side, thrower.MySelfDummyRObject.childCount);
                Assert.Equal(1 - side, thrower.MySelfDummyLObject.childCount);
            }
        float damage = grenade.bombDamage, before = 0;
        // The damage is field 4 of this thrower's seven-value entry in the level row.
        Assert.Equal(LevelData.getLevelData()[5 + entry * 7 + 4], damage);
        for (int i = 0; i < 5 * 30 && grenade != null; i++)
        {
            // HP is filled each frame so the loss on the landing step is measured alone. Other
            // hits can add to it, hence the >=.
            player.hp = PlayerInfo.MAX_HP;
            before = player.hp;
            Engine.Step();
        }
        Assert.True(grenade == null);
        Assert.True(before - player.hp >= damage);
        Assert.NotNull(Find(name + "_Boom(Clone)"));
    }

    /// On High effects an enemy shot dead is replaced by its dead body, which goes after 5 s, and drops its gun.
    [Fact]
    public void OnHighEffectsAKilledEnemyLeavesItsBodyAndDropsItsGun()
    {
        StartLevel(GameMode.Campaign, 0, 0);
        EnemyDoing enemy = WaitForEnemyAt(15);
        // Without "(Clone)" the name gives the dead body's prefab name.
        string model = enemy.name.Replace("(Clone)", "");
        Engine.Wait(1.5f);
        AimAt(enemy.transform.position);
        for (int i = 0; i < 10 && enemy.HP > 0; i++) Host.Click("Button_Fire");
        Assert.True(enemy == null);
        GameObject body = Find(model + "_Dead(Clone)");
        // The body stands on its own at the top of the scene, not under the enemy.
        Assert.True(body.activeInHierarchy && body.transform.parent == null);
        Assert.NotNull(Find("Gun_Dropped(Clone)"));
        Engine.Wait(5);
        Assert.True(body == null);
    }

    /// A machine gunner's sweep (a continuous gun's bullet path) hurts the player by the gunner's damage when it ends;
    /// a gunner shot dead takes its sweep away unfinished.
    [Fact]
    public void AMachineGunnersBulletPathHurtsThePlayerWhenItEndsUnlessTheGunnerDies()
    {
        StartLevel(GameMode.Campaign, 1, 0);
        PlayerInfo player = ConstInstance.playerInfo;
        GameObject path = null;
        for (int i = 0; i < 60 * 30 && path == null; i++)
        {
            Engine.Step();
            player.hp = PlayerInfo.MAX_HP;
            path = Find("BulletPath(Clone)");
        }
        Assert.NotNull(path);
        float before = 0;
        int frames = 0;
        for (; frames < 3 * 30 && path != null; frames++)
        {
            player.hp = PlayerInfo.MAX_HP;
            before = player.hp;
            Engine.Step();
        }
        // At 30 frames a second the sweep lasts about 1.3 to 1.7 s.
        Assert.InRange(frames, 40, 50);
        // Field 4 of the first entry of the level row is the gunner's damage.
        Assert.True(before - player.hp >= LevelData.getLevelData()[5 + 4]);

        // This waits up to 30 s for the next sweep, keeping HP full.
        for (int i = 0; i < 30 * 30 && (path = Find("BulletPath(Clone)")) == null; i++)
        {
            Engine.Step();
            player.hp = PlayerInfo.MAX_HP;
        }
        // The gunner is the enemy most directly along the path's forward direction.
        EnemyDoing gunner = Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<EnemyAI_Base>() != null)
            .Select(g => g.GetComponent<EnemyDoing>()).OrderByDescending(e => Vector3.Dot(path.transform.forward, (e.transform.position - path.transform.position).normalized)).First();
        Assert.Equal(EnemyExtraDoing.WEAPONS_KIND.CONTINUOUS_GUN_2, gunner.GetComponent<EnemyExtraDoing>().WeaponsKind);
        AimAt(gunner.transform.position);
        for (int i = 0; i < 15 && gunner.HP > 0; i++) Host.Click("Button_Fire");
        Assert.Equal(0, gunner.HP);
        // A single step after the kill the sweep is gone.
        Engine.Step();
        Assert.True(path == null);
    }

    /// On Low effects the effect managers keep at most 2 explosions, 2 hit effects, 5 shells and 1 sound, and the
    /// surface and blood effects are off; past its cap a manager drops its oldest.
    [Fact]
    public void OnLowEffectsTheCapsAreTheLowOnes()
    {
        // Set before the level starts, so the managers take the Low caps.
        ConstInstance.GameSettings[3] = (int)Effect_Level.Low;
        StartLevel(GameMode.Campaign, 0, 0);
        Engine.Wait(3);
        Assert.Equal(2, Find("BombEffectAmountManager").GetComponent<BombEffectAmountManager>().maxAmounts);
        Assert.Equal(2, Find("EffectAmountManager").GetComponent<EffectAmountManager>().maxAmounts);
        Assert.Equal(2, Find("ObjectAmountManager").GetComponent<ObjectAmountManager>().maxAmounts);
        Assert.Equal(5, Find("ShellAmountManager").GetComponent<ShellAmountManager>().maxAmounts);
        Assert.Equal(1, Find("AudioAmountManager").GetComponent<AudioAmountManager>().maxAmounts);
        WeaponsManager weapons = Find("Player").GetComponent<WeaponsManager>();
        Assert.False(weapons.OpenBloodEffect || weapons.OpenWoodEffect || weapons.OpenMetalEffect || weapons.OpenConcreteEffect || weapons.OpenBulletMarkEffect);
        for (int i = 0; i < 3; i++)
        {
            AimAt(Find("Barrel_" + i).transform.position);
            Host.Click("Button_Fire");
        }
        // Three barrels go off but only 2 explosions stay: past the cap of 2, the oldest is
        // dropped.
        Assert.Equal(2, Engine.AllObjects().Count(g => g.name == "Barrel_Boom(Clone)"));
    }
}
