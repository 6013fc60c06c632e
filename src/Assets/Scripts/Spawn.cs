/*
 * Places one pooled or instantiated object at this marker's position and rotation when Start runs,
 * after a random roll that can skip spawning entirely. The object is chosen by ObjectToSpawn
 * together with the animal and trap indices. Inspector flags are copied onto spawned enemies and
 * civilians, objects with BusyTile mark their tile busy, and characters and animals are parented
 * to the marker. Disabling the marker sets a flag, so re-enabling a civilian or enemy marker
 * reruns Start and spawns a fresh character. OnDrawGizmos shows each marker type in the editor
 * with an icon or a cube.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {
    #region Public variables
    /// <summary>
    /// Selects the branch in Start. Banker markers are rewritten to civilian the first time they
    /// spawn.
    /// </summary>
    public SpawnObjects ObjectToSpawn;
    //bigger the number, more unstable number is the randomness of the spawn 
    [Tooltip("0 = not random, bigger the number = more random")] public int randomChance;

    /// <summary>
    /// isInside is copied onto spawned enemies and civilians, and it also forces the spawned object
    /// to be parented to this marker.
    /// </summary>
    [Header("Posicionamento de personagem")] // has to do with character disabling
    public bool isInside;
    /// <summary>
    /// Only spawned enemies and civilians receive onToilet.
    /// </summary>
    public bool onToilet;
    /// <summary>
    /// Forces any spawned object, not only characters, to become a child of this marker.
    /// </summary>
    public bool levelChild;

    [Header("Características de personagem")]
    //if it is civilian, trap, enemy, crate or animal
    public bool immortal;
    /// <summary>
    /// shouldMove reaches both enemies and civilians, while shouldRotate and onlyAttack reach only
    /// enemies and immortal reaches only civilians.
    /// </summary>
    public bool shouldMove = true;
    public bool shouldRotate = true;
    public bool onlyAttack;

    /// <summary>
    /// Indexes objectPool.animals in Start. The gizmo has icons only for 0 to 2, so a value of 3
    /// draws nothing in the editor.
    /// </summary>
    [Space(10), Header("0 = coyote, 1 = chicken, 2 = rat, 3 = cow"), Range(0, 3)] public int animalNumber;
    /// <summary>
    /// Indexes objectPool.traps. A value of 1 switches the gizmo to the snake icon.
    /// </summary>
    [Header("0 = bear trap, 1 = snake, 2 = horse"), Range(0, 2)] public int trapNumber;
    [Range(0, 2), Header("0 = saco, 1 = dinheiro, 2 = gold")] public int lootNumber;
    #endregion

    #region Private variables
    ObjectPool objectPool;
    /// <summary>
    /// Holds the last spawned object, which the busy-tile and parenting steps use after the branch
    /// chain. Loot markers never assign it.
    /// </summary>
    Transform newObject;
    /// <summary>
    /// Four right-angle yaw rotations. Rocks take one at random instead of the marker's rotation.
    /// </summary>
    Vector3[] angles = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 90, 0), new Vector3(0, 180, 0), new Vector3(0, 270, 0) };
    /// <summary>
    /// OnDisable sets this and nothing clears it, so every re-enable after the first disable reruns
    /// Start for character markers.
    /// </summary>
    bool wasDisabled; //has to do with respawning a character
    /// <summary>
    /// Keeps the banker role after Start overwrites ObjectToSpawn with civilian, so a respawned
    /// civilian is still flagged as a banker.
    /// </summary>
    bool banker; //a banker point spawns a civilian that is a banker
    #endregion

    /// <summary>
    /// Start is called directly here because Unity runs Start only once per component. On the first
    /// enable wasDisabled is still false, so Unity's own Start does the spawn.
    /// </summary>
    void OnEnable() {
        // this is so character spawned again, after a disable, gets placed in another place - re spawns - like a pooling
        if (wasDisabled)
            if (ObjectToSpawn == SpawnObjects.civilian || ObjectToSpawn == SpawnObjects.enemy)
                Start();
    }

    void OnDisable() {
        wasDisabled = true;
    }

    void Start() {
        // The marker spawns only when the roll is 0. A randomChance of 0 or 1 always spawns, and 4
        // spawns one time in four.
        int random = Random.Range(0, randomChance);
        if (random != 0)
            return;

        // The pool is read only after the roll passes, so markers that skip spawning never touch
        // ObjectPool.manager.
        objectPool = ObjectPool.manager;
        Vector3 position = transform.position;
        Vector3 rotation = transform.eulerAngles;

        // definir aleatoriedade de spawn
        if (ObjectToSpawn == SpawnObjects.banker) {
            // The overwrite lasts, so later OnEnable respawns take the civilian branch with banker
            // still true.
            ObjectToSpawn = SpawnObjects.civilian;
            banker = true;
        }

        // Cactus and rock markers whose position is not listed in freeTiles first get a ground
        // tile. The tile is offset slightly down and back so it sits under the object, and it uses
        // the first ground material with zero rotation.
        if (ObjectToSpawn == SpawnObjects.cactus || ObjectToSpawn == SpawnObjects.rock)
            if (!Level.manager.freeTiles.Contains(transform.position)) {
                Transform newTile = objectPool.request(objectPool.tile, position + new Vector3(0, -0.01f, 0.01f), rotation);
                newTile.GetComponent<Renderer>().material = Level.manager.groundMaterial[0];
                newTile.eulerAngles = Vector3.zero;
            }
        //if it is animal, trap, civilian, enemy, crate..
        if (ObjectToSpawn == SpawnObjects.enemy) {
            // Enemies, animals, civilians and several props come from objectPool.instantiate,
            // while traps, boxes, cacti and tiles come from objectPool.request.
            newObject = objectPool.instantiate(objectPool.enemy, position, rotation);

            newObject.GetComponent<Enemy>().shouldMove = shouldMove;
            newObject.GetComponent<Enemy>().shouldRotate = shouldRotate;
            newObject.GetComponent<Enemy>().onlyAttack = onlyAttack;
            newObject.GetComponent<Enemy>().isInside = isInside;
            newObject.GetComponent<Enemy>().onToilet = onToilet;
        } else if (ObjectToSpawn == SpawnObjects.trap) {
            newObject = objectPool.request(objectPool.traps[trapNumber], position, rotation);

            // Trap setup runs only when the object has a Trap component. Other trap prefabs are
            // placed as they are.
            if (newObject.GetComponent<Trap>() != null) {
                newObject.GetComponent<Trap>().PutTrap();
                newObject.GetComponent<Trap>().Idle();
            }
        } else if (ObjectToSpawn == SpawnObjects.loot) {
            // Loot is dropped through Level.manager and leaves newObject unassigned, so the
            // busy-tile and parenting steps below are skipped.
            Level.manager.DropLoot(transform.position);
        } else if (ObjectToSpawn == SpawnObjects.animal) {
            newObject = objectPool.instantiate(objectPool.animals[animalNumber], position, rotation);
        } else if (ObjectToSpawn == SpawnObjects.civilian) {
            newObject = objectPool.instantiate(objectPool.civilian, position, rotation);
            Civilian civilianComp = newObject.GetComponent<Civilian>();
            civilianComp.shouldMove = shouldMove;
            civilianComp.immortal = immortal;
            civilianComp.isInside = isInside;
            civilianComp.onToilet = onToilet;

            if (banker)
                civilianComp.banker = true;            
        } else if (ObjectToSpawn == SpawnObjects.piano) { //if it is another object
            newObject = objectPool.instantiate(objectPool.piano, position, rotation);
        } else if (ObjectToSpawn == SpawnObjects.box) {
            // Requested boxes and cacti have their children reset so that only the first child is
            // active; on a cactus, children 1 to 3 are hidden.
            newObject = objectPool.request(objectPool.box, position, rotation);
            newObject.GetChild(0).gameObject.SetActive(true);
            newObject.GetChild(1).gameObject.SetActive(false);
        } else if (ObjectToSpawn == SpawnObjects.cactus) {
            newObject = objectPool.request(objectPool.cactus, position, rotation);
            newObject.GetChild(0).gameObject.SetActive(true);
            newObject.GetChild(1).gameObject.SetActive(false);
            newObject.GetChild(2).gameObject.SetActive(false);
            newObject.GetChild(3).gameObject.SetActive(false);
        } else if (ObjectToSpawn == SpawnObjects.tnt) {
            newObject = objectPool.instantiate(objectPool.tnt, position, rotation);
        } else if (ObjectToSpawn == SpawnObjects.toilet) {
            newObject = objectPool.instantiate(objectPool.toilet, position, rotation);
        } else if (ObjectToSpawn == SpawnObjects.well) {
            newObject = objectPool.instantiate(objectPool.well, position, rotation);
        } else if (ObjectToSpawn == SpawnObjects.goldChest) {
            newObject = objectPool.instantiate(objectPool.goldChest, position, rotation);
        } else if (ObjectToSpawn == SpawnObjects.goldNugget) {
            newObject = objectPool.instantiate(objectPool.goldNugget, position, rotation);
        } else if (ObjectToSpawn == SpawnObjects.rock) {
            // A rock ignores the marker's rotation and takes a random right angle from angles.
            newObject = objectPool.instantiate(objectPool.rock, position, angles[Random.Range(0, angles.Length)]);
        }

        // Enemies and loot never mark a tile busy, and other objects do so only if they carry
        // BusyTile. Characters, animals and objects from levelChild or isInside markers are
        // parented here so they follow this marker's transform, while other props stay unparented.
        if (newObject != null) {
            if ((ObjectToSpawn != SpawnObjects.enemy && ObjectToSpawn != SpawnObjects.loot) && newObject.GetComponent<BusyTile>() != null)
                newObject.GetComponent<BusyTile>().MakeBusy();

            // set parent, pra quando for ocupado, ja tiver embutido no novo tile e comecar a andar desse novo pais
            if (ObjectToSpawn == SpawnObjects.civilian || ObjectToSpawn == SpawnObjects.animal || ObjectToSpawn == SpawnObjects.enemy || levelChild || isInside)
                newObject.parent = transform;
        }
    }

    /// <summary>
    /// Runs in the editor only. It first picks a cube size and colour for each type, then draws an
    /// icon for the type.
    /// </summary>
    void OnDrawGizmos() {
        Vector3 cubeSize = new Vector3(0.25f, 0.25f, 0.25f);

        if (ObjectToSpawn == SpawnObjects.enemy) {
            cubeSize = new Vector3(0.4f, 0.5f, 0.25f);
            Gizmos.color = new Color32(255, 0, 0, 255);
        } else if (ObjectToSpawn == SpawnObjects.trap) {
            cubeSize = new Vector3(0.4f, 0.1f, 0.4f);
            Gizmos.color = Color.black;
        } else if (ObjectToSpawn == SpawnObjects.civilian || ObjectToSpawn == SpawnObjects.banker) {
            cubeSize = new Vector3(0.25f, 0.5f, 0.25f);
            Gizmos.color = Color.cyan;
        } else if (ObjectToSpawn == SpawnObjects.piano) {
            cubeSize = new Vector3(0.25f, 0.4f, 1);
            Gizmos.color = new Color32(65, 65, 65, 255);
        } else if (ObjectToSpawn == SpawnObjects.box) {
            cubeSize = new Vector3(0.45f, 0.45f, 0.45f);
            Gizmos.color = new Color32(205, 110, 50, 255);
        } else if (ObjectToSpawn == SpawnObjects.cactus) {
            cubeSize = new Vector3(0.2f, 0.6f, 0.2f);
            Gizmos.color = Color.green;
        } else if (ObjectToSpawn == SpawnObjects.tnt) {
            cubeSize = new Vector3(0.4f, 0.5f, 0.4f);
            Gizmos.color = Color.black;
        } else if (ObjectToSpawn == SpawnObjects.goldChest) {
            cubeSize = new Vector3(0.25f, 0.4f, 0.7f);
            Gizmos.color = Color.yellow;
        } else if (ObjectToSpawn == SpawnObjects.goldNugget) {
            Gizmos.color = Color.yellow;
        }

        // Icons are drawn half a unit above the marker and scale with distance. Only types with no
        // branch here, such as loot, fall through to the cube, at the default 0.25 size.
        if (ObjectToSpawn == SpawnObjects.enemy)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "enemy_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.civilian || ObjectToSpawn == SpawnObjects.banker)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "civilian_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.goldNugget)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "goldnugget_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.piano)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "piano_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.box)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "box_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.goldChest)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "chest_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.toilet)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "toilet_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.trap) {
            // Trap index 1 gets the snake icon, and every other index gets the trap icon.
            if (trapNumber != 1)
                Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "trap_gizmo.png", true);
            else
                Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "snake_gizmo.png", true);
        } else if (ObjectToSpawn == SpawnObjects.tnt)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "barrel_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.cactus)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "cactus_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.rock)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "rock_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.well)
            Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "well_gizmo.png", true);
        else if (ObjectToSpawn == SpawnObjects.animal) {
            // Animal index 3 matches no branch, so it draws neither an icon nor a cube.
            if (animalNumber == 0)
                Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "coyote_gizmo.png", true);
            else if (animalNumber == 1)
                Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "chicken_gizmo.png", true);
            else if (animalNumber == 2)
                Gizmos.DrawIcon(transform.position + new Vector3(0, 0.5f, 0), "rat_gizmo.png", true);
        } else
            Gizmos.DrawCube(transform.position + new Vector3(0, cubeSize.y / 2, 0), cubeSize);
    }
}
