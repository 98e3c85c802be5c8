/*
 * Spawns coconut rigidbodies at this object's position and launches them toward the top centre of
 * the camera view. While the static onPlate flag is true, a throw happens on Fire1 or once timecnt
 * passes one second. Throws therefore repeat about every second even without input. The flag is
 * shared by every instance.
 */
using UnityEngine;

public class Coconut_Throw : MonoBehaviour {
public Rigidbody myCoconutPrefab;
public int throwForceZ = 30;
public int throwForceY = 5;
public Transform weaponTransformReference;
    public static bool onPlate = true;
    public Vector3 Point = new Vector3(0, 0, 0);
    public Camera cam;
    public float timecnt;
	public void Start () {
       
        timecnt =  Time.deltaTime;
	}

    public void Update()
    {

        

        if (Coconut_Throw.onPlate)
        {
            
            timecnt += Time.deltaTime;
       
          
            if (Input.GetButtonDown("Fire1") || timecnt > 1)
            {
                timecnt = 0;
                Rigidbody coconut = (Rigidbody)Instantiate(myCoconutPrefab, this.transform.position , Quaternion.identity);
                // The screen point at half width and full height, 40 units from the camera, gives
                // the top centre of the view as a world point.
                Point = cam.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 1.0f, 40));

                // The speed always equals throwForceZ, e.g. 30 units per second along the line
                // from weaponTransformReference to Point.
                coconut.velocity = (Point - weaponTransformReference.position).normalized * throwForceZ;

              // The coconut spawns at this transform's position, so collisions with the root
              // object's collider are turned off.
              Physics.IgnoreCollision(coconut.collider, this.transform.root.collider);
            }



        }
	
	}
	
	public void Main () {
	
	}
}
