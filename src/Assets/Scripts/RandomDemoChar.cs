/*
 * Spawns a randomly chosen demo character as a child of this object on Start and on each
 * NewRandomChar call, counts calls in attempts and draws a green editor cube at the spawn point.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomDemoChar : MonoBehaviour {
    public Transform[] demoChars = new Transform[2];
    public int attempts;
    public List<int> shownCharacters;

    void Start() {
        NewRandomChar();
    }

    void OnDrawGizmos() {
        Gizmos.color = new Color32(0, 255, 0, 125);
        Gizmos.DrawCube(transform.position + new Vector3(0, 0.25f, 0), new Vector3(0.5f, 0.5f, 0.5f));
    }

    public void NewRandomChar() {
        attempts++;
        int random = Random.Range(0, demoChars.Length);

        // Repeats are avoided until every index has been shown once. After that the list stays
        // full and each pick is plain random, so with two characters the third call may repeat
        // either one.
        if (shownCharacters.Count < demoChars.Length) {
            while (shownCharacters.Contains(random)) {
                random = Random.Range(0, demoChars.Length);
            }

            shownCharacters.Add(random);
        }
        
        Transform newChar = Instantiate(demoChars[random]);
        newChar.position = transform.position;
        newChar.eulerAngles = transform.eulerAngles;
        newChar.parent = transform;
    }
}
