// One test a job of ../shared/JOBS.md (numbered as there), run through the start's scenes and typed
// commands, then the rules and branches that the jobs rest on. Each test has its own database file.
using System;
using System.IO;
using System.Linq;
using SimpleSQL;
using SQLite;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new instance is built for each test, and Dispose runs after it, so every test gets its own
/// database path and output buffer. Console output, environment variables and the static database
/// setting are process-wide, which is why the assembly attribute above turns off parallel test
/// runs.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// Collects everything written to Console during one test, including the constructor's Boot.
    /// Counts such as Count("Loaded scene") therefore include the scene that Boot loads, and later
    /// Boot calls add to the same buffer.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The Guid makes the file name unique per instance, so no test reads rows written by another
    /// test.
    /// </summary>
    readonly string db = Path.Combine(Path.GetTempPath(), "dino-test-" + Guid.NewGuid() + ".db");

    /// <summary>
    /// The order matters. Output is redirected before Boot so that Boot's log lines are captured,
    /// as the first test needs. LANG and the database file are set before Boot so that Boot reads
    /// this test's language and writes this test's file.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(output);
        // Resets the process-wide language to English in every constructor, so a test that set
        // another LANG does not leak it into the next test.
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        SimpleSQLManager.DatabaseFile = db;
        Program.Boot();
    }
    /// <summary>
    /// Deletes only the database file; Console stays redirected to this writer until the next
    /// constructor replaces it.
    /// </summary>
    public void Dispose() { File.Delete(db); }

    /// <summary>
    /// Passes each command line to Program.Run in the order given. The forms used here are "load",
    /// "send &lt;object&gt; &lt;message&gt; [argument]", "enter"/"exit"/"stay" with two object
    /// names, "frames n" and "seconds s".
    /// </summary>
    static void Run(params string[] lines) { foreach (string line in lines) Program.Run(line); }
    static GameObject Get(string name) { return Engine.Find(name); }
    static T Get<T>(string name) { return Engine.Find(name).GetComponent<T>(); }
    /// <summary>
    /// activeSelf is the object's own flag, so an object under an inactive parent can still report
    /// true.
    /// </summary>
    static bool Active(string name) { return Engine.Find(name).activeSelf; }
    static string Text(string name) { return Get<UILabel>(name).text; }
    static Vector3 Position(string name) { return Engine.Find(name).transform.position; }
    /// <summary>
    /// Splitting on the text gives one more piece than it has occurrences. For example, "x Loaded
    /// scene 0 y Loaded scene 3" split on "Loaded scene" gives 3 pieces, so 2 occurrences.
    /// </summary>
    int Count(string text) { return output.ToString().Split(text).Length - 1; }
    // Loads a stage and tells on which side (1 left, 2 right) its first enemy appeared.
    static int Stage(int level, string group)
    {
        // Only group + "1" is checked; whenever it is inactive, the enemy is taken to be on side 2
        // without looking at group + "2".
        Run("load " + level);
        return Active(group + "1") ? 1 : 2;
    }
    // Steps toward the enemy (a fight picks the enemy on the dinosaur's side of x = 0) and touches it.
    static void Approach(int side) { Run(side == 1 ? "send Manager LeftMove" : "send Manager RightMove", "enter Dino Enemy" + side); }
    /// <summary>
    /// Opens its own connection to this test's file, so the result reflects what was written to
    /// disk, not the in-memory user. Indexing [0] throws if the User table has no rows.
    /// </summary>
    DB_User User()
    {
        using (SQLiteConnection c = new SQLiteConnection(db)) return c.Query<DB_User>("SELECT IsFirst, OpenSlot FROM User")[0];
    }

    /// <summary>
    /// The constructor's Boot runs against an empty file, so the first-account branch runs and
    /// writes IsFirst 0. The second Boot on the same file takes the existing-account branch, and
    /// the user it loads also has IsFirst 0.
    /// </summary>
    [Fact] // 1
    public void TitleStartOpensTheAccountOnce()
    {
        Assert.Contains("(first)Account Created", output.ToString());
        Assert.Equal(0, User().IsFirst);
        Program.Boot();
        Assert.Contains("((Account Existed)", output.ToString());
        Assert.Equal(0, Singleton.Instance._DB_User.IsFirst);
    }

    [Theory] // 1
    [InlineData("en_US.UTF-8", "English", "Title_English")]
    [InlineData("ko_KR.UTF-8", "Korean", "Title_Korean")]
    [InlineData("ja_JP.UTF-8", "Japanese", "Title_Japanese")]
    [InlineData("zh_CN.UTF-8", "Chinese", "Title_Chinese")]
    public void TitleFollowsTheSystemLanguage(string lang, string language, string title)
    {
        // LANG changes only after the constructor has booted, so Boot runs again to pick it up.
        // The title texture name and the label font name both carry the language name.
        Environment.SetEnvironmentVariable("LANG", lang);
        Program.Boot();
        Assert.Equal(language, Localization.language);
        Assert.Equal(title, Get<UITexture>("TitleTexture").mainTexture.name);
        Assert.Equal(language, Get<UILabel>("IDtext").trueTypeFont.name);
    }

    [Fact] // 2
    public void TitleButtonsLoadOnceAndExitEnds()
    {
        // Both buttons are pressed before a frame passes. Only "page" ends up loaded, and the
        // count of 2 is Boot's scene plus a single button load, so the second press is ignored.
        // The loading screen stays hidden for NextLevel.
        Run("send Intro_Manager NextLevel", "send Intro_Manager Deck", "frames 1");
        Assert.Equal("page", Application.loadedLevelName);
        Assert.Equal(2, Count("Loaded scene"));
        Assert.False(LoadingScreen.instance.Display);
        // Reloading the title makes the buttons usable again. Deck then loads with the loading
        // screen shown, and Exit sets the engine's quit flag.
        Run("load 0", "send Intro_Manager Deck", "frames 1");
        Assert.Equal("deck", Application.loadedLevelName);
        Assert.True(LoadingScreen.instance.Display);
        Run("load 0", "send Intro_Manager Exit");
        Assert.True(Engine.Quit);
    }

    [Fact] // 3
    public void RandomIDHandsOutEveryNumberOnce()
    {
        Intro_Manager intro = Get<Intro_Manager>("Intro_Manager");
        // With maxNum lowered to 50, fifty draws must be a permutation of 0–49. Sorting them and
        // comparing with the range fails on any repeat, because a repeat leaves some number out.
        intro.maxNum = 50;
        int[] ids = Enumerable.Range(0, 50).Select(i => intro.RandomID()).ToArray();
        Assert.Equal(Enumerable.Range(0, 50), ids.OrderBy(i => i));
    }

    [Fact] // 4
    public void TitleMusicKeepsOneCopyUntilTheStage()
    {
        // The title scene is loaded three times in all, counting Boot's load, after a visit to
        // scene 1, yet only one IntroBGM-tagged object exists. Loading scene 3 removes it.
        Run("load 1", "load 0", "load 0");
        Assert.Single(GameObject.FindGameObjectsWithTag("IntroBGM"));
        Run("load 3");
        Assert.Empty(GameObject.FindGameObjectsWithTag("IntroBGM"));
    }

    [Fact] // 5
    public void BackgroundCameraMovesAfterFiveSeconds()
    {
        // At 4.9 s the camera is still at z = −10. By 8.1 s it has reached z = −25, to three
        // decimals, so its 15-unit move begins after the five-second mark and has ended by then.
        Run("seconds 4.9");
        Assert.Equal(-10, Position("MainCamera").z);
        Run("seconds 3.2");
        Assert.Equal(-25, Position("MainCamera").z, 3);
    }

    [Fact] // 6
    public void ListScrollsAndHidesTheButtonAtEachEnd()
    {
        // The left button starts hidden at scroll value 0. Holding right for 2 s gives 0.4, which
        // is 0.2 per second. Four more seconds would give 1.2, but the value stops at 1 and the
        // right button hides. Holding left for 1 s then releasing gives 1 − 0.2 = 0.8, and the
        // extra second shows that release stops the scroll. RinghtButtonDown is the message name
        // as the object uses it.
        Run("load 1", "frames 1");
        Assert.False(Active("LeftButton"));
        Run("send ListManager RinghtButtonDown", "seconds 2");
        Assert.Equal(0.4f, Get<UIScrollBar>("ScrollBar").value, 2);
        Assert.True(Active("LeftButton") && Active("RightButton"));
        Run("seconds 4");
        Assert.Equal(1f, Get<UIScrollBar>("ScrollBar").value);
        Assert.False(Active("RightButton"));
        Run("send ListManager LeftButtonDown", "seconds 1", "send ListManager ButtonUp", "seconds 1");
        Assert.Equal(0.8f, Get<UIScrollBar>("ScrollBar").value, 2);
        // Two GoTitle presses give one more load of scene 0; the count of 2 includes Boot's own
        // load.
        Run("send ListManager GoTitle", "send ListManager GoTitle", "frames 1");
        Assert.Equal(2, Count("Loaded scene 0"));
    }

    [Fact] // 7
    public void DeckShowsOneCardADeckRow()
    {
        // Four deck rows give four cards, in this order, all under CardGrid. The label reads cards
        // over open slots, starting with 10 slots.
        Run("load deck");
        DinoDelete[] cards = UnityEngine.Object.FindObjectsOfType<DinoDelete>();
        Assert.Equal(new[] { "Tyrannosaurus", "Triceratops", "Stegosaurus", "Brachiosaurus" }, cards.Select(c => c.name));
        Assert.All(cards, c => Assert.Equal("CardGrid", c.transform.parent.name));
        Assert.Equal("DinoSprite4", Get<UI2DSprite>("Triceratops").sprite2D.name);
        Assert.Equal("4/10", Text("CardNumber"));
        Assert.Contains("Deck card 6 : Brachiosaurus", output.ToString());
        Assert.Equal("English", Get<UILabel>("CardNumber").trueTypeFont.name);
    }

    [Fact] // 8
    public void AddedSlotsAreKept()
    {
        // AddOpenslot raises the limit from 10 to 15. The value still reads 15 after another Boot
        // and reload, so it is stored in the database.
        Run("load deck", "send DeckManager AddOpenslot");
        Assert.Equal("4/15", Text("CardNumber"));
        Program.Boot();
        Run("load deck");
        Assert.Equal("4/15", Text("CardNumber"));
    }

    [Fact] // 9
    public void DroppedCardLeavesTheDeck()
    {
        // Touching DeletePlace destroys the card and lowers the count to 3. Both results hold
        // after a reboot, so the row is removed from storage.
        Run("load deck", "enter Triceratops DeletePlace");
        Assert.Null(GameObject.Find("Triceratops"));
        Assert.Equal("3/10", Text("CardNumber"));
        Program.Boot();
        Run("load deck");
        Assert.Null(GameObject.Find("Triceratops"));
        Assert.Equal("3/10", Text("CardNumber"));
    }

    [Fact]
    public void DeletingTheLastCardLeavesAnEmptyDeck()
    {
        // Deleting all four cards stores an empty deck. Reloading it creates no cards and the
        // label shows 0/10.
        Run("load deck");
        foreach (string card in new[] { "Tyrannosaurus", "Triceratops", "Stegosaurus", "Brachiosaurus" }) Run("enter " + card + " DeletePlace");
        Assert.Equal("0/10", Text("CardNumber"));
        Program.Boot();
        Run("load deck");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<DinoDelete>());
        Assert.Equal("0/10", Text("CardNumber"));
    }

    [Fact] // 10
    public void SlotButtonsStorePressAndRelease()
    {
        // The press on Slot2 and the release on Slot4 store their x values separately, and the
        // pressed position is logged as a vector.
        Run("load deck", "send Slot2 Mouse_Press", "send Slot4 Mouse_Release");
        Assert.Equal(2, Get<Sorting>("DeckManager").NowPosition.x);
        Assert.Equal(4, Get<Sorting>("DeckManager").releasePosition.x);
        Assert.Contains("(2.00, 0.00, 0.00)", output.ToString());
    }

    [Fact] // 11
    public void SlotSortLogsItsFirstStayOnly()
    {
        // Two stays produce the "enter Slot1" log only once. Afterwards Slot1 has no
        // DeckObject_sort, so GetComponent returns null: the component is gone after its first
        // stay.
        Run("load deck", "stay Slot1 DeletePlace", "stay Slot1 DeletePlace");
        Assert.Equal(1, Count("enter\nSlot1\n"));
        Assert.Null(Get<DeckObject_sort>("Slot1"));
    }

    [Fact] // 12
    public void DeckGoTitleLoadsOnceWithTheLoadingScreen()
    {
        // The second GoTitle press is ignored: scene 0 loads once beyond Boot's load, with the
        // loading screen shown.
        Run("load deck", "send DeckManager GoTitle", "send DeckManager GoTitle", "frames 1");
        Assert.Equal(2, Count("Loaded scene 0"));
        Assert.True(LoadingScreen.instance.Display);
    }

    [Fact] // 13
    public void StageStartFillsTheFactsAndShowsOneEnemy()
    {
        // The fact labels keep a trailing space after the unit. Exactly one of the two enemies is
        // active, and only the arrow on its side shows. Replay reloads scene 3 once, without the
        // loading screen.
        int side = Stage(3, "enemy");
        Assert.Equal("Name : Tyrannosaurus", Text("InfoNameText"));
        Assert.Equal("Period : Late Cretaceous", Text("InfoAgeText"));
        Assert.Equal("Feature : Huge jaws with a crushing bite", Text("InfoFeatureText"));
        Assert.Equal("Height : 4 m ", Text("HeightText"));
        Assert.Equal("Weight : 7000 kg ", Text("WeightText"));
        Assert.False(Active("enemy" + (3 - side)));
        Assert.True(Active(side == 1 ? "LeftArrow" : "RightArrow"));
        Assert.False(Active(side == 1 ? "RightArrow" : "LeftArrow"));
        Run("send Manager Replay", "frames 1");
        Assert.Equal(2, Count("Loaded scene 3"));
        Assert.False(LoadingScreen.instance.Display);
    }

    [Fact] // 14
    public void DinoMovesWhileHeldTowardCentreInTheAttackAreaAndNeverPastTheBorders()
    {
        // Holding for 1 s then releasing moves the dino to x = −0.3, with the camera following.
        // After contact, LeftMove does nothing, while RightMove moves it back toward x = 0. After
        // exit, holding for 30 s carries it right until it stops at 5.8, with the camera stopped
        // at 5 and the x scale flipped negative.
        int side = Stage(3, "enemy");
        Run("send Manager MouseDown", "seconds 1", "send Manager MouseUp", "seconds 1");
        Assert.Equal(-0.3f, Position("Dino").x, 2);
        Assert.Equal(-0.3f, Position("MainCamera").x, 2);
        float held = Position("Dino").x;
        Run("enter Dino Enemy" + side, "send Manager LeftMove");
        Assert.Equal(held, Position("Dino").x);
        Run("send Manager RightMove");
        Assert.True(Position("Dino").x > held);
        Run("exit Dino Enemy" + side, "send Manager MouseDown", "seconds 30");
        Assert.True(Get("Dino").transform.localScale.x < 0);
        Assert.Equal(5.8f, Position("Dino").x, 1);
        Assert.Equal(5f, Position("MainCamera").x, 1);
    }

    [Fact] // 15
    public void EnemyContactOpensTheAttackArea()
    {
        // Contact sets AttackArea, plays the tint forward and hides both arrows. Exit clears the
        // flag and plays the tint in reverse.
        int side = Stage(3, "enemy");
        Game_Manager game = Get<Game_Manager>("Manager");
        Run("enter Dino Enemy" + side);
        Assert.True(game.AttackArea);
        Assert.Equal("forward", Get<TweenColor>("AttackTint").played);
        Assert.False(Active("LeftArrow") || Active("RightArrow"));
        Run("exit Dino Enemy" + side);
        Assert.False(game.AttackArea);
        Assert.Equal("reverse", Get<TweenColor>("AttackTint").played);
    }

    [Fact]
    public void MeatOpensTheAttackAreaInStageTwoOnly()
    {
        // Level 4 opens the attack area on meat contact; level 5 ignores the same contact.
        int side = Stage(4, "Tree");
        Run("enter Dino Meat" + side);
        Assert.True(Get<Game_Manager>("Manager").AttackArea);
        side = Stage(5, "flyEnemy");
        Run("enter Dino Meat" + side);
        Assert.False(Get<Game_Manager>("Manager").AttackArea);
    }

    [Fact] // 16
    public void AttackRoarsOutsideTheAreaAndFightsInsideIt()
    {
        // Out of range, Attack only plays the roar sequence shown in the log. In range it hides
        // UIRoot for the fight. After 12 s the enemy is replaced by its dead body and meat, with
        // the death clip played only once.
        int side = Stage(3, "enemy");
        Run("send Dino Attack");
        Assert.Contains("Dino FSM: AttackEvent\nDino plays Roar\nKnight FSM: AttackEvent\n", output.ToString());
        Approach(side);
        Run("send Dino Attack", "frames 1");
        Assert.False(Get<Game_Manager>("Manager").UIRoot.activeSelf);
        Run("seconds 12", "send Dino Guard", "send Dino Eat");
        Assert.False(Active("Enemy" + side));
        Assert.True(Active("Dead" + side) && Active("Meat" + side));
        Assert.Equal(1, Count("Enemy" + side + " plays EnemyDead"));
        Assert.Equal(2, Count("Dino FSM: GuardEvent"));
        Assert.Contains("Dino FSM: EatEvent", output.ToString());
    }

    [Fact] // 17
    public void AttackContactLowersTheHealthBar()
    {
        // Entering the attack leaves the bar at 8 and shows the hit effect. Exiting takes one more
        // point and hides it. Level 5's enemy ends at the same 7.
        int side = Stage(3, "enemy");
        Run("enter Attack Enemy" + side);
        Assert.Equal(8, Get<EnergyBar>("Bar" + side).valueCurrent);
        Assert.True(Active("Hit" + side));
        Run("exit Attack Enemy" + side);
        Assert.Equal(7, Get<EnergyBar>("Bar" + side).valueCurrent);
        Assert.False(Active("Hit" + side));
        side = Stage(5, "flyEnemy");
        Run("enter Attack Enemy" + side, "exit Attack Enemy" + side);
        Assert.Equal(7, Get<EnergyBar>("Bar" + side).valueCurrent);
    }

    [Fact]
    public void TreeFallsAndWaterEnemyDrowns()
    {
        // After two stays and 1 s, the meat is partway down, between −0.39 and −0.01. Two seconds
        // later the tree is hidden, the meat rests at −0.4 with its collider on, and the effect
        // shows. The water splash appears only between 1 s and 3 s.
        int side = Stage(4, "Tree");
        Run("stay Attack Enemy" + side, "stay Attack Enemy" + side, "seconds 1");
        Assert.InRange(Position("Meat" + side).y, -0.39f, -0.01f);
        Run("seconds 2");
        Assert.False(Active("Enemy" + side));
        Assert.True(Active("TreeEffect" + side) && Get<BoxCollider>("Meat" + side).enabled);
        Assert.Equal(-0.4f, Position("Meat" + side).y, 3);
        side = Stage(6, "waterEnemy");
        Run("stay Attack Enemy" + side, "seconds 1");
        Assert.False(Active("Splash" + side));
        Run("seconds 2");
        Assert.True(Active("Splash" + side) && Active("Ripple" + side) && Active("Meat" + side));
        Assert.False(Active("Enemy" + side));
    }

    [Fact]
    public void DeathRoutinesEndAsWritten()
    {
        // Each death routine has finished within 2.1 s. The fly enemy ends at local y = −1.5 and
        // the water enemy at local x = 2, with both HP bars hidden.
        int side = Stage(3, "enemy");
        Run("send Enemy" + side + " Dead", "seconds 2.1");
        Assert.False(Active("HPBar" + side) || Active("Enemy" + side));
        Assert.True(Active("Dead" + side) && Active("Meat" + side));
        side = Stage(5, "flyEnemy");
        Run("send Enemy" + side + " FlyEnemyDead", "seconds 2.1");
        Assert.False(Active("HPBar" + side) || Active("Enemy" + side));
        Assert.True(Get<BoxCollider>("Meat" + side).enabled);
        Assert.Equal(-1.5f, Get("Enemy" + side).transform.localPosition.y, 2);
        side = Stage(6, "waterEnemy");
        Run("send Enemy" + side + " FlyEnemyAway", "seconds 2.1");
        Assert.Contains("Enemy" + side + " FSM: EnemyAway", output.ToString());
        Assert.False(Active("HPBar" + side) || Active("Enemy" + side));
        Assert.Equal(2f, Get("Enemy" + side).transform.localPosition.x, 2);
    }

    [Theory] // 18
    [InlineData(true, "en_US.UTF-8", "English")]
    [InlineData(false, "ja_JP.UTF-8", "Japanese")]
    public void SecondKillClearsTheStage(bool rightFirst, string lang, string language)
    {
        // LANG is set without another Boot, yet the clear effect's name still follows it. The
        // first kill leaves the other enemy and its arrow active. The second kill clears the stage
        // and, after 2.5 s, puts the dino back at x = −1 facing right, with all control buttons
        // hidden.
        Environment.SetEnvironmentVariable("LANG", lang);
        Stage(3, "enemy");
        Run("send Manager KillEnemy " + rightFirst);
        Assert.True(Active(rightFirst ? "enemy1" : "enemy2"));
        Assert.True(Active(rightFirst ? "LeftArrow" : "RightArrow"));
        Assert.False(Active(rightFirst ? "RightArrow" : "LeftArrow"));
        Run("send Manager KillEnemy " + !rightFirst);
        Assert.Contains("Knight FSM: KnightClear", output.ToString());
        Assert.False(Active("LeftArrow") || Active("RightArrow"));
        Run("seconds 1");
        Assert.NotNull(GameObject.Find("ClearEffect_" + language + "(Clone)"));
        Run("seconds 1.5");
        Assert.Equal(-1f, Position("Dino").x);
        Assert.True(Get("Dino").transform.localScale.x > 0);
        Assert.False(Active("AttackButton") || Active("MoveButton") || Active("MenuButton") || Active("AutoButton"));
        Assert.Equal("forward", Get<TweenPosition>("InfoBottom").played);
    }

    [Fact] // 19
    public void AutoFightsOnceThenWaitsAndWalksOn()
    {
        int side = Stage(3, "enemy");
        // Auto hides the buttons and walks the dino 0.3 toward the enemy's side. It fights once
        // over 12 s. After xFightScene and a 1.5 s wait, the dino moves again within the next
        // second. xAuto restores the buttons and hides AutoCancel.
        Run("send Manager Auto", "seconds 1");
        Assert.False(Active("AttackButton") || Active("AutoButton"));
        Assert.Equal(side == 1 ? -0.3f : 0.3f, Position("Dino").x, 1);
        Run("enter Dino Enemy" + side, "frames 2");
        Assert.False(Active("LeftArrow") || Active("RightArrow"));
        Run("seconds 12");
        Assert.Equal(1, Count("Enemy" + side + " plays EnemyDead"));
        Run("send Manager xFightScene", "seconds 1.5");
        float waited = Position("Dino").x;
        Run("seconds 1");
        Assert.NotEqual(waited, Position("Dino").x);
        Run("send Manager xAuto");
        Assert.True(Active("AttackButton") && Active("AutoButton") && !Active("AutoCancel"));
    }

    [Fact] // 20
    public void PauseHoldsMovesAndFights()
    {
        int side = Stage(3, "enemy");
        // While paused, holding does not move the dino, and the menu slides in over hidden
        // controls. A fight started before pausing is still going after 20 s. Once resumed, it
        // finishes within 12 s.
        Run("send Manager StopButton", "send Manager MouseDown", "seconds 1", "send Manager MouseUp");
        Assert.Equal(0f, Position("Dino").x);
        Assert.Equal("forward", Get<TweenPosition>("Menu").played);
        Assert.False(Active("Controls"));
        Run("send Manager Resume", "frames 1");
        Approach(side);
        Run("send Dino Attack", "frames 1", "send Manager StopButton", "seconds 20");
        Assert.True(Active("Enemy" + side));
        Run("send Manager Resume", "seconds 12");
        Assert.False(Active("Enemy" + side));
        Assert.Equal("reverse", Get<TweenPosition>("Menu").played);
        Assert.True(Active("Controls"));
    }

    [Fact] // 21
    public void StageButtonsLoadOnce()
    {
        // Each pair is a button message and the scene name it must load. A double press adds
        // exactly one load. Time.timeScale is back at 1 afterwards, even though every press came
        // after StopButton.
        foreach (string[] press in new[] { new[] { "Replay", "Tyrannosaurus" }, new[] { "GoList", "page" }, new[] { "DeckOpen", "page" }, new[] { "intro", "Intro" } })
        {
            Run("load 3", "send Manager StopButton");
            int loads = Count("Loaded scene");
            Run("send Manager " + press[0], "send Manager " + press[0], "frames 1");
            Assert.Equal(press[1], Application.loadedLevelName);
            Assert.Equal(loads + 1, Count("Loaded scene"));
        }
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PopUpArrowsAndStageNumber()
    {
        Stage(3, "enemy");
        Get("PopUp").SetActive(true);
        Run("send Manager ConfPopUp");
        Assert.False(Active("PopUp"));
        // Control_Arrow codes map to arrow states: 1 shows both arrows, 2 shows only the right, 3
        // shows only the left, and 4 shows neither.
        foreach (int[] arrows in new[] { new[] { 1, 1, 1 }, new[] { 2, 0, 1 }, new[] { 3, 1, 0 }, new[] { 4, 0, 0 } })
        {
            Run("send Manager Control_Arrow " + arrows[0]);
            Assert.Equal(new[] { arrows[1] == 1, arrows[2] == 1 }, new[] { Active("LeftArrow"), Active("RightArrow") });
        }
        // The logged stage number stops rising at 2 and stops falling at 0, giving the sequence 2,
        // 2, 1, 0, 0.
        Run("send Manager NextStage", "send Manager NextStage", "send Manager BeforeStage", "send Manager BeforeStage", "send Manager BeforeStage");
        Assert.EndsWith(":=2\n스테이지 번호는 :=2\n스테이지 번호는 :=1\n스테이지 번호는 :=0\n스테이지 번호는 :=0\n", output.ToString());
    }

    [Fact] // 22
    public void EnemyDetectSeesCollidersWithinOneUnit()
    {
        // At the start nothing is detected. At x = ±1.6 on the enemy's side EnemyDetect returns
        // true, and at the mirrored point on the other side it returns false.
        int side = Stage(3, "enemy");
        Character dino = Get<Character>("Dino");
        Assert.False(dino.EnemyDetect());
        Get("Dino").transform.position = new Vector3(side == 1 ? -1.6f : 1.6f, 0, 0);
        Assert.True(dino.EnemyDetect());
        Get("Dino").transform.position = new Vector3(side == 1 ? 1.6f : -1.6f, 0, 0);
        Assert.False(dino.EnemyDetect());
    }
}
