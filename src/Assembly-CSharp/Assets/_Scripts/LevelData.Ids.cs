/*
 * Declares part of a Unity component class with a set of static integer fields, which are shared
 * by all instances rather than stored per component.
 */
using System;
using UnityEngine;

public partial class LevelData : UnityEngine.MonoBehaviour
{
  /// <summary>
  /// Unity creates MonoBehaviour instances itself, so this empty parameterless constructor does no
  /// setup.
  /// </summary>
  public LevelData()
  {
  }

  /// <summary>
  /// Each static field here starts at 0 by the language default.
  /// </summary>
  [NonSerialized]
  public static int ENEMY_UNIT_ARMY;
  [NonSerialized]
  public static int ENEMY_AI_FORWARD;
  [NonSerialized]
  public static int ENEMY_AI_FORWARD_DATA_1;
  [NonSerialized]
  public static int ENEMY_AI_UP_DATA_1;
  [NonSerialized]
  public static int ENEMY_AI_ZOMBIE_DATA_1;
  [NonSerialized]
  public static int ENEMY_AI_FLY_DATA_1;
  [NonSerialized]
  public static int ENEMY_AI_PATHING_CAMERA_1;
  [NonSerialized]
  public static int ENEMY_AI_BOSS_DATA_M67;
  [NonSerialized]
  public static int ENEMY_DATA_WEIGHT;
  [NonSerialized]
  public static int ITEM_LARGE_TEXTURE;

  [NonSerialized]
  public static int Archievement_ID_Killer_100;
  [NonSerialized]
  public static int LeaderBoard_ID_Total_Play_Time;
}
