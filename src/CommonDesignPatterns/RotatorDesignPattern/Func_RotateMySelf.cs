using System;
using UnityEngine;

[Serializable]
public class Func_RotateMySelf : MonoBehaviour
{
    //----- For External Variable -----
    public float RotateSpeed = 1;
    public float X;
    public float Y;
    public float Z;

    // Update is called once per frame
    public virtual void Update()
    {
        // Degrees per second times RotateSpeed; X 90 and RotateSpeed 2 turn 180 degrees per second
        // around local X.
        var x = X*Time.deltaTime*RotateSpeed;
        var y = Y*Time.deltaTime*RotateSpeed;
        var z = Z*Time.deltaTime*RotateSpeed;

        transform.Rotate(x, y, z);
    }
}
