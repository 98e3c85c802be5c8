/*
 * Moves a bullet-trail object backward along one of its animation clips, casting a ray straight
 * down at short intervals to spawn surface-specific particles and bullet-mark decals beneath it.
 * Awake records the animation state names in enumeration order. Start sets the wrap mode to Once
 * and calls SetPathNo, which picks a state by index, starts it at its last frame with speed -1 and
 * sets IsPlay. While IsPlay is set, Update calls SetEffectOut every TimeCnt seconds. Once the
 * elapsed time reaches the clip length, Update calls StopPlay, which destroys the whole hierarchy
 * from its root, and then applies Damages to the player's GameControl.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[System.Serializable]
public class BulletMarkPath : MonoBehaviour
{	// Time Count
	/// <summary>
	/// Seconds between downward effect raycasts; the default 0.05 gives about 20 per second while
	/// playing.
	/// </summary>
	public float TimeCnt;
	private float NowTimeCnt;
	// Path Time
	private float PathTime;
	private float NowPathTime;
	// Path No
	public int PathNo;
	// Is Play
	public bool IsPlay;
	// State Name
	private UnityScript.Lang.Array StateName;
	/// <summary>
	/// Remaining strength of the path; StaminaToBreakDoing subtracts hits from it, and the large
	/// default makes an early end unlikely.
	/// </summary>
	public int StaminaToBreak;
	/// <summary>
	/// Amount passed to the player's applyDamage when the path runs its full length.
	/// </summary>
	public int Damages;
	public bool OpenWoodEffect;
	public bool OpenMetalEffect;
	public bool OpenConcreteEffect;
	public bool OpenBloodEffect;
	public bool OpenBulletMarkEffect;
	public bool OpenSnowEffect;
	/// <summary>
	/// If a surface's prefab is null, a hit on that tag spawns nothing and leaves the hit type at
	/// its default.
	/// </summary>
	public GameObject woodParticle;
	public GameObject metalParticle;
	public GameObject concreteParticle;
	public GameObject bloodParticle;
	public GameObject bulletMark;
	public GameObject snowParticle;
	public BulletMarkPath() {
		TimeCnt = 0.05f;
		StateName = new UnityScript.Lang.Array();
		StaminaToBreak = 100000;
		OpenWoodEffect = true;
		OpenMetalEffect = true;
		OpenConcreteEffect = true;
		OpenBloodEffect = true;
		OpenBulletMarkEffect = true;
		OpenSnowEffect = true;
	}
	/// <summary>
	/// The Open flags only gate creating the particle, not choosing the hit type passed on to the
	/// decal.
	/// </summary>
	public virtual void SetOpenAllEffect(bool isopen) {
		OpenWoodEffect = isopen;
		OpenMetalEffect = isopen;
		OpenConcreteEffect = isopen;
		OpenBloodEffect = isopen;
		OpenBulletMarkEffect = isopen;
		OpenSnowEffect = isopen;
	}
	public virtual void SetOpenWoodEffect(bool isopen) {
		OpenWoodEffect = isopen;
	}
	public virtual void SetOpenMetalEffect(bool isopen) {
		OpenMetalEffect = isopen;
	}
	public virtual void SetOpenConcreteEffect(bool isopen) {
		OpenConcreteEffect = isopen;
	}
	public virtual void SetOpenSnowEffect(bool isopen) {
		OpenSnowEffect = isopen;
	}
	public virtual void SetOpenBloodEffect(bool isopen) {
		OpenBloodEffect = isopen;
	}
	public virtual void SetOpenBulletMarkEffect(bool isopen) {
		OpenBulletMarkEffect = isopen;
	}
	public virtual void SetDamage(int damage) {
		Damages = damage;
	}
	// Set
	public virtual void SetPathNo(int pathno) {
		PathNo = pathno;
		// Starting at the clip's end with speed -1 plays the path in reverse; NowPathTime counts
		// up from zero instead, so a 1.5 s clip ends after 1.5 s of Update time.
		PathTime = animation[(string)RuntimeServices.Coerce(StateName[PathNo], typeof(string))].length;
		animation[(string)RuntimeServices.Coerce(StateName[PathNo], typeof(string))].time = PathTime;
		animation[(string)RuntimeServices.Coerce(StateName[PathNo], typeof(string))].speed = -1f;
		NowPathTime = 0;
		animation.Play((string)RuntimeServices.Coerce(StateName[PathNo], typeof(string)));
		IsPlay = true;
	}
	public virtual void SetIsPlay(bool isplay) {
		IsPlay = isplay;
	}
	/// <summary>
	/// For example, stamina 100000 hit for 40 leaves 99960 and returns false; once it reaches zero
	/// or below, the path object is destroyed and true is returned.
	/// </summary>
	public virtual bool StaminaToBreakDoing(int damage) {
		StaminaToBreak -= damage;
		if(StaminaToBreak <= 0) {
			StopPlay();
			return true;
		}
		return false;
	}
	public virtual void StopPlay() {
		animation.Stop();
		IsPlay = false;
		if(transform.root != null) {
			UnityEngine.Object.Destroy((transform.root).gameObject);
		}else {
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	// SetEffectOut
	public virtual void SetEffectOut(Vector3 pos) {
		HitType htype = default(HitType);
		GameObject buf = null;
		RaycastHit hit = new RaycastHit();
		// Offsets each particle 0.02 units against the surface normal, sinking it slightly into
		// the hit surface.
		float epos = -0.02f;
		Vector3 normalOut = default(Vector3);
		Vector3 pointOut = default(Vector3);
		// Positions at or below ground height are lifted so the ray starts above it; y = -1
		// becomes 0.3.
		if(pos.y <= 0) pos.y = 0.3f;
		if(Physics.Raycast(pos, -Vector3.up, out hit, 10)) {
			normalOut = hit.normal;
			pointOut = hit.point + hit.normal * epos;
			if(Debug.isDebugBuild) Debug.Log("hit=" + (hit.transform).name);
			if(Debug.isDebugBuild) Debug.Log("hit.transform=" + hit.transform);
			if(Debug.isDebugBuild) Debug.Log("hit.point=" + hit.point);
		}
		// After a miss the RaycastHit keeps its default value with no collider, so nothing is
		// spawned.
		if(hit.collider == null) {
			if(Debug.isDebugBuild) Debug.Log("SetEffectOut - 0 : hit.collider:null ");
			return;
		}else {
			if(hit.collider.tag == "Tag_Wood") {
				if(Debug.isDebugBuild) Debug.Log("hit=1");
				if(woodParticle) {
					if(Debug.isDebugBuild) Debug.Log("hit=2");
					htype = HitType.WOOD;
					if(OpenWoodEffect) {
						if(Debug.isDebugBuild) Debug.Log("hit=3");
						buf = (GameObject)UnityEngine.Object.Instantiate(woodParticle, pointOut, Quaternion.FromToRotation(Vector3.up, normalOut));
					}
				}
			}else if(hit.collider.tag == "Tag_Metal") {
				if(metalParticle) {
					htype = HitType.METAL;
					if(OpenMetalEffect) buf = (GameObject)UnityEngine.Object.Instantiate(metalParticle, pointOut, Quaternion.FromToRotation(Vector3.up, normalOut));
				}
			}else if(hit.collider.tag == "Tag_Concrete") {
				if(concreteParticle) {
					htype = HitType.CONCRETE;
					if(OpenConcreteEffect) buf = (GameObject)UnityEngine.Object.Instantiate(concreteParticle, pointOut, Quaternion.FromToRotation(Vector3.up, normalOut));
				}
			}else if(hit.collider.tag == "Tag_Enemy") {
				if(bloodParticle) {
					htype = HitType.CONCRETE;
					if(OpenBloodEffect) buf = (GameObject)UnityEngine.Object.Instantiate(bloodParticle, pointOut, Quaternion.FromToRotation(Vector3.up, normalOut));
				}
			}else if(hit.collider.tag == "Tag_Snow") {
				if(snowParticle) {
					htype = HitType.CONCRETE;
					if(OpenSnowEffect) buf = (GameObject)UnityEngine.Object.Instantiate(snowParticle, pointOut, Quaternion.FromToRotation(Vector3.up, normalOut));
				}
			}
			// Each spawned particle is registered with EffectAmountManager and put on the hit
			// object's layer.
			if(buf != null) {
				EffectAmountManager.Add(buf);
				buf.layer = (hit.collider.gameObject.layer);
			}
			// Enemies get only the blood particle, never a decal.
			if(hit.collider.tag == "Tag_Enemy") return;
			if(hit.collider.renderer == null) {
				if(Debug.isDebugBuild) Debug.Log("hit.collider.renderer" + hit.collider.renderer);
			}else if(OpenBulletMarkEffect && bulletMark != null && hit.collider.gameObject.active == true) {
				buf = (GameObject)UnityEngine.Object.Instantiate(bulletMark, hit.point, Quaternion.FromToRotation(Vector3.forward, -hit.normal));
				if(buf != null) {
					BulletMarks bm = (BulletMarks)buf.GetComponent("BulletMarks");
					if(bm != null) {
						bm.SetsaveType(htype);
						bm.SetsaveGameObject(hit.collider.gameObject);
						bm.GenerateDecal();
					}
				}
			}
		}
	}
	public virtual void Awake() {
		int i = 0;
		{
			// Fills StateName at indices 0, 1, 2… so PathNo n selects the n-th state.
			System.Collections.IEnumerator iterator1 = animation.GetEnumerator();
			while(iterator1.MoveNext()) {
				var sta1 = iterator1.Current as AnimationState;
				if(!(iterator1.Current is AnimationState)) sta1 = RuntimeServices.Coerce(iterator1.Current, typeof(AnimationState)) as AnimationState;
				{
					// Set State Name by looking
					StateName[i] = sta1.name;
					i++;
				}
			}
		}
	}
	public virtual void Start() {
		// Once keeps the clip from looping past the path's end.
		animation.wrapMode = WrapMode.Once;
		SetPathNo(PathNo);
	}
	public virtual void Update() {
		if(IsPlay) {
			NowTimeCnt += Time.deltaTime;
			if(NowTimeCnt >= TimeCnt) {
				NowTimeCnt = 0;
				SetEffectOut(transform.position);
			}
			NowPathTime += Time.deltaTime;
			// Unity's Destroy takes effect after the current frame, so the damage below is still
			// applied in the frame StopPlay runs.
			if(NowPathTime >= PathTime) {
				StopPlay();
				GameObject player = GameObject.FindWithTag("Player");
				GameControl playerScript = (GameControl)player.GetComponentInChildren(typeof(GameControl));
				if(playerScript != null) {
					playerScript.applyDamage(Damages);
					if(Debug.isDebugBuild) Debug.Log("Hit Player Damage:" + Damages);
				}
			}
		}
	}
	public virtual void Main() {
	}
}
