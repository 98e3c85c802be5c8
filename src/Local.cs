using System;


//On option, LanguageSetting

[Serializable]
public enum Local{
	/// <summary>
	/// en_US is 0, the default. SubItemInfo checks against en_US to choose text or textures.
	/// </summary>
	en_US=0
	,ja_JP=1
	,zh_CN=2
	,zh_TW=3
	,ko_KR=4
}
