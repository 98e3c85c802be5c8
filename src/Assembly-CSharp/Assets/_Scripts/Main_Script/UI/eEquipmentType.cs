using System;

// The state of an owned item in ConstInstance.StoreItemData[tab][item][1] (0 = not owned).
[Serializable]
public enum eEquipmentType{
	UNEQUIPED=1,
	EQUIPED=2
}
