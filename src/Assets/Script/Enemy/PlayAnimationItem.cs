/// <summary>
/// Plays the named clip on this object's Animation component unless the name is empty.
/// </summary>
[System.Serializable]
public class PlayAnimationItem : UnityEngine.MonoBehaviour {
    public string playAnimation;
    public PlayAnimationItem() {
    }

    public virtual void PlayAnimation() {
        if (this.playAnimation != string.Empty) this.animation.Play(this.playAnimation);
    }
}
