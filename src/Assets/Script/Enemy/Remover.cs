/// <summary>
/// Destroys its own GameObject removeTime seconds after RemoveMyself is called.
/// </summary>
[System.Serializable]
public class Remover : UnityEngine.MonoBehaviour {
    public float removeTime;
    public Remover() {
    }

    public virtual void RemoveMyself() {
        UnityEngine.Object.Destroy(this.gameObject, this.removeTime);
    }
}
