/*
 * Resolves bullet impacts and launches throwable projectiles for the player's weapons.
 * GenerateGraphicStuff takes a raycast hit and picks a surface particle from the collider's tag,
 * or from the root's tag when the hit object has a parent. It then damages Enemy or Hostage
 * objects through EnemyDoing, or removes Weapon and Fruit objects through RemoverBase, and
 * otherwise lays a BulletMark decal, returning a three-int result array. Decals are rate-limited
 * by timerToCreateDecal, which Update counts down and each decal resets to 0.1 seconds. Awake
 * loads the grenade prefabs and finds GameControl; Start instantiates the shell-case and
 * fire-light objects that OpenShellCaseParticle and OpenFireLightParticle later move and emit.
 */
using UnityEngine;

[System.Serializable]
public class WeaponsManager : MonoBehaviour {

	//Slot for Effect ( hitface ) option
	public bool OpenWoodEffect = true;
	public bool OpenMetalEffect = true;
	public bool OpenConcreteEffect = true;
	public bool OpenBloodEffect = true;

	[HideInInspector]
	public bool OpenBulletMarkEffect = true;
	public bool OpenFruitEffect;
	public bool OpenSnowEffect;
	public bool OpenRubberEffect;
	
	//Particle Stuff
	public GameObject woodParticle;
	public GameObject metalParticle;
	public GameObject concreteParticle;
	public GameObject bloodParticle;
	public GameObject fruitRedParticle;
	public GameObject fruitWhiteParticle;
	public GameObject fruitYellowParticle;
	public GameObject snowParticle;
	public GameObject rubberParticle;

	[HideInInspector]
	public GameObject bulletMark;
	[HideInInspector]
	public GameObject GenerateStuffObject;
	/// <summary>
	/// Base launch speed for thrown grenades; the first ThrowGenerateStuff overload adds 13 times a
	/// clamped height factor to it.
	/// </summary>
	public float ThrowStuffSpeed = 20;
	/// <summary>
	/// Fixed launch speed used only on the rocket path of ThrowGenerateStuff.
	/// </summary>
	float MGLThrowStuffSpeed = 76;
	
	[HideInInspector]
	public GameObject MGLStuffObject;
	/// <summary>
	/// The inspector sets the array length; Start replaces each entry with an instantiated copy
	/// parented to this transform.
	/// </summary>
	public GameObject[] ShellCaseParticle;
	/// <summary>
	/// Fixed at two slots, filled in Start and emitted by OpenFireLightParticle.
	/// </summary>
	private GameObject[] fireLightParticle = new GameObject[2];
	[HideInInspector]
	public bool[] isUseFireLightParticle;

	//Bullet Decal Timer Stuff
	private float timerToCreateDecal;

	//Game Control Script
	private GameControl gameControl;

	//Default Damage Number
	int BaseDamageNum = 10;

	/// <summary>
	/// Queue of fruit collider tags whose decals are deferred until the next plain-surface decal;
	/// see the flush in GenerateGraphicStuff.
	/// </summary>
	UnityScript.Lang.Array hitFruitArray = new UnityScript.Lang.Array();

	/// <summary>
	/// Also switches OpenBulletMarkEffect, which has no inspector field.
	/// </summary>
	public virtual void SetOpenAllEffect( bool isopen ){
		OpenWoodEffect = isopen;
		OpenMetalEffect = isopen;
		OpenConcreteEffect = isopen;
		OpenBloodEffect = isopen;
		OpenBulletMarkEffect = isopen;
		OpenFruitEffect = isopen;
		OpenSnowEffect = isopen;
		OpenRubberEffect = isopen;
	}
	public virtual void SetOpenWoodEffect( bool isopen ){ OpenWoodEffect = isopen; }
	public virtual void SetOpenMetalEffect( bool isopen ){ OpenMetalEffect = isopen; }
	public virtual void SetOpenConcreteEffect( bool isopen ){ OpenConcreteEffect = isopen; }
	public virtual void SetOpenBloodEffect( bool isopen ){ OpenBloodEffect = isopen; }
	public virtual void SetOpenBulletMarkEffect( bool isopen ){ OpenBulletMarkEffect = isopen; }
	public virtual void SetOpenFruitEffect( bool isopen ){ OpenFruitEffect = isopen; }
	public virtual void SetOpenSnowEffect( bool isopen ){ OpenSnowEffect = isopen; }
	public virtual void SetOpenRubberEffect( bool isopen ){ OpenRubberEffect = isopen;	}

	/// <summary>
	/// Indexes the nested LevelData table by kind, then index, then parameter, with no range check
	/// here.
	/// </summary>
	public virtual float GetWeaponsData ( int gunkind, int gunindex, int param ){
		return LevelData.Weapons_Data_List[gunkind][gunindex][param];
	}
	
	//Generate Particle Stuff
	public virtual int[] GenerateGraphicStuff ( RaycastHit hit, int damage, int damageReduction, int hit_fly ){
		
		//ÉqÉbÉgÇμÇΩÇ©Ç«Ç§Ç©
		//[0]hp [1]Score  [2]ÉMÉuÉAÉbÉvÇÃÇΩÇﬂ
		int[] HitArray = {0, 0, 0};
		// Stays 0 when no tag branch assigns it; this value decides between the damage and the
		// "103" branch further down.
		float hp = (float)0;
		HitType savetype = new HitType();
		GameObject particle = null;
		
		//ÉqÉbÉgévéZÇ≤Ç∆Ç…ÉpÅ[É`ÉNÉãÇå©Ç¶ÇÈà íuÇ…íˆÇËÇæÇ∑
		float small_mass = (float) -0.02;
		Vector3 normalPos = hit.normal;
		Vector3 insPos = hit.point + (hit.normal * small_mass);
		
		//êGÇ¡ÇΩèäÇÃïÕó‡Ç≤Ç∆ÇÃéÌóﬁÇéÊìæÇµÇ‹Ç∑
		
		bool isHeadShot = false;
		//ÉqÉbÉgÇµÇΩGameObjectÇÃLayer
		int selfLayerNum = 0;
		//ÉqÉbÉgÇµÇΩGameObjectÇÃLayerÇÃNumberÇÃéÊìæ
		
		//ÉqÉbÉgÇµÇΩGameObjectÇÃÉgÉâÉìÉXÉtÉHÅ[ÉÄÇÃGameObjectÇÃLayer
		int rootLayerNum = 0;

		EnemyDoing enemydoing = null;
		Grenade_Remover bomb = null;
		ObjectRemover objremover = null;
		ObjectBomb objbomb = null;
		
		//ÇŸÇ©ÇÃGameObjectÇÃÉåÉCÉÑÅ[ÇÃéÊìæ
		GameObject selfobj = hit.transform.gameObject;
		selfLayerNum = selfobj.layer;
		GameObject objroot = hit.transform.root.gameObject;
		rootLayerNum = objroot.layer;
		
		//ÉqÉbÉgÇµÇΩColliderÇé¨Çæ
		Collider tmpcol = hit.collider;

		//ìGÉXÉNÉäÉvÉgîªíË
		if( ( rootLayerNum == LayerMask.NameToLayer("Enemy") ) || ( rootLayerNum == LayerMask.NameToLayer("Hostage") ) ){
			
			enemydoing = (EnemyDoing)objroot.GetComponent(typeof(EnemyDoing));
			
			if( enemydoing != null ){
				
				//éÄÇ:ÇÍÇƒÇ¢ÇÈì GameObjectÇÕï\é¶ÇµÇ»Ç¢
				if( enemydoing.GetIsHit() ){
					return HitArray;
				}
				
			}else{
				if (Debug.isDebugBuild) {
				Debug.LogError(" *EnemyDoing Script is Empty !" );
				}
			}
		}

		//ÉqÉbÉgÇµÇΩà íuÇ…ÉGÉtÉFÉNÉgÇÉCÉìÉXÉ^ÉìÉXÇ∑ÇÈ

		//IgnoreRaycastån
		if( selfLayerNum == LayerMask.NameToLayer("IgnoreRaycast") ){
			return HitArray;
		}
		//ColliderãÛÇ»Ç¡
		if( tmpcol == null ){
			return HitArray;
		}

		bool onhit = false;

		//èÍèäîªíË
		//âÿ
		if( tmpcol.tag == "Tag_Wood" ){
			//Particle that represents wood
			if( woodParticle ){
				savetype = HitType.WOOD;
				if( OpenWoodEffect ) particle = (GameObject) Instantiate( woodParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
			}
			hp = 900;
		//ã‡å‡
		}else if( tmpcol.tag == "Tag_Metal" ){
			//Particle that represents metal
			if( metalParticle ){
				savetype = HitType.METAL;
				if( OpenMetalEffect ) particle = (GameObject) Instantiate( metalParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
			}
			hp = 30000;
		}else if( tmpcol.tag == "Tag_Concrete" ){
			//concreteParticle
			if( concreteParticle ){
				savetype = HitType.CONCRETE;
				if( OpenConcreteEffect ) particle = (GameObject) Instantiate( concreteParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
			}
			hp = 10000;
		}else if( tmpcol.tag == "Tag_Snow" ){
			//snowParticle
			if( snowParticle ){
				// Snow and rubber hits record HitType.CONCRETE, so their decals use the concrete
				// type.
				savetype = HitType.CONCRETE;
				if( OpenSnowEffect ) particle = (GameObject) Instantiate( snowParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
			}
			hp = 10000;
		}else if( tmpcol.tag == "Tag_FruitRed" ){
			//fruitRedParticle
			if( fruitRedParticle ){
				savetype = HitType.FRUIT_RED;
				if( OpenFruitEffect ) particle = (GameObject) Instantiate( fruitRedParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
			}
			hp = 1;
		}else if( tmpcol.tag == "Tag_FruitWhite" ){
			//fruitWhiteParticle
			if( fruitWhiteParticle ){
				savetype = HitType.FRUIT_WHITE;
				if( OpenFruitEffect ) particle = (GameObject) Instantiate( fruitWhiteParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
			}
			hp = 1;
		}else if( tmpcol.tag == "Tag_FruitYellow" ){
			//fruitYellowParticle
			if( fruitYellowParticle ){
				savetype = HitType.FRUIT_YELLOW;
				if( OpenFruitEffect ) particle = (GameObject) Instantiate( fruitYellowParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
			}
			hp = 1;
		}else if( tmpcol.tag == "Tag_Rubber" ){
			//rubberParticle
			if( rubberParticle ){
				savetype = HitType.CONCRETE;
				if( OpenRubberEffect ) particle = (GameObject) Instantiate( rubberParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
			}
			hp = 10000;
		//ÉäÉXÉgÇÃï•à»äOÇæÇ∆
		}else if( hit.transform.parent ){ 
			
			if( hit.transform.root.tag == "Tag_Enemy" ){
				//concreteParticle ç›ìGÇÃâÆÇÃÉceÉNÉXÉ`ÉÉÇÃÇµÇÊÇ§Ç™Ç»Ç¢ÇÃÇ≈Ç±Ç±ÇÕÇ±ÇÃÇ‹Ç‹
				if( bloodParticle ){
					savetype = HitType.CONCRETE;
					if( OpenBloodEffect ) particle = (GameObject) Instantiate( bloodParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
				}
			} else if( hit.transform.root.tag == "Tag_Rubber" ){
				//rubberParticle
				if( rubberParticle ){
					savetype = HitType.CONCRETE;
					if( OpenRubberEffect ) particle = (GameObject) Instantiate( rubberParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
				}
			} else if( hit.transform.root.tag == "Tag_Wood" ){
				//Particle that represents wood
				if( woodParticle ){
					savetype = HitType.WOOD;
					if( OpenWoodEffect ) particle = (GameObject) Instantiate( woodParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
				}
			}else if( hit.transform.root.tag == "Tag_Metal" ){
				//Particle that represents metal
				if( metalParticle ){
					savetype = HitType.METAL;
					if( OpenMetalEffect ) particle = (GameObject) Instantiate( metalParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
				}
			}else if( hit.transform.root.tag == "Tag_Concrete" ){
				//Particle that represents concrete
				if( concreteParticle ){
					savetype = HitType.CONCRETE;
					if( OpenConcreteEffect ) particle = (GameObject) Instantiate( concreteParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
				}
			}else if( hit.transform.root.tag == "Tag_Snow" ){
				//Particle that represents snow
				if( snowParticle ){
					savetype = HitType.CONCRETE;
					if( OpenSnowEffect ) particle = (GameObject) Instantiate( snowParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
				}
			}else if( hit.transform.root.tag == "Tag_FruitRed" ){
				//Particle that represents fruitRed
				if( fruitRedParticle ){
					savetype = HitType.FRUIT_RED;
					if( OpenFruitEffect ) particle = (GameObject) Instantiate( fruitRedParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
				}
			}else if( hit.transform.root.tag == "Tag_FruitWhite" ){
				//Particle that represents fruitWhite
				if( fruitWhiteParticle ){
					savetype = HitType.FRUIT_WHITE;
					if( OpenFruitEffect ) particle = (GameObject) Instantiate( fruitWhiteParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
				}
			}else if( hit.transform.root.tag == "Tag_FruitYellow" ){
				//fruitYellowParticle
				if( fruitYellowParticle ){
					savetype = HitType.FRUIT_YELLOW;
					if( OpenFruitEffect ) particle = (GameObject) Instantiate( fruitYellowParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
				}
			}else{
				if (Debug.isDebugBuild) {
				Debug.Log("  test  hit.name:"+hit.transform.root.name+"    ,Tag:"+hit.transform.root.tag );
				}
			}
			
		}else if( tmpcol.tag == "Tag_Enemy" ){
			if( bloodParticle ){
				savetype = HitType.CONCRETE;
				if( OpenBloodEffect ) particle = (GameObject) Instantiate( bloodParticle , insPos, Quaternion.FromToRotation(Vector3.up, normalPos));
			}
		}else{
			if (Debug.isDebugBuild) {
			Debug.Log("  test  hit.name:"+hit.transform.name+"    ,Tag:"+tmpcol.tag );
			}
		}

		if( particle != null ){
			// Every spawned surface particle is registered with EffectAmountManager.
			EffectAmountManager.Add( particle );
		}
		
		//ÉqÉbÉgÇµÇΩGameObjectÇÃÉ^ÉOÇ®ÇÊÇ—LayerÇ…ÇÊÇ¡ÇƒÉ\Å[ÉXçÌèúÇÃéÌóﬁÇ™ïœëÿÇ∑ÇÈ
		
		if( hit.transform.parent ){
			
			//ìGÇ©Ç«Ç§Ç©
			if( ( rootLayerNum == LayerMask.NameToLayer("Enemy") ) || ( rootLayerNum == LayerMask.NameToLayer("Hostage") ) ){

				onhit = true;
			
				//ìGÇÃDAMAGEèàóùÇí«â¡Ç∑ÇÈ
				enemydoing = (EnemyDoing)objroot.GetComponent(typeof(EnemyDoing));

				// The enemy's current HP replaces any material hp set above.
				hp = enemydoing.GetHP();
				
				//tmpcol.tag == "Tag_Head"à»äÆëSÇ…ìXÇ≤Ç∆Ç∆ändÇÇﬂÇΩï˚Ç™ÇÕÇ‚Ç≥ÇµÇ≠Ç»ÇÈ
				if( hit.transform.name == "head" ){
					isHeadShot = true;
					if( particle != null ){
						AudioDynamicObjectOnStart obj_audio = (AudioDynamicObjectOnStart)particle.GetComponent(typeof(AudioDynamicObjectOnStart));
						if( obj_audio != null ){
							obj_audio.SetPlaySoundIndexMax(); //ëÉêDS11ê‹Çí«â¡
						}
					}
				}
				
			}else if( rootLayerNum == LayerMask.NameToLayer("Weapon") ){
				// A root on the Weapon layer removes only the hit child through HitDead, and sets
				// neither score nor hp.
				HitDead( selfobj ); //îºï™à»è„ÇŒÇƒ ç≈Ç‡êiçsÇéoå˚ÇµÇƒÇ¢ÇÈägÉåÉâÉäê∂ê¨èÍèäæq Destroy
				//êÎèÄ DestroyÇÃèàóùÇÕObjectóp

			}else if( selfLayerNum == LayerMask.NameToLayer("Weapon") ){
				HitDead( selfobj ); //ÉZÉãÉtèÉùå //îºï™à»è„ÇŒÇƒ ÇªÇÒÇ»ï˚å¸ÇÕãÔÇﬂÇøÇ·Ç¢Ç‹ÇµÇΩ Destory

				// These branches set score and hp but leave onhit false, so the final else still
				// runs and may lay a decal or queue a fruit tag.
				HitArray[1] = 1; //ÉVÅ[ÉìíﬁÅ[
				hp = 10000;
				
			}else if( ( selfLayerNum == LayerMask.NameToLayer("Item") ) ||
				( selfLayerNum == LayerMask.NameToLayer("DeadObject") ) ||
				( selfLayerNum == LayerMask.NameToLayer("Can") ) ){
				HitArray[1] = 1; //ÉVÅ[ÉìíﬁÅ[
				hp = 10000;
			}else if( selfLayerNum == LayerMask.NameToLayer("Fruit") ){
				HitDead( selfobj );
				
				HitArray[1] = 1; //ÉVÅ[ÉìíﬁÅ[
				hp = 10;
			}

			
		}else{

			//ìGÇ©Ç«Ç§Ç©
			if( ( selfLayerNum == LayerMask.NameToLayer("Enemy") ) || ( selfLayerNum == LayerMask.NameToLayer("Hostage") ) ){

				onhit = true;
			
				//ìGÇÃDAMAGEèàóùÇí«â¡Ç∑ÇÈ
				enemydoing = (EnemyDoing)selfobj.GetComponent(typeof(EnemyDoing));

				hp = enemydoing.GetHP();
				
				
			}else if( selfLayerNum == LayerMask.NameToLayer("Weapon") ){
				HitDead( selfobj ); //ÉZÉãÉtèÉùå //îºï™à»è„ÇŒÇƒ ÇªÇÒÇ»ï˚å¸ÇÕãÔÇﬂÇøÇ·Ç¢Ç‹ÇµÇΩ Destory

				HitArray[1] = 1; //ÉVÅ[ÉìíﬁÅ[
				hp = 10000;
				
			}else if( ( selfLayerNum == LayerMask.NameToLayer("Item") ) ||
				( selfLayerNum == LayerMask.NameToLayer("DeadObject") ) ||
				( selfLayerNum == LayerMask.NameToLayer("Can") ) ){
				HitArray[1] = 1; //ÉVÅ[ÉìíﬁÅ[
				hp = 10000;
			}else if( selfLayerNum == LayerMask.NameToLayer("Fruit") ){
				HitDead( selfobj );
				
				HitArray[1] = 1; //ÉVÅ[ÉìíﬁÅ[
				hp = 10;
			}
			
		}
		
		//ÉqÉbÉgÇµÇΩGameObjectÇÃÉåÉCÉÑÅ[Çï∫ÅXÇÃÉGÉtÉFÉNÉgÇ…transformÇ∑ÇÒÇÃçË
		if( particle != null ){
			// The spawned particle takes the hit object's layer.
			particle.layer = selfLayerNum;
		}

		//ÉqÉbÉgÇµÇΩñ⁄ïWÇÃHPÇ…äÓÇ√ÇÒÇæèùåÇîªíË(ëÂÇ´Ç∑Ç¨ÇÈÇ∆U-1Ç÷Ç∆à⁄ìÆÇ∑ÇÈÇÃÇ≈i-1ÇÈ)
		if( ( onhit ) && ( hp > 0 ) ){
			float fHitpoint = 0;
			
			//ñ⁄ïWÇ∆ÇÃãóó£Ç≈ï‚ê≥

			fHitpoint = damage-(damageReduction*hit.distance);

			if( isHeadShot ){
				fHitpoint = fHitpoint+fHitpoint;
			}

			//Dameageå∏è≠ç≈è¨îªíË
			if( fHitpoint < BaseDamageNum){
				fHitpoint = BaseDamageNum;
			}
			
			// A hit_fly of 100 or more forces a death push from the hit point; a headshot adds 200
			// to the power, so hit_fly 150 becomes 350. A headshot with a smaller hit_fly pushes
			// with 200 plus hit_fly.
			if( hit_fly >= 100 ){
				enemydoing.SetIsForceDead( 2 );
				enemydoing.SetForcePower( (float)(isHeadShot ? 200+hit_fly : hit_fly) );
				enemydoing.SetForceRadius( (float)0.5 );
				enemydoing.SetForcePosition( hit.point );
			}else if( isHeadShot ){
				enemydoing.SetIsForceDead( 2 );
				enemydoing.SetForcePower( (float)(200+hit_fly) );
				enemydoing.SetForceRadius( (float)0.5 );
				enemydoing.SetForcePosition( hit.point );
			}

			bool isHostageFlag = false;
			// The target counts as a hostage if either its own or its root layer is Hostage; its
			// negation is passed as ApplyDamage's second argument.
			if( ( selfLayerNum == LayerMask.NameToLayer("Hostage") ) || ( rootLayerNum == LayerMask.NameToLayer("Hostage") ) ){
				isHostageFlag = true;
			}
			
			bool hit_flag = enemydoing.ApplyDamage( fHitpoint, !isHostageFlag, true, isHeadShot );
			
			// Counted only when ApplyDamage returns true and the target is not a hostage.
			if( hit_flag && ( !isHostageFlag ) ){
				HitArray[2] = HitArray[2] + 1; //HIT EFFECTERÇ≈2âÒï\é¶ÇµÇ»Ç¢ÇÊÇ§Ç…
			}

			//ì¶Ç∑
			if( isHeadShot && ( !isHostageFlag ) ){
				// Uses the GameControl found in Awake, so a headshot needs that component on this
				// GameObject.
				gameControl.updateheadShot();
			}
			
			
			//ÉqÉbÉgÇ»Ç±Ç¡Ç‡ÇÒ
			HitArray[0] = (int)hp;
			// Hostage hits report hp but no score.
			HitArray[1] = isHostageFlag ? 0 : 1; //ÇﬂÇ¡Çƒè„Ç∞ÇΩ Hostage_Icon ÇÃÇΩÇﬂÇÃèàóùÇí«â¡
			
		}else if( ( hp == 0 ) && ( onhit ) ){

			//ìñÇΩÇ¡ÇƒÇ¢ÇÈÇÃÇ…ÉçÅ[Éâ}ÉäÉXÉgÇ…ìoò^Ç≥ÇÍÇƒÇ¢Ç»Ç¢èÍçáè⁄
			
			HitArray[0] = 103; //ÉqÉbÉgÇ»Ç±Ç¡Ç‹ÇƒÇ¢ÇÈ
			HitArray[1] = 1; //ÉVÅ[ÉìíﬁÅ[
			
		}else{
			
			HitArray[0] = (int)hp;
			
			//ÉWÉÉÅ[ÉìÇ∆ÇμÇƒÉqÉbÉgÇµÇΩ
			if( ( selfLayerNum == LayerMask.NameToLayer("Fruit") ) && hit.collider.renderer == null ){

			}else{
				
				//MarkÇéÊìæ
				if ( ( timerToCreateDecal < 0 ) && ( OpenBulletMarkEffect ) ) { //ëÅìxêßå¿

					//Ç·Ç≥ÇÀÉIÉuÉWÉFÉNÉgÇÃféÇËÇPåÇë´ÇµÇƒéÊÇËçûÇÒÅÆèÉùåÛÛèù
					if( selfLayerNum == LayerMask.NameToLayer("Fruit") ){
						if( OpenFruitEffect ){
							
							hitFruitArray.Add( tmpcol.tag );
							
						}
					//ÉWÉÉÅ[ÉìÇò‚Ç∆ÇŒÇµÇƒÉqÉbÉgnÇ‚ Colliders ÇÃó÷êÿÇ¡ÇΩèÍÇ»Ç«Ç™ë–Ç‡Ç¡ÇƒÅm
					}else if( ( !onhit ) && ( tmpcol.gameObject.active ) ){
						particle = (GameObject) Instantiate(bulletMark, hit.point, Quaternion.FromToRotation(Vector3.forward, -hit.normal));
											
						BulletMarks bulmarkscript;
						if( particle != null ){
							bulmarkscript = (BulletMarks)particle.GetComponent(typeof(BulletMarks));
							if( bulmarkscript != null ){
								bulmarkscript.SetsaveType( savetype );
								bulmarkscript.SetsaveGameObject( tmpcol.gameObject );
								bulmarkscript.GenerateDecal();
							}else{
								if (Debug.isDebugBuild) {
								Debug.LogError(" *BulletMarks Script is Empty !" );
								}
							}
							timerToCreateDecal = (float)0.1;
						}

						// Queued fruit tags are flushed onto this same hit point, one decal each,
						// using the positive normal. An unrecognised tag keeps the previous
						// savetype, and each object's name gets the suffix "Fruit".
						if( OpenFruitEffect && ( hitFruitArray.length > 0 ) ){

							for( int fcnt=0; fcnt<hitFruitArray.length; fcnt++  ){
								string strtag = hitFruitArray[fcnt] as string;
								
								
								particle = (GameObject) Instantiate(bulletMark, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
								
								if( particle != null ){
									bulmarkscript = (BulletMarks)particle.GetComponent(typeof(BulletMarks));
									if( bulmarkscript != null ){
										if( strtag == "Tag_FruitWhite" ){
											savetype = HitType.FRUIT_WHITE;
										}else if( strtag == "Tag_FruitRed" ){
											savetype = HitType.FRUIT_RED;
										}else if( strtag == "Tag_FruitYellow" ){
											savetype = HitType.FRUIT_YELLOW;
										}
										
										bulmarkscript.SetsaveType( savetype );
										bulmarkscript.SetsaveGameObject( tmpcol.gameObject );
										bulmarkscript.GenerateDecal();
									}else{
										if (Debug.isDebugBuild) {
										Debug.LogError(" *BulletMarks Script is Empty !" );
										}
									}
									timerToCreateDecal = 0.1f;
									particle.name = particle.name+"Fruit";
								}
								
							}
							
							// The queue is emptied only here or by ClearHitFruitArray.
							hitFruitArray.Clear();
						}
						
		
					}
					
				} // if end
				
			}
			
		}//else end

		return HitArray;
		
	}
	
	//íeÇØÇƒÉIÉuÉWÉFÉNÉgÇè¡Ç∑
	public virtual void HitDead( GameObject gameObject ){
		
		RemoverBase removerbase;
		
		removerbase = (RemoverBase)gameObject.GetComponent(typeof(RemoverBase));
		if( removerbase != null ){
			removerbase.HitDead();
		}
		
	}

	//éÀí ãóó£5
	public virtual void ThrowGenerateStuff( Vector3 targetPos, int damage, Vector3 outpos, bool isrocket ){
		if( ( GenerateStuffObject == null ) ){
			if (Debug.isDebugBuild) {
			Debug.LogError(" *GenerateStuffObject GameObject is Empty !" );
			}
			return;
		}
		
		GameObject tmpObj = null;

		if( ! isrocket ){
			tmpObj = (GameObject) Instantiate( GenerateStuffObject, outpos, Quaternion.identity );
		}else{
			tmpObj = (GameObject) Instantiate( MGLStuffObject, outpos, Quaternion.identity );
		}

		if( tmpObj == null ){
			return;
		}

		//çUåÇå¸Ç´à⁄ìÆÇﬂÉRÅ[Éh
		tmpObj.transform.LookAt(targetPos);
		
		Grenade_Remover remover = ( tmpObj.GetComponentInChildren( typeof(Grenade_Remover) ) as Grenade_Remover);
		
		if( remover != null ){
		
			remover.SetbombDamage( (float)damage );
		
			Rigidbody grenadeBody = (Rigidbody)tmpObj.GetComponentInChildren(typeof(Rigidbody));

			// Height factor: target y 5 gives 0.5 and speed 20+6.5=26.5 at the default; y 30 gives
			// 3, clamped to 1.4, for a speed of 38.2. The clamp applies only to grenades.
			float dist = targetPos.y/10;
			
			if( isrocket ){
				remover.SetRocket(isrocket);
				// Rockets add a 0.03 upward bias to the unit direction and fly at the fixed MGL
				// speed. Grenades add 0.18 and are not renormalised before scaling.
				grenadeBody.velocity = ( (targetPos-outpos).normalized + new Vector3(0, 0.03f, 0) ) * MGLThrowStuffSpeed;
			}else{
				//­¡Å`10^
				if( dist < -0.6f ){
					dist = -0.6f;
				}else if( dist > 1.4f ){
					dist = 1.4f;
				}
				grenadeBody.velocity = ( (targetPos-outpos).normalized + new Vector3(0, 0.18f, 0) ) * ( ThrowStuffSpeed+(13*dist) );
				// Grenades also get a spin about the x and z axes.
				grenadeBody.AddTorque( (((float)5) ), (((float)0) ), (((float)5) ));
			}

		}else{
			if (Debug.isDebugBuild) {
			Debug.LogError(" *Grenade_Remover Script is Empty !" );
			}
		}
		
	}

	//éÀí ãóó£2
	public virtual void ThrowGenerateStuff( RaycastHit hit, int damage, Vector3 outpos ){
		
		if( GenerateStuffObject != null ){

			//hit information to the position of the calculation
			Vector3 normalPos = hit.normal;
			Vector3 targetPos = hit.point + (hit.normal * (float) -0.02);

			GameObject tmpObj = null;

			tmpObj = (GameObject) Instantiate( GenerateStuffObject, outpos, Quaternion.FromToRotation(Vector3.up, normalPos));

			if( tmpObj != null ){

			tmpObj.transform.LookAt(hit.point);
			
			Bomb bomb = (Bomb)tmpObj.GetComponent(typeof(Bomb));
			if( bomb != null ){
				bomb.SetTargetPosition( targetPos );
			
				bomb.SetFlyHeight( (float) 1 );
				bomb.SetFlyTime( (float) 2 );
			}

			Grenade_Remover grenader = (Grenade_Remover)tmpObj.GetComponentInChildren(typeof(Grenade_Remover));
			if( grenader != null ){
				grenader.SetRocket( false );
				grenader.SetUseITween( true );
			}

			}
		}

	}
	
	//íeåÇ¬ìÙ∞¿∏•«¡Ç∑ÇÈ
	public virtual void OpenShellCaseParticle( int idx, Vector3 pos ){

		if( ( ShellCaseParticle.Length > 0 ) && ( idx < ShellCaseParticle.Length ) ){
			
			GameObject shellobj = ShellCaseParticle[idx];
			shellobj.transform.position = pos;

			//ïKÇ∏íeîÁÇÕåÇÒîºï™Ç»ÇøÇ·Ç¢ÇπÇπÇÈÇ§Ç‹ÇÒÇ¬Ç™Ç¢ÇÈÇ©ÇÁã≠å˚í≤ÇÀÅ[ÆéÕÉíÍË
			if( typeof(ConstInstance) != null ){
				Vector3 vecInFPS = ConstInstance.getWeaponParticlePosition( idx );
				shellobj.transform.position += vecInFPS;
				
			}else{
				if (Debug.isDebugBuild) {
				Debug.LogError(" *ConstInstance.getWeaponParticlePosition  is  Empty !" );
			}
			}
			
			ParticleEmitter[] emitters = shellobj.GetComponentsInChildren<ParticleEmitter>();
			
			foreach( ParticleEmitter emitter in emitters){
				if( emitter != null ){
					emitter.Emit();
				}
			}
			
		}
		
	}

	//íeåÇ¬ÉåÉAÉäÉAÉNÉVÉáÉìÇìôÇﬂÇ…É`ÉáÉjÅAÉgÅEÅEÅEÇ™âsÇ±Ç§
	public virtual void OpenFireLightParticle( int idx, Vector3 pos ){

		// Same pattern as OpenShellCaseParticle, using the two pooled fire-light objects and their
		// own offsets.
		if( ( fireLightParticle.Length > 0 ) && ( idx < fireLightParticle.Length ) ){
			
			GameObject lightobj = fireLightParticle[idx];
			lightobj.transform.position = pos;

			//ÇƒÇ¢ÇËÇÒÇ±Ç≈ÇÀÅ[
			if( typeof(ConstInstance) != null ){
				Vector3 vecInFPS = ConstInstance.getFireLightParticlePosition( idx );
				lightobj.transform.position += vecInFPS;
			}else{
				if (Debug.isDebugBuild) {
				Debug.LogError(" *ConstInstance.getFireLightParticlePosition is  Empty !" );
			}
			}
			
			ParticleEmitter[] emitters = lightobj.GetComponentsInChildren<ParticleEmitter>();
			
			foreach( ParticleEmitter emitter in emitters){
				if( emitter != null ){
					emitter.Emit();
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// Needs an object tagged Player. Each enabled wood, metal, concrete or blood particle is
	/// instantiated once, 10 units along z from the player, with its start audio turned off.
	/// </summary>
	public virtual void Awake(){

		GameObject particleHandle = null;
		
		GameObject player = GameObject.FindWithTag("Player");
		Vector3 setpos = player.transform.position + new Vector3(0, 0, 10);

		AudioDynamicObjectOnStart obj_audio = null;
		
		if( woodParticle && OpenWoodEffect == true ){
			if (Debug.isDebugBuild) {
			Debug.Log("WeaponManger Awake() Instantiate woodParticle");
			}
			particleHandle = (GameObject) Instantiate( woodParticle , setpos , Quaternion.identity );
			obj_audio = (AudioDynamicObjectOnStart)particleHandle.GetComponent("AudioDynamicObjectOnStart");
			if( obj_audio != null ){
				obj_audio.SetTurnOff(true);
			}
		}
		
		if( metalParticle && OpenMetalEffect == true ){
			if (Debug.isDebugBuild) {
			Debug.Log("WeaponManger Awake() Instantiate metalParticle");
			}
			particleHandle = (GameObject) Instantiate( metalParticle , setpos , Quaternion.identity );
			obj_audio = (AudioDynamicObjectOnStart)particleHandle.GetComponent("AudioDynamicObjectOnStart");
			if( obj_audio != null ){
				obj_audio.SetTurnOff(true);
			}
		}
		
		if( concreteParticle && OpenConcreteEffect == true ){
			if (Debug.isDebugBuild) {
			Debug.Log("WeaponManger Awake() Instantiate concreteParticle");
			}
			particleHandle = (GameObject) Instantiate( concreteParticle , setpos , Quaternion.identity );
			obj_audio = (AudioDynamicObjectOnStart)particleHandle.GetComponent("AudioDynamicObjectOnStart");
			if( obj_audio != null ){
				obj_audio.SetTurnOff(true);
			}
		}
		
		if( bloodParticle && OpenBloodEffect == true ){
			if (Debug.isDebugBuild) {
			Debug.Log("WeaponManger Awake() Instantiate bloodParticle");
			}
			particleHandle = (GameObject) Instantiate( bloodParticle , setpos , Quaternion.identity );
			obj_audio = (AudioDynamicObjectOnStart)particleHandle.GetComponent("AudioDynamicObjectOnStart");
			if( obj_audio != null ){
				obj_audio.SetTurnOff(true);
			}
		}
		
		// Equipment slot 2 at index 0 or 1 chooses the grenade prefab from Resources; any other
		// value leaves GenerateStuffObject as assigned in the inspector.
		if( ConstInstance.getEquipmentIndex(2) == 0 ){
			GenerateStuffObject = (GameObject) Resources.Load( "Prefab/" + "Grenade_Bomb" );
		}else if( ConstInstance.getEquipmentIndex(2) == 1 ){
			GenerateStuffObject = (GameObject) Resources.Load( "Prefab/" + "Grenade_Flash" );
		}
		
		if( ConstInstance.getEquipmentIndex(0) == 14 ){
			MGLStuffObject = (GameObject) Resources.Load( "Prefab/" + "Grenade_MGL" );
		}
		
		// GameControl is looked up on this same GameObject.
		gameControl = (GameControl)GetComponent(typeof(GameControl));
		
	}
	
	public virtual void Start(){

		//äÆëSÇ…ó”éqÇÉCÉìÉXÉ^ÉìÉXÇ∑ÇÈÇÃÇ…ïK óvÇêßå¿
		GameObject tmpParticle = null;
		// Entries for which getWeaponParticle returns null keep their inspector value.
		for( int i=0; i<ShellCaseParticle.Length; i++ ){
			
			if( typeof(ConstInstance) != null ){
				tmpParticle = ConstInstance.getWeaponParticle( i );
				if( tmpParticle ){
					ShellCaseParticle[i] = (GameObject) Instantiate( tmpParticle, transform.position, Quaternion.identity );
					ShellCaseParticle[i].transform.parent = transform;
				}
			}else{
				if (Debug.isDebugBuild) {
				Debug.LogError(" *ConstInstance.getWeaponParticle  is  Empty !" );
			}
			}
			
		}
		
		//ÉAÉVÉìÇ≈é¿ë‘Ç™ë∂ç›ÇµÇƒÇÈÇ©ÇÁÇ»ÇÊÅÙÅÙÅEÅEÅ`
		isUseFireLightParticle = new bool[fireLightParticle.Length];
		for( int i=0; i<fireLightParticle.Length; i++ ){
		
			isUseFireLightParticle[i] = false;
			
			if( typeof(ConstInstance) != null ){

				tmpParticle = ConstInstance.getFireLightParticle( i );
				if( tmpParticle ){
					fireLightParticle[i] = (GameObject) Instantiate( tmpParticle, transform.position, Quaternion.identity );
					fireLightParticle[i].transform.parent = transform;
					
					ParticleEmitter[] emitters = fireLightParticle[i].GetComponentsInChildren<ParticleEmitter>();
					foreach( ParticleEmitter emitter in emitters){
						if( emitter != null ){
							isUseFireLightParticle[i] = true;
						}
					}
				}
				
			}else{
				if (Debug.isDebugBuild) {
				Debug.LogError(" *ConstInstance.getFireLightParticle  is  Empty !" );
			}
			}
		
		}
		
	}
	
	public virtual void Update(){
		
		//íièÌâÒÇ∑
		timerToCreateDecal -= Time.deltaTime;
		
	}
	
	/// <summary>
	/// Drops queued fruit tags without drawing their decals.
	/// </summary>
	public virtual void ClearHitFruitArray(){
		hitFruitArray.Clear();
	}

	public virtual void Main(){}
	
}
