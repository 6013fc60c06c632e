/*
 * Per-enemy state flags; moving and rotating start enabled, the other flags start false.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    public bool shouldMove = true;
    public bool shouldRotate = true;
    public bool onlyAttack;
    public bool isInside;
    public bool onToilet;
}
