/*
 * Marks its tile occupied shortly after enabling, by dropping its position from the level's free
 * tiles and listing its transform as a target.
 */
using UnityEngine;

public class BusyTile : MonoBehaviour {

    private void OnEnable(){
        Invoke("MakeBusy",0.1f);
    }

    public void MakeBusy(){
        Level.manager.freeTiles.Remove(transform.position);
        // Guard stops re-enabling from adding a duplicate.
        if(!Level.manager.targetList.Contains(transform)){
            Level.manager.targetList.Add(transform);
        }
    }

    private void OnDrawGizmos (){
        Gizmos.color = GizmoManager.busyTile;
        Gizmos.DrawCube(transform.position + new Vector3(0,0.5f, 0),new Vector3(1,1,1));
    }
}
