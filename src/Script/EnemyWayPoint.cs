/*
 * Builds static lookup tables of enemy waypoints and answers which waypoint comes next along a
 * route. Waypoints that share a pointID form one route, ordered by stepID. RebuildWaypointList
 * runs from the first Awake or from the context menu. It groups enabled waypoints by pointID and
 * records which routes accept each enemy ID in the level data. It then links every waypoint to the
 * others on its route. FindNextID and FindNext step to the smallest higher stepID and wrap to step
 * 0 at the end, while Find looks up an exact step. clear empties the tables so the next Awake
 * rebuilds them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Paladin.Util;
using Boo.Lang.Runtime;

[Serializable()]
public class EnemyWayPoint : MonoBehaviour
{
    /// <summary>
    /// All EnemyWayPoint objects found at the last rebuild, whatever their enableLevel; connections
    /// are computed from this list.
    /// </summary>
    [NonSerialized()]
    public static Array waypoints = new Array();

    /// <summary>
    /// Maps pointID to an Array of the waypoints on that route that are enabled for the selected
    /// sub-level.
    /// </summary>
    [NonSerialized()]
    public static Hashtable waypointHashtable = new Hashtable();

    /// <summary>
    /// Maps enemy ID to an Array of pointIDs whose waypoints support that enemy's kind; a pointID
    /// can appear more than once.
    /// </summary>
    [NonSerialized()]
    public static Hashtable enemyIDHashtable = new Hashtable();

    /// <summary>
    /// The other waypoints with the same pointID, filled by RecalculateConnectedWaypoints.
    /// </summary>
    [HideInInspector()]
    public Array connected;

    /// <summary>
    /// Distances to each entry of connected, matched by index, filled only in debug builds.
    /// </summary>
    [HideInInspector()]
    public float[] distance;

    public int pointID;

    public int stepID;

    public EnemyID[] supportEnemyID;

    public EnemyKind[] supportEnemyKind;

    public float randomRange;

    public float shiftHeight;

    public int enableLevel;

    public EnemyWayPoint()
    {
        this.connected = new Array();
        this.randomRange = 2f;
    }

    public static int FindNextID(int pointID, int stepID)
    {
        // 99 acts as both the search ceiling and the not-found marker, so stepIDs of 99 or more
        // are never returned.
        int min = 99;
        if ((waypointHashtable.Contains(pointID)))
        {
            EnemyWayPoint wp;
            var enumerator = UnityRuntimeServices.GetEnumerator((Array)waypointHashtable[pointID]);
            while (enumerator.MoveNext())
            {
                wp = (EnemyWayPoint)enumerator.Current;
                // Picks the smallest stepID above the current one: with steps 0, 1 and 3 on the
                // route, stepID 1 gives 3.
                if ((wp.stepID > stepID) && (wp.stepID < min))
                {
                    min = wp.stepID;
                    UnityRuntimeServices.Update(enumerator, wp);
                }
            }
            // No higher step wraps the route to 0, so stepID 3 in that example gives 0; an unknown
            // pointID skips this block and returns 99.
            if (min == 99)
            {
                return 0;
            }
        }
        return min;
    }

    public static EnemyWayPoint FindNext(int pointID, int stepID)
    {
        EnemyWayPoint result = null;
        int min = 99;
        if ((waypointHashtable.Contains(pointID)))
        {
            EnemyWayPoint wp;
            var enumerator = UnityRuntimeServices.GetEnumerator((Array)waypointHashtable[pointID]);
            while (enumerator.MoveNext())
            {
                wp = (EnemyWayPoint)enumerator.Current;
                // Same search as FindNextID, but it also remembers the waypoint holding the
                // smallest higher stepID.
                if ((wp.stepID > stepID) && (wp.stepID < min))
                {
                    min = wp.stepID;
                    UnityRuntimeServices.Update(enumerator, wp);
                    result = wp;
                    UnityRuntimeServices.Update(enumerator, wp);
                }
            }
            if (min == 99)
            {
                // At the route's end this returns the step-0 waypoint, or null if the route has
                // none; an unknown pointID also yields null.
                return EnemyWayPoint.Find(pointID, 0);
            }
        }
        return result;
    }

    public static EnemyWayPoint Find(int pointID, int stepID)
    {
        if ((waypointHashtable.Contains(pointID)))
        {
            EnemyWayPoint wp;
            var enumerator = UnityRuntimeServices.GetEnumerator((Array)waypointHashtable[pointID]);
            while (enumerator.MoveNext())
            {
                wp = (EnemyWayPoint)enumerator.Current;
                // With duplicate stepIDs, the first waypoint in the route's Array is returned.
                if (wp.stepID == stepID)
                {
                    return wp;
                }
            }
        }
        return null;
    }

    [ContextMenu("Update Waypoints")]
    public virtual void UpdateWaypoints()
    {
        // Both tables are replaced first because the rebuild only appends, so a second run over
        // the old tables would list every waypoint twice.
        waypointHashtable = new Hashtable();
        enemyIDHashtable = new Hashtable();
        RebuildWaypointList();
    }

    public virtual void Awake()
    {
        // Because the state is shared and static, only the first waypoint to wake rebuilds it.
        if (waypoints.length == 0)
        {
            RebuildWaypointList();
        }
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(this.transform.position, "Waypoint.tif");
    }

    public virtual void OnDrawGizmosSelected()
    {
        // Rebuilding here lets the editor show connections before Awake has run in play mode.
        if (waypoints.length == 0)
        {
            RebuildWaypointList();
        }
        EnemyWayPoint wp;
        var enumerator = UnityRuntimeServices.GetEnumerator(connected);
        while (enumerator.MoveNext())
        {
            wp = (EnemyWayPoint)enumerator.Current;
            // Physics.Linecast is true when a collider lies between the two points, so a red line
            // marks a blocked link.
            if (Physics.Linecast(this.transform.position, wp.transform.position))
            {
                // Draw red lines if waypoints can't reach each other
                Gizmos.color = Color.red;
                Gizmos.DrawLine(this.transform.position, wp.transform.position);
                UnityRuntimeServices.Update(enumerator, wp);
            }
            else
            {
                // Unblocked links are green to the next step, yellow to the previous step and
                // magenta to any other step on the route.
                if (wp.stepID == (this.stepID + 1))
                {
                    Gizmos.color = Color.green;
                    UnityRuntimeServices.Update(enumerator, wp);
                }
                else
                {
                    if (wp.stepID == (this.stepID - 1))
                    {
                        Gizmos.color = Color.yellow;
                        UnityRuntimeServices.Update(enumerator, wp);
                    }
                    else
                    {
                        Gizmos.color = Color.magenta;
                        UnityRuntimeServices.Update(enumerator, wp);
                    }
                }
                Gizmos.DrawLine(this.transform.position, wp.transform.position);
                UnityRuntimeServices.Update(enumerator, wp);
            }
        }
    }

    public virtual void RebuildWaypointList()
    {
        object[] objs = ((EnemyWayPoint[])UnityEngine.Object.FindObjectsOfType(typeof(EnemyWayPoint)));
        waypoints = new Array(objs);
        int[] levelData = null;
        // Enemy entries are read from the level data of ConstInstance.MAX_SUBLEVEL, not of the
        // selected sub-level.
        levelData = LevelData.getLevelData(ConstInstance.MAX_SUBLEVEL);
        EnemyWayPoint wp;
        int k;
        int i;
        int id;
        int[] enemyData;
        var enumerator = UnityRuntimeServices.GetEnumerator(waypoints);
        while (enumerator.MoveNext())
        {
            wp = (EnemyWayPoint)enumerator.Current;
            // Waypoints unlocked at a higher sub-level stay in waypoints but are left out of both
            // lookup tables.
            if (wp.enableLevel > ConstInstance.subLevelSelectIndex)
            {
                continue;
            }
            if (!waypointHashtable.Contains(wp.pointID))
            {
                waypointHashtable.Add(wp.pointID, new Array());
                UnityRuntimeServices.Update(enumerator, wp);
            }
            ((Array)waypointHashtable[wp.pointID]).Add(wp);
            UnityRuntimeServices.Update(enumerator, wp);
            for (k = 0; k < wp.supportEnemyKind.Length; k++)
            {
                // levelData[4] bounds the loop, and enemy IDs sit at a stride of 7 starting at
                // index 5: entry 0 at 5, entry 1 at 12.
                for (i = 0; i < levelData[4]; i++)
                {
                    id = UnityBuiltins.parseInt(levelData[5 + i * 7]);
                    enemyData = LevelData.getEnemyData(id);
                    // An entry counts when element 5 of its enemy data equals one of the
                    // waypoint's supported kinds, compared as ints.
                    if (enemyData[5] == ((int)wp.supportEnemyKind[k]))
                    {
                        if (!enemyIDHashtable.Contains(id))
                        {
                            enemyIDHashtable.Add(id, new Array());
                        }
                        ((Array)enemyIDHashtable[id]).Add(wp.pointID);
                        UnityRuntimeServices.Update(enumerator, wp);
                    }
                }
            }
        }
        if (Debug.isDebugBuild)
        {
            var enumerator1 = UnityRuntimeServices.GetEnumerator(waypointHashtable.Keys);
            while (enumerator1.MoveNext())
            {
                var key = enumerator1.Current;
                Debug.Log(this.name + ", key=" + key + ", value=" + waypointHashtable[key]);
                UnityRuntimeServices.Update(enumerator1, key);
            }
            var enumerator2 = UnityRuntimeServices.GetEnumerator(enemyIDHashtable.Keys);
            while (enumerator2.MoveNext())
            {
                var enemyID = enumerator2.Current;
                Debug.Log("enemyID=" + enemyID + ", value=" + enemyIDHashtable[enemyID]);
                UnityRuntimeServices.Update(enumerator2, enemyID);
            }
        }
        // Connections are recalculated for every found waypoint, including the ones the level
        // filter left out of the tables.
        var enumerator3 = UnityRuntimeServices.GetEnumerator(waypoints);
        while (enumerator3.MoveNext())
        {
            wp = (EnemyWayPoint)enumerator3.Current;
            wp.RecalculateConnectedWaypoints();
            UnityRuntimeServices.Update(enumerator3, wp);
        }
    }

    public virtual void RecalculateConnectedWaypoints()
    {
        // connected is rebuilt from scratch by scanning all waypoints for a matching pointID and
        // skipping this one.
        connected = new Array();
        EnemyWayPoint wp;
        var enumerator = UnityRuntimeServices.GetEnumerator(waypoints);
        while (enumerator.MoveNext())
        {
            wp = (EnemyWayPoint)enumerator.Current;
            if ((wp == this))
            {
            }
            else
            {
                if ((this.pointID == wp.pointID))
                {
                    this.connected.Add(wp);
                    UnityRuntimeServices.Update(enumerator, wp);
                }
            }
        }
        // In non-debug builds distance is not touched and keeps whatever it held before.
        if (Debug.isDebugBuild)
        {
            this.distance = new float[this.connected.length];
            for (int i = 0; (i < this.distance.Length); i++)
            {
                EnemyWayPoint cwp = ((EnemyWayPoint)this.connected[i]);
                this.distance[i] = Vector3.Distance(this.transform.position, cwp.transform.position);
            }
        }
    }

    /// <summary>
    /// The connected lists on each waypoint are not cleared here; they are replaced on the next
    /// rebuild.
    /// </summary>
    public static void clear()
    {
       waypoints.Clear();
       waypointHashtable.Clear();
       enemyIDHashtable.Clear();
    }
}
