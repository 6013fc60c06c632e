/*
 * Reuses copies of prefabs instead of making a new one each time. request hands back an inactive
 * copy of the same prefab when there is one; otherwise instantiate makes a copy and records it.
 * Either way, place moves, rotates and activates the copy. A copy goes back to the pool by being
 * made inactive. Awake publishes the pool as ObjectPool.manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour {
    public static ObjectPool manager;
    public Transform tile, enemy, civilian, piano, box, cactus, tnt, toilet, well, goldChest, goldNugget, rock;
    [Header("0 = bear trap, 1 = snake, 2 = horse")] public Transform[] traps = new Transform[3];
    [Header("0 = coyote, 1 = chicken, 2 = rat, 3 = cow")] public Transform[] animals = new Transform[4];
    [Header("0 = saco, 1 = dinheiro, 2 = gold")] public Transform[] loot = new Transform[3];
    /// <summary>
    /// Every copy ever made, per prefab; no list is ever emptied.
    /// </summary>
    Dictionary<Transform, List<Transform>> copies = new Dictionary<Transform, List<Transform>>();

    void Awake() {
        manager = this;
    }

    // a free copy made before, else a new one
    public Transform request(Transform prefab, Vector3 position, Vector3 eulerAngles) {
        if (copies.ContainsKey(prefab))
            foreach (Transform copy in copies[prefab])
                if (!copy.gameObject.activeSelf)
                    return place(copy, position, eulerAngles);

        return instantiate(prefab, position, eulerAngles);
    }

    public Transform instantiate(Transform prefab, Vector3 position, Vector3 eulerAngles) {
        if (!copies.ContainsKey(prefab))
            copies[prefab] = new List<Transform>();

        Transform newCopy = Instantiate(prefab);
        copies[prefab].Add(newCopy);
        return place(newCopy, position, eulerAngles);
    }

    Transform place(Transform copy, Vector3 position, Vector3 eulerAngles) {
        copy.position = position;
        copy.eulerAngles = eulerAngles;
        // Activated last, so scripts woken by it see the new position and rotation.
        copy.gameObject.SetActive(true);
        return copy;
    }
}
