/*
 * Distribution channel ids; FENC_MM and FENC_CT follow FENC_CM implicitly as 21 and 22, and the
 * last entries jump to 99, 100, 101, 102 and 200.
 */
using System;


//MiscConstant.cs
[Serializable]
public enum OperatorChannel{
	ADCN=0
	,Adwo=1
	,Amazon=2
	,AndroidMarket=3
	,APKxyz=4
	,AppChina=5
	,GetJar=6
	,SMart=7
	,Umeng=8
	,Samsung=9
	
	,SJ91=10
	,Jifeng=11
	,Anzhi=12
	,Hami=13
	,Jifeng2=14
	,TStore=15
	,LG=16
	,KT=17
	,SJ91NoBanner=18//SJ91有后续Banner功能，这里如果是SJ91的话，则不再重复下载，修改成同一个版本
	,UmengNoOffwall=19//去等于友盟是因为及时通讯符没带离线推送功能，这里如果是USMS的话，取消离线下载
	,FENC_CM=20
	,FENC_MM
	,FENC_CT

	,UnOffical=99
	,ASUS=100
	,HTC=101
	,Unalis=102
	,NoAds=200
}
