using UnityEngine;

public class Randomize : MonoBehaviour {
    [Range(2,3)] public int chance = 2; //to disable a gameobject, so level looks random

    void Awake() {
        if (Level.manager.levelCount < 0) {
            int random = Random.Range(0, chance);
            if (random == 0)
                gameObject.SetActive(false);
        }
    }
}
