/*
 * Removes a plugin's game object at wake-up when the build settings in ConstInstance turn that
 * plugin off. The type set in the inspector selects which flag is checked. The DianJin banner
 * object is kept if either its banner flag or its offer-wall flag is on. Types that have no branch
 * here are always kept.
 */
using UnityEngine;

[System.Serializable]
public class CheckPlugin : MonoBehaviour {
	public pluginType type;
	
	public void Awake (){
		bool destroyFlag = false;
		
		if(type == pluginType.AdMob){
			if(!ConstInstance.useAdMob){
				destroyFlag = true;
			}
		}else if(type == pluginType.GoogleIAB){
			if(!ConstInstance.useAndroidIAB){
				destroyFlag = true;
			}
		}else if(type == pluginType.DianJinOfferBanner){
			if(!ConstInstance.useDianJinOfferBanner && !ConstInstance.useDianJinOfferWall){
				destroyFlag = true;
			}
		}else if(type == pluginType.GCM){
			if(!ConstInstance.useGCM){
				destroyFlag = true;
			}
		}else if(type == pluginType.LGIAP){
			if(!ConstInstance.useLGIAP){
				destroyFlag = true;
			}
		}else if(type == pluginType.KTIAP){
			if(!ConstInstance.useKTIAP){
				destroyFlag = true;
			}
		}else if(type == pluginType.TStoreIAP){
			if(!ConstInstance.useTStoreIAP){
				destroyFlag = true;
			}
		}else if(type == pluginType.TapJoy){
			if(!ConstInstance.useTapJoy){
				destroyFlag = true;
			}
		}else if(type == pluginType.TNKOfferWall){
			if(!ConstInstance.useTNKOfferWall){
				destroyFlag = true;
			}
		}else if(type == pluginType.YijifenOfferWall){
			if(!ConstInstance.useYijifenOfferWall){
				destroyFlag = true;
			}
		}else if(type == pluginType.GoogleGamePlay){
			if(!ConstInstance.useGPGS){
				destroyFlag = true;
			}
		}else if(type == pluginType.FENC_CMIAP){
			if(!ConstInstance.useFENC_CMIAP){
				destroyFlag = true;
			}
		}else if(type == pluginType.FENC_MMIAP){
			if(!ConstInstance.useFENC_MMIAP){
				destroyFlag = true;
			}
		}else if(type == pluginType.FENC_CTIAP){
			if(!ConstInstance.useFENC_CTIAP){
				destroyFlag = true;
			}
		}
		
		// The whole game object is destroyed, not just this component, so any plugin scripts
		// attached beside it go too.
		if(destroyFlag){
			Destroy(gameObject);
		}
	}
}
