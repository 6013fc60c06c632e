/*
 * Per-civilian state flags; movement starts enabled, every other flag starts false.
 */
using UnityEngine;

public class Civilian : MonoBehaviour {
    public bool shouldMove = true;
    public bool immortal;
    public bool isInside;
    public bool onToilet;
    public bool banker;
}
