/// <summary>
/// Sets every animation state on this object's own Animation component to Speed during Awake. It
/// then stops playback at startup: Start stops the assigned MyAnimation, and the first Update stops
/// the object's own Animation. After that, MyAnimation plays only through PlayAnimation.
/// </summary>
[System.Serializable]
public class AnimationControl : UnityEngine.MonoBehaviour {
    public UnityEngine.Animation MyAnimation;
    public float Speed;
    public bool startStopAnimation;
    public AnimationControl() {
        this.Speed = 1f;
        this.startStopAnimation = true;
    }

    public virtual void Awake() {
        if (this.animation != null) {
            System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.animation);
            while (enumerator.MoveNext()) {
                object obj = enumerator.Current;
                if (!(obj is UnityEngine.AnimationState)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.AnimationState));
                UnityEngine.AnimationState state = (UnityEngine.AnimationState)obj;
                state.speed = this.Speed;
                // Writes the changed state back through the runtime enumerator helper after its
                // speed is set.
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object)state);
            }
        }
    }

    public virtual void Start() {
        this.StopAnimation();
    }

    public virtual void StopAnimation() {
        if (this.MyAnimation != null) this.MyAnimation.Stop();
    }

    public virtual void PlayAnimation() {
        // Does nothing while MyAnimation is already playing, so repeated calls don't start it
        // again.
        if (this.MyAnimation != null && !this.MyAnimation.isPlaying) this.MyAnimation.Play();
    }

    public virtual void Update() {
        // The flag starts true, so this runs on the first Update only; setting it true again stops
        // the own Animation once more on the next frame.
        if (this.startStopAnimation) {
            this.startStopAnimation = false;
            if (this.animation != null) this.animation.Stop();
        }
    }
}
