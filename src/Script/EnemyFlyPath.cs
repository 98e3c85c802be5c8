/*
 * Keeps a static registry of every EnemyFlyPath in the scene, grouped by path type and then by
 * path ID, and picks a path for an enemy on request. The first instance to run Awake fills the
 * registry through RebuildPathList, which skips paths whose enableLevel is above the selected
 * sub-level. clear empties the registry so the next Awake rebuilds it. FindNext turns a path type
 * into whether the path's point should land inside or outside a screen rectangle, and
 * getRandomPath tries that type's paths in shuffled order until one fits. FindDummy searches a
 * path's hierarchy for the transform carrying the dummy tag.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Paladin.Util;
using Boo.Lang.Runtime;

[Serializable()]
public class EnemyFlyPath : MonoBehaviour
{
    /// <summary>
    /// Zero by default, so a path left at pathType 0 counts as a move-in path.
    /// </summary>
    [NonSerialized()]
    public static int PATH_TYPE_MOVE_IN;

    [NonSerialized()]
    public static string PATH_TAG_DUMMY = "Tag_PathDummy";

    [NonSerialized()]
    public static int PATH_TYPE_MOVE_AROUND = 1;

    [NonSerialized()]
    public static int PATH_TYPE_MOVE_OUT = 2;

    /// <summary>
    /// Every EnemyFlyPath found by the last rebuild, including those filtered out by level; Awake
    /// uses its emptiness to decide whether to rebuild.
    /// </summary>
    [NonSerialized()]
    public static Array paths = new Array();

    /// <summary>
    /// Maps pathType to a Hashtable of pathID to EnemyFlyPath, holding only paths enabled for the
    /// selected sub-level.
    /// </summary>
    [NonSerialized()]
    public static Hashtable pathHashtable = new Hashtable();

    public int pathType;

    public int pathID;

    public Vector2 pathOffset;

    public int enableLevel;

    public static object FindNext(int type, Transform transform, Rect bound)
    {
        // Avoid Errors
        if (pathHashtable != null)
        {
            bool inside = default(bool);
            // Move-in and move-around paths must end up on screen and move-out paths off it; any
            // other type keeps the default false and is treated like move-out.
            if (type == PATH_TYPE_MOVE_IN)
            {
                inside = true;
            }
            else if (type == PATH_TYPE_MOVE_AROUND)
            {
                inside = true;
            }
            else if (type == PATH_TYPE_MOVE_OUT)
            {
                inside = false;
            }
            return getRandomPath(type, transform, bound, inside);
        }
        return null;
    }

    public static object getRandomPath(int type, Transform transform, Rect bound, bool inside)
    {
        Hashtable table = ((Hashtable)pathHashtable[type]);
        int[] keys = new int[table.Count];
        int i = 0;
        int j;
        var enumerator = UnityRuntimeServices.GetEnumerator(table.Keys);
        while (enumerator.MoveNext())
        {
            j = RuntimeServices.UnboxInt32(enumerator.Current);
            keys[i] = j;
            UnityRuntimeServices.Update(enumerator, j);
            i++;
        }
        // Keys are copied out of the table so they can be reordered with Utility.Shuffle before
        // testing.
        keys = Utility.Shuffle(keys);
        for (i = 0; i < keys.Length; i++)
        {
            EnemyFlyPath flyPath = ((EnemyFlyPath)table[keys[i]]);

            // The candidate point is the caller's position shifted by the path's offset in x and
            // y, with z unchanged.
            var pos = transform.position + new Vector3(flyPath.pathOffset.x, flyPath.pathOffset.y, 0);
            // Points below height 1 are never chosen: with the transform at y=5, an offset of y=-4
            // gives 1 and is kept, while -4.5 gives 0.5 and is skipped.
            if (pos.y < 1)
            {
                continue;
            }
            var sPos = Camera.main.WorldToScreenPoint(pos);
            // Rect.Contains reads only the screen point's x and y, so a path matches when its
            // on-screen state equals the wanted inside flag.
            if (bound.Contains(sPos) == inside)
            {
                return flyPath;
            }
        }
        // When no candidate fits, the first shuffled key is returned anyway, ignoring both height
        // and bound.
        return table[keys[0]];
    }

    [ContextMenu("Update FlyPaths")]
    public virtual void UpdateFlyPaths()
    {
        // The table is replaced first because RebuildPathList only adds, and Hashtable.Add throws
        // on a key already present.
        pathHashtable = new Hashtable();
        RebuildPathList();
    }

    public virtual void Awake()
    {
        // paths is static, so only the first instance to wake rebuilds; later ones reuse the
        // shared tables until clear empties them.
        if (paths.length == 0)
        {
            RebuildPathList();
        }
    }

    public virtual void RebuildPathList()
    {
        object[] objs = ((EnemyFlyPath[])UnityEngine.Object.FindObjectsOfType(typeof(EnemyFlyPath)));
        paths = new Array(objs);
        var enumerator = UnityRuntimeServices.GetEnumerator(paths);
        while (enumerator.MoveNext())
        {
            var path = (EnemyFlyPath)enumerator.Current;
            // Paths unlocked at a higher sub-level than the selected one stay in paths but are
            // left out of the lookup table.
            if (path.enableLevel > ConstInstance.subLevelSelectIndex)
            {
                continue;
            }
            // A type's inner table is created on first use; two enabled paths with the same
            // pathType and pathID make the Add below throw.
            if (!pathHashtable.Contains(path.pathType))
            {
                pathHashtable.Add(path.pathType, new Hashtable());
                UnityRuntimeServices.Update(enumerator, path);
            }
            ((Hashtable)pathHashtable[path.pathType]).Add(path.pathID, path);
            UnityRuntimeServices.Update(enumerator, path);
        }
        if (Debug.isDebugBuild)
        {
            int type;
            Hashtable value;
            int id;
            EnemyFlyPath fly;
            var enumerator1 = UnityRuntimeServices.GetEnumerator(pathHashtable.Keys);
            while (enumerator1.MoveNext())
            {
                type = RuntimeServices.UnboxInt32(enumerator1.Current);
                value = ((Hashtable)pathHashtable[type]);
                UnityRuntimeServices.Update(enumerator1, type);
                var enumerator2 = UnityRuntimeServices.GetEnumerator(value.Keys);
                while (enumerator2.MoveNext())
                {
                    id = RuntimeServices.UnboxInt32(enumerator2.Current);
                    fly = ((EnemyFlyPath)value[id]);
                    UnityRuntimeServices.Update(enumerator2, id);
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log(fly.name + ", type=" + type + ", pathID=" + id + ", dummy=" + FindDummy(fly.transform));
                        UnityRuntimeServices.Update(enumerator1, type);
                        UnityRuntimeServices.Update(enumerator2, id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Depth-first: the given transform is checked before its children, children in hierarchy
    /// order, and the first tagged match wins; null when nothing matches.
    /// </summary>
    public static Transform FindDummy(Transform path)
    {
        // Bug in Unity 2.0, check this tag == null first, if not may cause problem?!
        if (path.tag == EnemyFlyPath.PATH_TAG_DUMMY)
        {
            return path;
        }
        else
        {
            if (path.childCount == 0)
            {
                return null;
            }
            else
            {
                Transform result = null;
                Transform child;
                var enumerator = UnityRuntimeServices.GetEnumerator(path.transform);
                while (enumerator.MoveNext())
                {
                    child = (Transform)enumerator.Current;
                    result = FindDummy(child);
                    UnityRuntimeServices.Update(enumerator, child);
                    if (result)
                    {
                        return result;
                    }
                }
                return result;
            }
        }
    }

    public virtual Transform getDummy()
    {
        return null;
    }

    public static void clear()
    {
        paths.Clear();
        pathHashtable.Clear();
    }
}
