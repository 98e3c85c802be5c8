/*
 * Declares fifteen named values, numbered zero to fourteen in declaration order.
 */
using UnityEngine;

public enum StoreDataType
{
    DataHeader, StageStatus, LevleStatus, GameSettings, PlayerInfo, Equipments, Achievement,
    Product, Rating, GunRemind, DailyGift, UserInfoBBS, GamePolicy, UseCloud, Teaching
}
