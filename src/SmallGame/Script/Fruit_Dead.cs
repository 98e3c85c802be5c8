/*
 * Breaks a spawned fruit wreck apart and pushes things away from it. On Start it unparents the
 * pieces and gives each the extra force from SetOtherForce. It then applies an explosion force to
 * the loose rigidbodies found within Radius on layerMask, and destroys itself. The setters only
 * take effect if called before Start, as Fruit_Remover does right after Instantiate.
 */
using UnityEngine;

public class Fruit_Dead : MonoBehaviour
{
    public	float		Radius				= 5;
    public 	LayerMask	layerMask ;
    public	int			Power				= 50;
    public	float		cneterPoint			= -2.0f;
    private	Vector3		otherForce			= Vector3.zero ;
    public 	ForceMode 	forceMode			= ForceMode.VelocityChange;
	
    // 設定爆炸半徑	
    public void SetbombRadius(float rad){
        Radius = rad; 
    }
	
		
    // 設定額外外力
    public void SetOtherForce(Vector3 force){
        otherForce = force; 
    }
	
	// 剛開始執行
    void Start () {
		foreach (Transform child in transform.GetComponentsInChildren(typeof(Transform))) {
			// The root transform also appears in this list and is left alone when it has no
			// parent.
			if(child.parent != null){
				child.parent =null;
				// add force
				if(otherForce != Vector3.zero  && child.rigidbody != null){
					child.rigidbody.AddForce (otherForce, forceMode);
				}	
			}
	 	}
        
		 Collider[] colliders = Physics.OverlapSphere (this.transform.position,Radius,layerMask);
         Rigidbody rigidbodies = null;
         if (colliders != null) 
            for (int i = 0; i < colliders.Length; i++) 
// 沒有父物件才有作用
                if (colliders[i].transform.parent == null) {
                    rigidbodies = colliders[i].gameObject.rigidbody;
                    if (rigidbodies != null) {
	                   rigidbodies.AddExplosionForce (Power, this.transform.position, Radius,cneterPoint);
                    }
                }
        

		Destroy(gameObject);
    }
		
    void Update () {
    }
		
}
