/*
 * On Awake, swaps the first two buildings' positions half the time, since Random.Range(0, 2)
 * returns 0 or 1. All original positions are copied first so the swap reads pre-swap values.
 */
using UnityEngine;

public class SwitchBuildings : MonoBehaviour {
    public Transform[] buildings = new Transform[2];

    void Awake () {
        Vector3[] originalPositions = new Vector3[buildings.Length];

        for (int i = 0; i < originalPositions.Length; i++) {
            originalPositions[i] = buildings[i].position;
        }

        if (buildings.Length > 0) {
            int random = Random.Range(0, 2);

            if (random == 0) {
                buildings[0].position = originalPositions[1];
                buildings[1].position = originalPositions[0];
            }
        }
    }
}
