// The blasts of a level: the player's grenades (bomb, flash, MGL) and air strike, the explosive barrels of the
// level scene and their explosions, and the weapons the enemy prefabs hold (EnemyExtraDoing's and EnemyDoing's
// inspector fields: the weapon in hand, what it throws or fires, its shells and muzzle flash, the bullet path of a
// continuous gun, the weapon dropped on death and the dead body that replaces the enemy).
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// An explosion, removed after its time; given a damage (by ObjectBomb) it hurts the enemies around.
    static GameObject Explosion(string name)
    {
        return Engine.BuildAsset(() =>
        {
            GameObject boom = Obj(name);
            boom.AddComponent<ParticleEmitter>();
            boom.AddComponent<Boom_Remover>().removeTime = 1.5f;
            return boom;
        });
    }

    /// A grenade or rocket that goes off through its Grenade_Remover: the player's flies by its Rigidbody and goes
    /// off after its fuse (a rocket where it hits); an enemy's is lobbed at the player by its Bomb. On the Weapon
    /// layer the player's shots set it off.
    static GameObject Grenade(string name, float fuse, float radius, bool thrownByPlayer, float size = 0.15f)
    {
        return Engine.BuildAsset(() =>
        {
            GameObject g = Obj(name);
            g.AddComponent<SphereCollider>().radius = size;
            if (thrownByPlayer) g.AddComponent<Rigidbody>();
            else
            {
                g.layer = LayerMask.NameToLayer("Weapon");
                g.AddComponent<Bomb>();
            }
            Grenade_Remover remover = g.AddComponent<Grenade_Remover>();
            remover.removeTime = fuse;
            remover.bombRadius = radius;
            remover.BoomObject = Explosion(name + "_Boom");
            return g;
        });
    }

    /// The player's grenades by Resources path: the bomb and the MGL's shell (which goes off where it hits) hurt the
    /// enemies within 3.5 m, the flash stuns those within 8 m, the air strike (its rigidbody falls) hurts every enemy
    /// in front.
    static GameObject PlayerGrenade(string path)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        return name == "Grenade_Flash" ? Grenade(name, 1, 8, true) : name == "BigBomb" ? Grenade(name, 1.5f, 60, true)
            : name == "Grenade_MGL" ? Grenade(name, 3, 3.5f, true, 0.3f) : Grenade(name, 1, 3.5f, true);
    }

    /// A drop item: a box on the Item layer that the player shoots to take it, with the sound of the hit.
    static GameObject ItemPrefab(string name)
    {
        GameObject item = Solid(name, "Item", 0.5f);
        Sounds(item, "Item_Hit");
        return item;
    }

    /// The hit effects of the player's shots (capped by EffectAmountManager and BulletMarkManager, off on Low).
    static void WeaponEffects(WeaponsManager weapons)
    {
        weapons.woodParticle = Falling("Hit_Wood", 1);
        weapons.metalParticle = Falling("Hit_Metal", 1);
        weapons.concreteParticle = Falling("Hit_Concrete", 1);
        weapons.bloodParticle = Falling("Hit_Blood", 1);
        weapons.bulletMark = Engine.BuildAsset(() => Obj("BulletMark").AddComponent<BulletMarks>().gameObject);
    }

    /// Explosive barrels beside the 15 m attack points (1.5 m from each), set off by a shot.
    static void ExplosiveObjects()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject barrel = Solid("Barrel_" + i, "Weapon", 1);
            barrel.tag = "Tag_Metal";
            barrel.transform.position = new Vector3(-9 + 6 * i, 0.5f, 15);
            ObjectBomb bomb = barrel.AddComponent<ObjectBomb>();
            bomb.bombDamage = 300;
            bomb.BoomObject = Explosion("Barrel_Boom");
        }
    }

    static GameObject Part(string name, params string[] children)
    {
        return Engine.BuildAsset(() =>
        {
            GameObject g = Obj(name);
            foreach (string child in children) Obj(child, g.transform);
            return g;
        });
    }

    static GameObject Falling(string name, float removeTime)
    {
        return Engine.BuildAsset(() =>
        {
            GameObject g = Obj(name);
            g.AddComponent<Rigidbody>();
            g.AddComponent<RemoverMyObject>().removeTime = removeTime;
            return g;
        });
    }

    /// The weapon an enemy model holds, by its name: grenades (BOMB, GRENADE), a continuous gun (M249), a rocket
    /// launcher (RPG7), none (blades, cameras, hostages, animals, helicopters), else a gun. A dead body replaces it.
    static void EnemyWeapons(GameObject enemy, string model)
    {
        EnemyExtraDoing extra = enemy.GetComponent<EnemyExtraDoing>();
        AudioDynamicObjectOnEnemy sound = enemy.AddComponent<AudioDynamicObjectOnEnemy>();
        sound.Clips = new[] { Art<AudioClip>("Sound/Enemy_Fire") };
        sound.UseFire = true;
        enemy.GetComponent<EnemyDoing>().deadReplacement = Engine.BuildAsset(() =>
        {
            GameObject body = Obj(model + "_Dead");
            body.AddComponent<EnemyDeadDoing>();
            Obj("head", body.transform).AddComponent<Rigidbody>();
            return body;
        });
        extra.MySelfBigHeadObject = enemy.transform.Find("head").gameObject;
        extra.MySelfDummyRObject = Obj("Dummy_hand_R", enemy.transform).transform;
        extra.MySelfDummyLObject = Obj("Dummy_hand_L", enemy.transform).transform;
        extra.MySelfDummyRObject.localPosition = new Vector3(0.3f, 1, 0.3f);
        extra.MySelfDummyLObject.localPosition = new Vector3(-0.3f, 1, 0.3f);
        if (model.Contains("BOMB") || model.Contains("GRENADE"))
        {
            extra.WeaponsKind = EnemyExtraDoing.WEAPONS_KIND.GRENADE;
            extra.WeaponsRObject = extra.WeaponsLObject = Part("HandGrenade", "Pin");
            extra.ShellObject = Falling("Pin", 2);
            extra.WeaponsOutObject = Grenade("EnemyGrenade", 3, 3.5f, false);
        }
        else if (model.Contains("RPG7"))
        {
            extra.WeaponsKind = EnemyExtraDoing.WEAPONS_KIND.ROCKET;
            extra.WeaponsRObject = extra.WeaponsLObject = Part("RPG7", "Dummy_fire");
            extra.BulletObject = Part("Rocket");
            extra.BulletOutObject = Grenade("EnemyRocket", 3, 3.5f, false);
            extra.WeaponsOutObject = Engine.BuildAsset(() => { GameObject g = Falling("RPG7_Dropped", 3); Obj("Dummy_fire", g.transform); return g; });
        }
        else if (!new[] { "KNIFE", "BAT", "AXE", "SAW", "CAMERA", "OFFICER", "PAJAMAS", "ANIMAL", "HELICOPTER" }.Any(model.Contains))
        {
            bool continuous = model.Contains("M249");
            extra.WeaponsKind = continuous ? EnemyExtraDoing.WEAPONS_KIND.CONTINUOUS_GUN_2 : EnemyExtraDoing.WEAPONS_KIND.GUN;
            extra.WeaponsRObject = extra.WeaponsLObject = Part("Gun", "Dummy_fire", "Dummy_bullet");
            extra.ShellObject = Falling("Shell", 2);
            extra.GunFireObject = Part("GunFire");
            extra.WeaponsOutObject = Falling("Gun_Dropped", 3);
            if (continuous) extra.BulletPathObject = BulletPath();
        }
    }

    /// A continuous gun's sweep: its two paths (clips played backwards) end at the player.
    static GameObject BulletPath()
    {
        return Engine.BuildAsset(() =>
        {
            GameObject path = Obj("BulletPath");
            Animation animation = path.AddComponent<Animation>();
            foreach (string clip in new[] { "Path_0", "Path_1" }) animation.AddClip(new AnimationClip { name = clip, length = 1.5f }, clip);
            path.AddComponent<BulletMarkPath>();
            return path;
        });
    }
}
