/// <summary>
/// Shows a two-part level number by instantiating digit prefabs at two anchor transforms, and
/// switches three stage objects on or off. SetLevel replaces any number objects it spawned earlier,
/// so at most one exists under each anchor at a time. The Open and Close methods each activate or
/// deactivate one stage with its children, and log in debug builds when that stage is unassigned.
/// DelMySelft destroys the whole GameObject.
/// </summary>
[System.Serializable]
public class ShowStageEvent : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject Stage1;
    public UnityEngine.GameObject Stage2;
    public UnityEngine.GameObject Stage3;
    public int LevelBig;
    public int LevelSmall;
    public UnityEngine.Transform DummyLevelBig;
    public UnityEngine.Transform DummyLevelSmall;
    /// <summary>
    /// Prefabs indexed by level minus one: level n uses element n-1, so each level value must lie
    /// in 1..Length.
    /// </summary>
    public UnityEngine.GameObject[] LevelNumberObject;
    /// <summary>
    /// Instances currently parented under the two anchors; each SetLevel destroys and replaces
    /// them.
    /// </summary>
    private UnityEngine.GameObject LevelBigObject;
    private UnityEngine.GameObject LevelSmallObject;
    public ShowStageEvent() {
        this.LevelBig = 1;
        this.LevelSmall = 1;
    }

    public virtual void SetLevel(int lb, int ls) {
        // Missing anchors or an empty prefab list abort before anything changes, leaving the
        // previous level and number objects in place.
        if (this.DummyLevelBig == null || this.DummyLevelSmall == null || this.LevelNumberObject.Length == 0) {
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError((object)" *SetLevel() - DummyLevelBig or DummyLevelSmall or LevelNumberObject is Empty !");
            return;
        }
        this.LevelBig = lb;
        this.LevelSmall = ls;
        // Zero is corrected to 1 so the index below becomes 0; for example, SetLevel(0, 3) shows
        // prefab 0 for the big number and prefab 2 for the small one.
        if (this.LevelBig == 0) {
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError((object)" *SetLevel() - LevelBig   == 0 ");
            this.LevelBig = 1;
        }
        if (this.LevelSmall == 0) {
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError((object)" *SetLevel() - LevelSmall  == 0 ");
            this.LevelSmall = 1;
        }
        // Unity's Destroy takes effect at the end of the frame, so the old object can still exist
        // briefly beside the new one.
        if (this.LevelBigObject != null) UnityEngine.Object.Destroy(this.LevelBigObject);
        this.LevelBigObject = UnityEngine.Object.Instantiate(this.LevelNumberObject[this.LevelBig - 1], this.DummyLevelBig.position, this.DummyLevelBig.rotation) as UnityEngine.GameObject;
        // Parenting to the anchor keeps the number attached as the anchor moves.
        this.LevelBigObject.transform.parent = this.DummyLevelBig;
        if (this.LevelSmallObject != null) UnityEngine.Object.Destroy(this.LevelSmallObject);
        this.LevelSmallObject = UnityEngine.Object.Instantiate(this.LevelNumberObject[this.LevelSmall - 1], this.DummyLevelSmall.position, this.DummyLevelSmall.rotation) as UnityEngine.GameObject;
        this.LevelSmallObject.transform.parent = this.DummyLevelSmall;
    }

    public virtual void Close1() {
        if (this.Stage1 != null) this.Stage1.SetActiveRecursively(false); else if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError((object)" *Close1() - Stage1  is Empty !");
    }

    public virtual void Close2() {
        if (this.Stage2 != null) this.Stage2.SetActiveRecursively(false); else if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError((object)" *Close2() - Stage2  is Empty !");
    }

    public virtual void Close3() {
        if (this.Stage3 != null) this.Stage3.SetActiveRecursively(false); else if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError((object)" *Close3() - Stage3  is Empty !");
    }

    public virtual void Open1() {
        if (this.Stage1 != null) this.Stage1.SetActiveRecursively(true); else if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError((object)" *Open1() - Stage1  is Empty !");
    }

    public virtual void Open2() {
        if (this.Stage2 != null) this.Stage2.SetActiveRecursively(true); else if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError((object)" *Open2() - Stage2  is Empty !");
    }

    public virtual void Open3() {
        if (this.Stage3 != null) this.Stage3.SetActiveRecursively(true); else if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError((object)" *Open3() - Stage3  is Empty !");
    }

    public virtual void DelMySelft() {
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
