/*
 * At start, activates or deactivates each assigned object and its children to match
 * ConstInstance.DebugMode, skipping empty slots.
 */
using System;
using UnityEngine;

[Serializable]
public class showDebugObject : MonoBehaviour
{
    public GameObject[] debugObjects;

    public virtual void Start()
    {
        if (this.debugObjects.Length > 0)
        {
            for (int i = 0; i < this.debugObjects.Length; i++)
            {
                if (this.debugObjects[i])
                {
                    this.debugObjects[i].SetActiveRecursively(ConstInstance.DebugMode);
                }
            }
        }
    }
}
