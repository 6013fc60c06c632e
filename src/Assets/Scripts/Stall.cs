/*
 * Holds inspector data only: six flags and six matching GameObject arrays for stall characters,
 * horses and weapons, preset to sizes 2, 2, 3, 3, 4 and 4, with no behaviour of its own.
 */
using UnityEngine;
public class Stall : MonoBehaviour {
    public bool stillCharacter;
    public bool shootingCharacter;
    public bool horse;
    public bool revolver;
    public bool shotgun;
    public bool meelee;

    public GameObject[] stillCharacters = new GameObject[2];
    public GameObject[] shootingCharacters = new GameObject[2];
    public GameObject[] horses = new GameObject[3];
    public GameObject[] revolvers = new GameObject[3];
    public GameObject[] shotguns = new GameObject[4];
    public GameObject[] meelees = new GameObject[4];
}
