/*
 * Base MonoBehaviour for the game's controllers: it holds the pause, quit and teaching-step state,
 * sets up an ad viewer on Start, and opens the pause menu when the app is suspended. Start reads
 * flags on ConstInstance to pick at most one ad viewer, and OnApplicationPause calls
 * showPauseMenu, which is empty here. Nearly every other member is an empty virtual hook or
 * returns a default (false, 0, null or its input), so game behaviour comes from subclass
 * overrides.
 */
#pragma warning disable 618

using System;
using UnityEngine;

[Serializable]
public class GameControlBase : MonoBehaviour
{
    /// <summary>
    /// Only read in this class, by OnApplicationPause; nothing here sets it, so a subclass must
    /// raise it while its own menu is open.
    /// </summary>
    protected bool    isPause;
    [HideInInspector]
    public    int     teachingStep;
    /// <summary>
    /// Set only by setQuit and read by isQuit; nothing in this class clears it back to false.
    /// </summary>
    protected bool    _isQuit;

    public GameControlBase()
    {
        teachingStep = 19;
    }

    public virtual void Awake()
    {
        // Repeats the constructor's value because Awake runs after deserialization, so any stored
        // value for this public field is replaced with 19.
        teachingStep = 19;
    }

    public virtual void Start()
    {
        // Typed as object so one local serves all three viewer types, with a cast in each branch.
        // The flags are tested in order AdMob, Adwo, Umeng, and the first true one wins. If none
        // is set, no viewer is made, and the viewer is never kept past Start.
        object _viewr = null;
        if (ConstInstance.useAdMob)
        {
            // The channel and build-locale values are cast to int for the constructor, and
            // destroyOldAds(true) runs right after it is built.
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

    /// <summary>
    /// Unity passes true when the app is suspended and false when it resumes; only the suspend case
    /// opens the menu.
    /// </summary>
    public virtual void OnApplicationPause(bool pause)
    {
        if (isPause) return;    // 暂停了(弹出菜单了，就不弹出暂停菜单了)

        // 当 “暂停” 时
        if (pause)
            showPauseMenu(true);
    }

    // 以下由子类 (GameControl, SmallGameControl, SmallGameControl2) 实现
    public virtual void Update() { }
    public virtual void OnDestroy() { }
    public virtual void Pause() { }
    public virtual void Resume() { }
    public virtual void reset() { }
    public virtual void resetGUI() { }
    public virtual void resetEffect() { }
    public virtual void preAllocation() { }
    public virtual void setPause(bool pause) { }
    public virtual void setGameOver(bool isDead) { }
    public virtual void InitWaves() { }
    public virtual void InitSurvivalNextWaves() { }
    public virtual void NextWave() { }
    public virtual void setNextWave() { }
    public virtual void updateWave() { }
    /// <summary>
    /// The wave and limit checks return false by default.
    /// </summary>
    public virtual bool checkWaveInterval() { return false; }
    public virtual bool chectWaveLimit(int waveID, int newEnemyID) { return false; }
    public virtual bool checkModelLimit(int waveID, int newEnemyID) { return false; }
    public virtual int getModelCount(int waveID) { return 0; }
    /// <summary>
    /// By default the array comes back unchanged, ignoring swapIdx and start.
    /// </summary>
    public virtual int[] resetSpecialItem(int[] enemyArray, int swapIdx, int start) { return enemyArray; }
    public virtual void setEnemy(int enemyID) { }
    public virtual void setEnemy(int enemyID, int enemyCount) { }
    /// <summary>
    /// Returns null unless overridden, so callers must handle a null enemy.
    /// </summary>
    public virtual GameObject preGenerateEnemy(int index) { return null; }
    public virtual void generateEnemy() { }
    public virtual void generateItem(GameObject gameObject) { }
    public virtual void generateMoneyItem(GameObject gameObject, int money) { }
    public virtual void eraseEnemy(GameObject gameObject) { }
    public virtual void killCurrentEnemy() { }
    public virtual void killEnemy(GameObject gameObject) { }
    public virtual void killEnemy(GameObject gameObject, bool updateKill, bool isGunShot) { }
    public virtual void killEnemy(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot) { }
    public virtual void killEnemy(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed) { }
    public virtual void killEnemy(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL) { }
    public virtual void updateKill() { }
    public virtual void updateKill(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL) { }
    public virtual void updateheadShot() { }
    public virtual void updateBonus(GameObject gameObject) { }
    public virtual void updateLeft() { }
    public virtual void updateTotalLeft() { }
    public virtual int GetLeftEnemyCount() { return 0; }
    public virtual void subLeftEnemyCount(int cnt) { }
    public virtual float GetEnemyToPlayerOffset() { return 0; }
    public virtual void applyDamage(float damage) { }
    public virtual void doRevive(bool useMoney) { }
    public virtual void doReviveIAP() { }
    public virtual void cancelRevive() { }
    public virtual void AddShowStageLevelObject(int idx) { }
    public virtual void ShowStageLevelObject() { }
    public virtual void DestroyShowStageLevelObject() { }
    public virtual void TeachingUpdate() { }
    public virtual void TeachingComplete() { }

    // 主函数
    public virtual void Main()
    {
        // 用于子类的函数定义
    }
}
