/*
 * Component with no members, attachable to objects but does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Func_RotateMySelf2 : MonoBehaviour
{
}
