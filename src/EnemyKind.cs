using System;


//查 EnemyManager 知

//（小序）
//以后 EnemyData.enemyKind，用此

[Serializable]
public enum EnemyKind{
	/// <summary>
	/// Each family has its own hundreds: forward 0–7 (kneel variants 5–7), up 100–104, then 200
	/// through 700.
	/// </summary>
	FORWARD_All_DISTANCE=0//对应 tween(0)
	,FORWARD_SHORT_MIDDLE=1
	,FORWARD_MIDDLE_LONG=2
	,FORWARD_GRENADE=3
	,FORWARD_RPG7=4
	,FORWARD_All_DISTANCE_KNEEL=5
	,FORWARD_SHORT_MIDDLE_KNEEL=6
	,FORWARD_MIDDLE_LONG_KNEEL=7

	,UP_All_DISTANCE=100
	,UP_SHORT_MIDDLE=101
	,UP_MIDDLE_LONG=102
	,UP_GRENADE=103
	,UP_RPG7=104

	,ZOMBIE=200
	,HOSTAGE=300

//20130517 for level 5
	, ANIMAL_RUN=400	//动物（奔跑）
	, ANIMAL_FLY=401	//动物（飞翔）
	, FLY=500	//直升机
	, BOSS=600	//boss（既有 Model 与 Background 之分用意）
	, BOMB_BOSS=700	//level10 中，整个 bomb 流程当做类似 BOSS，不给标示。但方便之计是，设其 EnemyKind 为 BOMB_BOSS，以与 ENEMY_BOMB2_CLEARED id 之。
}
