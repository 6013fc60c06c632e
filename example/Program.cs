// The host's part, done as Unity would on the stand-in engine: builds the game's scenes, runs their frames,
// taps the buttons, draws the gizmos and prints what the scripts did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    /// <summary>
    /// Root of the scene being built. Make puts objects under it unless given a parent, and Load
    /// switches it on.
    /// </summary>
    static GameObject scene;

    // A scene's objects are made under an inactive root, and awake together when it is loaded.
    public static void NewScene() {
        // Clears the engine's object, invoke and coroutine lists first, so the old scene's scripts
        // get no more frames and the new root made next is kept.
        Engine.NewScene();
        scene = new GameObject("scene");
        scene.SetActive(false);
    }

    /// <summary>
    /// Turning the root on notifies each active object under it, so each script gets Awake and then
    /// OnEnable now; Start waits for the next Engine.Frame.
    /// </summary>
    public static void Load() => scene.SetActive(true);

    public static GameObject Make(string name, Transform parent = null) {
        GameObject gameObject = new GameObject(name);
        // While the root is still inactive, components added later get no Awake until Load, so
        // callers can fill in their fields first.
        gameObject.transform.parent = parent ?? scene.transform;
        return gameObject;
    }

    public static T Make<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    // A prefab: an inactive object out of the frames, with its component and children.
    public static Transform Prefab<T>(string name, int children = 0) where T : Component, new() {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        prefab.AddComponent<T>();
        // Children keep their own active flag. With no parent, the prefab lies outside the scene
        // root, so Load never wakes it, and a copy brings the children along.
        for (int i = 0; i < children; i++)
            new GameObject(name + " " + i).transform.parent = prefab.transform;
        return prefab.transform;
    }

    public static void Run(float seconds) {
        // Steps of 0.05 s. The 0.001 margin absorbs float rounding, so Run(2) is 40 frames and
        // Run(0.05f) one, with no extra frame when the sum falls just short.
        for (float time = 0; time < seconds - 0.001f; time += 0.05f)
            Engine.Frame(0.05f);
    }

    public static void Title() {
        NewScene();
        Make<SetLanguage>("language");
        Make<MainUI>("main menu");
        Load();
        // One frame, so MainUI.Start has signed in before Main prints isAuthenticated.
        Run(0.05f);
    }

    public static SetDeveloper DeveloperChoice() {
        NewScene();
        SetDeveloper developers = Make<SetDeveloper>("developers");
        Load();
        // No frame runs here, so the caller gets the script after Awake and OnEnable but before
        // Start.
        return developers;
    }

    // A level with its pool; its objects are added before it is loaded.
    public static Level LevelScene(int levelCount, params Vector3[] freeTiles) {
        NewScene();
        Level level = Make<Level>("level");
        // Set before Load, so the values are in place when the scene's scripts wake.
        level.levelCount = levelCount;
        level.freeTiles.AddRange(freeTiles);
        level.groundMaterial = new[] { new Material { name = "ground" } };
        ObjectPool pool = Make<ObjectPool>("pool");
        pool.tile = Prefab<Renderer>("tile");
        pool.enemy = Prefab<Enemy>("enemy");
        pool.traps = new[] { Prefab<Trap>("bear trap"), Prefab<Renderer>("snake"), Prefab<Trap>("horse") };
        // Trap.Idle looks up an Animator on its own object, so both Trap prefabs get one; the
        // snake is a plain Renderer.
        pool.traps[0].gameObject.AddComponent<Animator>();
        pool.traps[2].gameObject.AddComponent<Animator>();
        pool.animals = new[] { "coyote", "chicken", "rat", "cow" }.Select(name => Prefab<Renderer>(name)).ToArray();
        pool.loot = new[] { "bag", "money", "gold" }.Select(name => Prefab<Renderer>(name)).ToArray();
        pool.civilian = Prefab<Civilian>("civilian");
        pool.piano = Prefab<BusyTile>("piano");
        pool.box = Prefab<BusyTile>("box", 2);
        pool.cactus = Prefab<BusyTile>("cactus", 4);
        pool.tnt = Prefab<BusyTile>("tnt");
        pool.toilet = Prefab<BusyTile>("toilet");
        pool.well = Prefab<BusyTile>("well");
        pool.goldChest = Prefab<BusyTile>("gold chest");
        pool.goldNugget = Prefab<Renderer>("gold nugget");
        pool.rock = Prefab<BusyTile>("rock");
        return level;
    }

    public static Spawn Point(SpawnObjects kind, Vector3 position) {
        Spawn spawn = Make<Spawn>(kind + " point");
        spawn.ObjectToSpawn = kind;
        spawn.transform.position = position;
        return spawn;
    }

    public static Rating RatingScreen() {
        NewScene();
        Rating rating = Make<Rating>("rating");
        rating.gameObject.AddComponent<AudioSource>();
        rating.ratingStar = new[] { new Sprite { name = "star off" }, new Sprite { name = "star on" } };
        rating.ratingSounds = Enumerable.Range(1, 5).Select(i => new AudioClip { name = "rating " + i }).ToArray();
        rating.StoreWindow = Make("store window");
        // Made under the scene root and hidden at once, so it starts closed when the scene loads.
        rating.StoreWindow.SetActive(false);
        rating.topText = Make<Text>("top text");
        rating.bottomText = Make<Text>("bottom text");
        rating.tapButton = Make("tap button");
        // Each star is a child of the rating object, in order 1 to 5, with an Animation. Its only
        // child is a hidden reaction text. Main finds them by these indices.
        for (int i = 1; i <= 5; i++) {
            Transform star = Make<Image>("star " + i, rating.transform).transform;
            star.gameObject.AddComponent<Animation>();
            Make<Text>("reaction " + i, star).enabled = false;
        }
        Load();
        return rating;
    }

    public static void Main() {
        Title();
        Console.WriteLine("Signed in to Play Games: " + MainUI.isAuthenticated);
        DeveloperChoice().SetDev(1);
        Console.WriteLine("chosenChar: " + PlayerPrefs.GetInt("chosenChar"));
        Events.Increment(Events.killedBandits, 3);
        Leaderboards.SubmitScore(Leaderboards.levels, 12);

        // Saved amounts carry the multiplier, so a balance of 600 is stored as 600 * 3 = 1800.
        PlayerPrefs.SetInt(Parameters.bankBalance, 600 * Parameters.standardSaveMultiplier);
        SpawnObjects[] kinds = Enum.GetValues<SpawnObjects>();
        // Enum values run from 0 to 14 with rock last, so the free tiles are x = 0 to 13, and
        // every spawn point below except the rock's stands on a free tile.
        Level level = LevelScene(-1, kinds.Select((kind, x) => new Vector3(x, 0, 0)).Where(tile => tile.x != (int)SpawnObjects.rock).ToArray());
        for (int x = 0; x < kinds.Length; x++)
            Point(kinds[x], new Vector3(x, 0, 0));
        Make<BusyTile>("wagon").transform.position = new Vector3(0, 0, 2);
        for (int i = 0; i < 4; i++)
            Make<Randomize>("fence " + i);
        SwitchBuildings street = Make<SwitchBuildings>("street");
        street.buildings = new[] { Make("saloon").transform, Make("bank").transform };
        street.buildings[1].position = new Vector3(5, 0, 5);
        Animator hero = Make<Animator>("hero");
        hero.gameObject.AddComponent<SetAnimationTrigger>().triggerName = "walk";
        hero.transform.position = new Vector3(3, 0, 1);
        CameraController camera = Make<CameraController>("camera");
        camera.target = hero.transform;
        camera.add = new Vector3(0, 6, -4);
        RandomDemoChar demo = Make<RandomDemoChar>("demo");
        demo.demoChars = new[] { Prefab<Animator>("cowboy"), Prefab<Animator>("cowgirl") };
        Image bank = Make<Image>("bank icon");
        bank.gameObject.AddComponent<SwitchSprite>().sprites = new[] { bank.sprite = new Sprite { name = "bank" }, new Sprite { name = "bank full" } };
        // GetComponent finds the Text added first. Its text is set before Load, so BetaSave sees
        // it when it wakes.
        Make<Text>("beta label").gameObject.AddComponent<BetaSave>().GetComponent<Text>().text = "beta tester";
        Load();
        // Two seconds as 40 frames of 0.05 s, so Start, Update and any Invoke or coroutine due by
        // then have run.
        Run(2);
        Engine.DrawGizmos();
        // Pool copies carry the "(Clone)" suffix; inactive ones are free in the pool and are left
        // out.
        foreach (GameObject spawned in Engine.objects.Where(o => o.name.EndsWith("(Clone)") && o.activeInHierarchy))
            Console.WriteLine("Spawned " + spawned.name + " at " + spawned.transform.position);
        Console.WriteLine("Free tiles left: " + string.Join(" ", level.freeTiles) + "; targets: " + level.targetList.Count);
        Console.WriteLine("Fences shown: " + Engine.objects.Count(o => o.name.StartsWith("fence") && o.activeSelf) + " of 4");
        Console.WriteLine("Saloon at " + street.buildings[0].position + ", camera at " + camera.transform.position);
        Console.WriteLine("Bank icon: " + bank.sprite?.name + "; beta flag: " + PlayerPrefs.GetInt("beta tester"));

        Rating rating = RatingScreen();
        rating.Rate(4);
        Run(0.5f);
        // Star order is creation order, so index i is star i + 1; each entry shows its Image's
        // sprite name.
        Console.WriteLine("Stars: " + string.Join(" ", Enumerable.Range(0, 5).Select(i => rating.transform.GetChild(i).GetComponent<Image>().sprite.name)));
        // Child 3 is the fourth star, and its child 0 is the reaction text made with it.
        Console.WriteLine("Reaction on star 4: " + rating.transform.GetChild(3).GetChild(0).GetComponent<Text>().text + "; bottom text: " + rating.bottomText.text);
        rating.Continue();
        Console.WriteLine("Store window shown: " + rating.StoreWindow.activeSelf);
        rating.TakeToStore();
        // Five more frames, 0.25 s, so anything TakeToStore schedules within that time takes
        // place.
        Run(0.25f);
    }
}
