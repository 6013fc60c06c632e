/*
 * Holds level state and publishes itself as Level.manager on Awake. DropLoot has the pool place a
 * random loot prefab, unrotated.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level : MonoBehaviour {
    public static Level manager;
    public List<Vector3> freeTiles;
    public List<Transform> targetList;
    public int levelCount;
    public Material[] groundMaterial;

    void Awake() {
        manager = this;
    }

    public void DropLoot(Vector3 position) {
        ObjectPool objectPool = ObjectPool.manager;
        objectPool.request(objectPool.loot[Random.Range(0, objectPool.loot.Length)], position, Vector3.zero);
    }
}
