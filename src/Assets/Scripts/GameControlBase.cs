#pragma warning disable 618

using System;
using UnityEngine;

[Serializable]
public class GameControlBase : MonoBehaviour
{
    protected bool    isPause;
    [HideInInspector]
    public    int     teachingStep;
    protected bool    _isQuit;

    public GameControlBase()
    {
        teachingStep = 19;
    }

    public virtual void Awake()
    {
        teachingStep = 19;
    }

    public virtual void Start()
    {
        object _viewr = null;
        if (ConstInstance.useAdMob)
        {
            _viewr = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
            (_viewr as AdMobViewer).destroyOldAds(true);
        }
        else if (ConstInstance.useAdwo)
        {
            _viewr = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
            (_viewr as AdwoViewer).destroyOldAds(true);
        }
        else if (ConstInstance.useUmeng)
        {
            _viewr = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
            (_viewr as UmengViewer).destroyOldAds(true);
        }
    }

    // 飞机发射子弹的函数
    public virtual void updateShot()
    {
    }

    public virtual void updateHit(bool isHit)
    {
    }

    public virtual void hitItem(DropItem _itemType, GameObject gameObject, int money)
    {
    }

    public virtual void hitItem(DropItem _itemType, GameObject gameObject)
    {
    }

    public virtual void showPauseMenu(bool isShowMenu)
    {
    }

    public virtual void setQuit()
    {
        _isQuit = true;
    }

    public virtual bool isQuit()
    {
        return _isQuit;
    }

    public virtual void OnApplicationPause(bool pause)
    {
        if (isPause) return;    // 暂停了(弹出菜单了，就不弹出暂停菜单了)

        // 当 “暂停” 时
        if (pause)
            showPauseMenu(true);
    }

    // 主函数
    public virtual void Main()
    {
        // 用于子类的函数定义
    }
}
