using UnityEngine;

// The base of the objects that a shot removes (ObjectBomb, Fruit_Remover, Grenade_Remover, Boom_Remover, ObjectRemover):
// WeaponsManager calls HitDead() on what a bullet hits on the Weapon/Fruit layers.
[System.Serializable]
public class RemoverBase : MonoBehaviour
{
	// removes the object
	public virtual void Dead()
	{
		Destroy(gameObject);
	}

	// hit by the player's shot
	public virtual void HitDead()
	{
		// A subclass that overrides Dead also changes what a hit does.
		Dead();
	}

	/// <summary>
	/// These do nothing here; Boom_Remover overrides them.
	/// </summary>
	public virtual void SetbombDamage(float damages) { }
	public virtual void SetbombRadius(float rad) { }
}
