/*
 * PutTrap sets armed; Idle needs an Animator on its object.
 */
using UnityEngine;

public class Trap : MonoBehaviour {
    public bool armed;

    public void PutTrap() {
        armed = true;
    }

    public void Idle() {
        GetComponent<Animator>().SetTrigger("idle");
    }
}
