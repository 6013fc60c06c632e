/*
 * Drives the game's scripts through xUnit facts. Each fact builds a scene with helpers from
 * Program (Title, RatingScreen, LevelScene, Point, Make, Load), advances time with Run or
 * Engine.Frame, and then checks objects, PlayerPrefs, Play Games state and the text lines in
 * Engine.log. Parallel runs are turned off for the whole assembly because the facts share static
 * state: Engine.objects, Engine.log, PlayerPrefs, MainUI.isAuthenticated, the current language and
 * the PlayGamesPlatform instance.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What each script does, in scenes built by the example's host code, frames run by the stand-in engine.
public class ScriptTests {
    /// <summary>
    /// Reads the singleton on each access, so every fact sees the same Play Games state.
    /// </summary>
    static PlayGamesPlatform playGames => PlayGamesPlatform.Instance;

    /// <summary>
    /// xUnit builds a new instance for each fact, so log assertions only see that fact's output.
    /// </summary>
    public ScriptTests() => Engine.log.Clear();

    /// <summary>
    /// Tests use the integer x both as a position and as an index into their arrays.
    /// </summary>
    static Vector3 At(int x) => new Vector3(x, 0, 0);

    /// <summary>
    /// Finds the last listed active clone standing exactly at that position; Last throws if nothing
    /// matches, which fails the fact.
    /// </summary>
    static Transform Spawned(Vector3 position) =>
        Engine.objects.Last(o => o.name.EndsWith("(Clone)") && o.activeInHierarchy && o.transform.position == position).transform;

    [Fact]
    public void LanguageFollowsTheMachine() {
        // The French case expects the English text back unchanged.
        foreach (var (lang, text) in new[] { ("es_ES.UTF-8", "¡Oh, vamos!"), ("pt_BR.UTF-8", "Ah, qual é!"), ("fr_FR.UTF-8", "Oh, come on!") }) {
            Environment.SetEnvironmentVariable("LANG", lang);
            // Title runs after LANG is changed in each pass, so the lookup reflects the new value.
            Title();
            Assert.Equal(text, LanguageDictionary.GetTranslation("Oh, come on!"));
        }
    }

    [Fact]
    public void MainMenuSignsIn() {
        // Cleared first so the check proves that Title itself signed in.
        MainUI.isAuthenticated = false;
        Title();
        Assert.True(MainUI.isAuthenticated);
        Assert.True(playGames.IsAuthenticated());
    }

    [Fact]
    public void AchievementProgressReachesPlayGames() {
        Title();
        Achievements.Unlock("achievement", "half", 50);
        Assert.Equal(50, playGames.progress["achievement"]);
    }

    [Fact]
    public void EventsAddUpInPlayGames() {
        Title();
        Events.Increment("event", 2);
        Events.Increment("event", 3);
        // The two increments add up: 2 + 3 = 5, kept as an unsigned long.
        Assert.Equal(5ul, playGames.Events.totals["event"]);
    }

    [Fact]
    public void ScoreIsPostedToPlayGames() {
        Title();
        Leaderboards.SubmitScore("board", 7);
        Assert.Equal(7, playGames.scores["board"]);
    }

    [Fact]
    public void NothingReachesPlayGamesSignedOut() {
        Title();
        // Cleared after Title; in the other order Title would sign in again.
        MainUI.isAuthenticated = false;
        Achievements.Unlock("unreported");
        Events.Increment("unreported", 1);
        Leaderboards.SubmitScore("unreported", 1);
        // One combined check, which passes only when none of the three stores holds the key.
        Assert.False(playGames.progress.ContainsKey("unreported") || playGames.Events.totals.ContainsKey("unreported") || playGames.scores.ContainsKey("unreported"));
    }

    [Fact]
    public void ChoosingADeveloper() {
        Title();
        // Index 0 maps to Parameters.devNumber[0], so chosenChar becomes 10.
        DeveloperChoice().SetDev(0);
        Assert.Equal(Parameters.devNumber[0], PlayerPrefs.GetInt("chosenChar"));
        // The choice also reports full progress (100) for that achievement.
        Assert.Equal(100, playGames.progress["CgkIvvXpy9MQEAIQIQ"]);
        Assert.Contains("Scene loaded: gameplay", Engine.log);
    }

    [Fact]
    public void RatingLightsStarsReactsAndEscapeOpensTheStoreWindow() {
        // The language is set directly here, not through LANG.
        LanguageDictionary.SetLanguage(SystemLanguage.Spanish);
        Rating rating = RatingScreen();
        rating.Rate(4);
        // The reaction text shows 0.3 s after the tap and is hidden again after another 0.3 s.
        Run(0.3f);
        Text reaction = rating.transform.GetChild(3).GetChild(0).GetComponent<Text>();
        Assert.True(reaction.enabled);
        Assert.Equal("Yes!", reaction.text);
        Run(0.3f);
        Assert.False(reaction.enabled);
        // Sprite names look like "star off"; [5..] drops the five-character "star " prefix. Four
        // taps light stars 0 to 3 and leave the fifth off.
        Assert.Equal("on on on on off", string.Join(" ", Enumerable.Range(0, 5).Select(i => rating.transform.GetChild(i).GetComponent<Image>().sprite.name[5..])));
        Assert.Contains("Clip played: rating 4", Engine.log);
        Assert.Equal("¡Ohhh, nosotros también te queremos!", rating.bottomText.text);
        // Escape in a single 0.05 s frame opens the store window, and the scene then stays put.
        Engine.Frame(0.05f, KeyCode.Escape);
        Assert.True(rating.StoreWindow.activeSelf);
        Run(0.3f);
        Assert.DoesNotContain("Scene loaded: gameplay", Engine.log);
        // The score still reaches analytics when leaving through Escape.
        Assert.Contains("Analytics rating: score = 4", Engine.log);
    }

    [Fact]
    public void SecondTapOnOneStarClearsAndContinueSkips() {
        LanguageDictionary.SetLanguage(SystemLanguage.English);
        Rating rating = RatingScreen();
        rating.Rate(1);
        Run(0.3f);
        Assert.Equal("I have a secret, tap 5 stars!", rating.bottomText.text);
        // Tapping the same single star again clears every star and the bottom text.
        rating.Rate(1);
        Run(0.05f);
        Assert.All(Enumerable.Range(0, 5), i => Assert.Equal("star off", rating.transform.GetChild(i).GetComponent<Image>().sprite.name));
        Assert.Equal("", rating.bottomText.text);
        // Continue waits more than 0.1 s but at most 0.25 s before loading gameplay.
        rating.Continue();
        Run(0.1f);
        Assert.DoesNotContain("Scene loaded: gameplay", Engine.log);
        Run(0.15f);
        Assert.Contains("Scene loaded: gameplay", Engine.log);
        // The stored final rating stays 1 even though the stars were cleared.
        Assert.Equal(1, PlayerPrefs.GetInt("rating_final"));
    }

    [Fact]
    public void TakeToStoreOpensTheStorePage() {
        // Opening the store page also moves on to gameplay within 0.25 s.
        RatingScreen().TakeToStore();
        Run(0.25f);
        Assert.Contains("URL opened: https://play.google.com/store/apps/details?id=com.BravoTec.WestyWest", Engine.log);
        Assert.Contains("Scene loaded: gameplay", Engine.log);
    }

    [Fact]
    public void EveryKindOfPointPutsItsObject() {
        // Each kind is placed at x equal to its index in the enum's value order.
        SpawnObjects[] kinds = Enum.GetValues<SpawnObjects>();
        // The rock's position comes from its enum value, which matches its index here, so the
        // level gets no tile under the rock.
        Vector3 rock = new Vector3((int)SpawnObjects.rock, 0, 0);
        Level level = LevelScene(0, kinds.Select((kind, x) => At(x)).Where(tile => tile != rock).ToArray());
        Spawn[] points = kinds.Select((kind, x) => Point(kind, At(x))).ToArray();
        // These settings are expected to carry over to the spawned enemy.
        points[0].shouldMove = false;
        points[0].onlyAttack = true;
        points[3].animalNumber = 3;
        Load();
        Run(0.05f);

        // Index 2 spawns one of three loot objects at random, so its name is normalised to "loot"
        // before the full comparison.
        string[] names = kinds.Select((kind, x) => Spawned(At(x)).gameObject.name.Replace("(Clone)", "")).ToArray();
        Assert.Contains(names[2], new[] { "bag", "money", "gold" });
        names[2] = "loot";
        Assert.Equal("enemy,bear trap,loot,cow,civilian,civilian,piano,box,cactus,tnt,toilet,well,gold chest,gold nugget,rock", string.Join(",", names));
        Enemy enemy = Spawned(At(0)).GetComponent<Enemy>();
        // The enemy is parented under its point and keeps shouldRotate at its default of true.
        Assert.True(!enemy.shouldMove && enemy.onlyAttack && enemy.shouldRotate && enemy.transform.parent == points[0].transform);
        Assert.True(Spawned(At(1)).GetComponent<Trap>().armed);
        Assert.Contains("Animator trigger idle set on bear trap(Clone)", Engine.log);
        Assert.Equal(new[] { false, true }, new[] { 4, 5 }.Select(x => Spawned(At(x)).GetComponent<Civilian>().banker));
        Assert.False(Spawned(At(7)).GetChild(1).gameObject.activeSelf);
        Assert.False(Spawned(At(8)).GetChild(3).gameObject.activeSelf);
        // The rock gets a random turn, but only in quarter turns.
        Assert.Equal(0, Spawned(rock).eulerAngles.y % 90);
        // A ground tile is made slightly below and behind the rock, since the level had none
        // there, and it is the only tile clone.
        Transform tile = Spawned(rock + new Vector3(0, -0.01f, 0.01f));
        Assert.Equal("ground", tile.GetComponent<Renderer>().material.name);
        Assert.Single(Engine.objects, o => o.name == "tile(Clone)");
        // Of the 14 level tiles (x 0 to 13), the objects at x 6 to 12 take theirs, so those x
        // values drop out of the free list.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 13 }, level.freeTiles.Select(free => (int)free.x));
        Assert.Equal(8, level.targetList.Count);
    }

    [Fact]
    public void RandomChanceSkipsSomePoints() {
        LevelScene(0);
        // With randomChance 2 on 64 points, the range 1 to 63 only requires that some points spawn
        // and some do not.
        for (int i = 0; i < 64; i++)
            Point(SpawnObjects.enemy, At(i)).randomChance = 2;
        Load();
        Run(0.05f);
        Assert.InRange(Engine.objects.Count(o => o.name == "enemy(Clone)"), 1, 63);
    }

    [Fact]
    public void OnlyCharacterPointsSpawnAgainWhenReEnabled() {
        LevelScene(0);
        Spawn[] points = { Point(SpawnObjects.enemy, At(0)), Point(SpawnObjects.piano, At(1)) };
        Load();
        Run(0.05f);
        foreach (Spawn point in points) {
            // Turning each point off and on again makes the enemy point spawn a second child,
            // while the piano point adds no second piano.
            point.gameObject.SetActive(false);
            point.gameObject.SetActive(true);
        }
        Assert.Equal(2, points[0].transform.childCount);
        Assert.Single(Engine.objects, o => o.name == "piano(Clone)");
    }

    [Fact]
    public void PoolHandsOutFreedCopiesOnRequestOnly() {
        LevelScene(0);
        Point(SpawnObjects.trap, At(0));
        Point(SpawnObjects.piano, At(1));
        Load();
        Run(0.05f);
        Transform trap = Spawned(At(0)), piano = Spawned(At(1));
        // The trap is disarmed before release, so the later check shows that reuse arms it again.
        trap.GetComponent<Trap>().armed = false;
        trap.gameObject.SetActive(false);
        piano.gameObject.SetActive(false);
        Point(SpawnObjects.trap, At(2));
        Point(SpawnObjects.piano, At(3));
        Run(0.05f);
        // A new trap point gets the released trap back, but a new piano point gets a fresh copy.
        Assert.Same(trap, Spawned(At(2)));
        Assert.True(trap.GetComponent<Trap>().armed);
        Assert.NotSame(piano, Spawned(At(3)));
    }

    [Fact]
    public void BusyTileTakesItsTileAfterATenth() {
        Level level = LevelScene(0, At(0), At(1));
        Transform wagon = Make<BusyTile>("wagon").transform;
        wagon.position = At(1);
        Load();
        Run(0.05f);
        // After 0.05 s the wagon has not yet taken its tile; by 0.15 s the tile at x 1 is gone and
        // the wagon is a target.
        Assert.Equal(2, level.freeTiles.Count);
        Run(0.1f);
        Assert.Equal(new[] { At(0) }, level.freeTiles);
        Assert.Equal(new[] { wagon }, level.targetList);
    }

    [Fact]
    public void RandomizeHidesSomeOnlyBelowLevelZero() {
        foreach (int levelCount in new[] { -1, 0 }) {
            LevelScene(levelCount);
            Randomize[] pieces = Enumerable.Range(0, 64).Select(i => Make<Randomize>("fence")).ToArray();
            Load();
            // With levelCount -1, some but not all of the 64 pieces stay active; at 0, all 64 stay
            // active.
            Assert.InRange(pieces.Count(piece => piece.gameObject.activeSelf), levelCount < 0 ? 1 : 64, levelCount < 0 ? 63 : 64);
        }
    }

    [Fact]
    public void SwitchBuildingsSwapsAtRandom() {
        NewScene();
        SwitchBuildings[] streets = Enumerable.Range(0, 64).Select(i => Make<SwitchBuildings>("street")).ToArray();
        foreach (SwitchBuildings street in streets) {
            street.buildings = new[] { Make("saloon").transform, Make("bank").transform };
            street.buildings[1].position = At(1);
        }
        Load();
        // Buildings start at x 0 and x 1; the fact counts streets where the two swapped places,
        // which must be some but not all.
        Assert.InRange(streets.Count(street => street.buildings[0].position.x == 1 && street.buildings[1].position.x == 0), 1, 63);
    }

    [Fact]
    public void CameraEasesTowardsItsTarget() {
        NewScene();
        CameraController camera = Make<CameraController>("camera");
        camera.target = Make("hero").transform;
        camera.target.position = At(10);
        camera.add = new Vector3(0, 5, -3);
        Load();
        Engine.Frame(0.1f);
        // The goal is target (10, 0, 0) plus add (0, 5, -3), giving (10, 5, -3); one 0.1 s frame
        // moves the camera half the way, to (5, 2.5, -1.5).
        Assert.Equal(new Vector3(5, 2.5f, -1.5f), camera.transform.position);
    }

    [Fact]
    public void EachDemoCharacterIsShownOnceBeforeAnyRepeats() {
        NewScene();
        RandomDemoChar demo = Make<RandomDemoChar>("demo");
        demo.demoChars = new[] { Prefab<Animator>("cowboy"), Prefab<Animator>("cowgirl"), Prefab<Animator>("sheriff") };
        Load();
        Run(0.05f);
        // The first character plus two more calls gives three children, and all three must be
        // different prefabs.
        demo.NewRandomChar();
        demo.NewRandomChar();
        Assert.Equal(3, Enumerable.Range(0, 3).Select(i => demo.transform.GetChild(i).gameObject.name).Distinct().Count());
    }

    [Fact]
    public void SetAnimationTriggerSetsItOnStart() {
        NewScene();
        Make<Animator>("hero").gameObject.AddComponent<SetAnimationTrigger>().triggerName = "walk";
        Load();
        Run(0.05f);
        Assert.Contains("Animator trigger walk set on hero", Engine.log);
    }

    [Fact]
    public void BankIconBlinksFromFiveHundred() {
        foreach (int balance in new[] { 500, 499 }) {
            // Balances are saved times Parameters.standardSaveMultiplier, so 500 is stored as
            // 1500.
            PlayerPrefs.SetInt(Parameters.bankBalance, balance * Parameters.standardSaveMultiplier);
            NewScene();
            Image icon = Make<Image>("bank");
            SwitchSprite blink = icon.gameObject.AddComponent<SwitchSprite>();
            blink.sprites = new[] { icon.sprite = new Sprite(), new Sprite() };
            blink.blinkChild = true;
            Make("glow", icon.transform);
            Load();
            Run(1.1f);
            // After 1.1 s, a balance of 500 has switched to the second sprite with the glow child
            // hidden; a balance of 499 keeps the first sprite and shows the glow.
            Assert.Equal(blink.sprites[balance >= 500 ? 1 : 0], icon.sprite);
            Assert.Equal(balance < 500, icon.transform.GetChild(0).gameObject.activeSelf);
        }
    }

    [Fact]
    public void BetaSaveSavesItsText() {
        NewScene();
        Text label = Make<Text>("label");
        label.text = "beta 7";
        label.gameObject.AddComponent<BetaSave>();
        Load();
        Run(0.05f);
        // The label's text itself is used as the PlayerPrefs key, with 1 stored under it.
        Assert.Equal(1, PlayerPrefs.GetInt("beta 7"));
    }

    [Fact]
    public void EditorMarkersDrawEachKind() {
        LevelScene(0);
        Point(SpawnObjects.enemy, At(0));
        Point(SpawnObjects.trap, At(1));
        // Trap number 1 draws the snake icon instead of the trap icon.
        Point(SpawnObjects.trap, At(2)).trapNumber = 1;
        Make<BusyTile>("wagon");
        Make<RandomDemoChar>("demo");
        Load();
        Engine.DrawGizmos();
        // Icons are drawn half a unit above each point.
        Assert.Contains("Gizmo icon enemy_gizmo.png at (0.00, 0.50, 0.00)", Engine.log);
        Assert.Contains("Gizmo icon trap_gizmo.png at (1.00, 0.50, 0.00)", Engine.log);
        Assert.Contains("Gizmo icon snake_gizmo.png at (2.00, 0.50, 0.00)", Engine.log);
        Assert.Contains("Gizmo cube " + GizmoManager.busyTile + " at (0.00, 0.50, 0.00) size (1.00, 1.00, 1.00)", Engine.log);
        // The second cube is half size, centred 0.25 above the origin and drawn in translucent
        // green.
        Assert.Contains("Gizmo cube RGBA(0.000, 1.000, 0.000, 0.490) at (0.00, 0.25, 0.00) size (0.50, 0.50, 0.50)", Engine.log);
    }
}
