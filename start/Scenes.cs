// The game's scenes, built from code when they are loaded, with just the objects, names, children, tags and
// components that the scripts look up or take from the inspector; art, sound and fonts are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleSQL;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
    // One stage scene for each STAGE value, named after its dinosaur (an Info Name).
    static readonly string[] Stages = { "Tyrannosaurus", "Velociraptor", "Allosaurus", "Spinosaurus" };
    // Game_Manager's enemy fields, and the children of each enemy, by kind.
    static readonly string[] Groups = { null, "enemy", "Tree", "flyEnemy", "waterEnemy" };
    /// <summary>
    /// Parts[kind] lists the children made in each enemy group of that kind; index 0 is unused
    /// because stage kinds start at 1, like STAGE.
    /// </summary>
    static readonly string[][] Parts = { null, new[] { "Meat", "Enemy", "Hit", "HPBar", "Dead" }, new[] { "Enemy", "Meat", "TreeEffect" },
        new[] { "Shadow", "Enemy", "Meat", "Feather", "HPBar" }, new[] { "Enemy", "Meat", "Ripple", "Splash", "HPBar" } };

    /// <summary>
    /// The order gives the scene indices: Intro 0, page 1, deck 2, and the stages 3 to 6, so kind 1
    /// (Tyrannosaurus) lands at index 3.
    /// </summary>
    public static void Register()
    {
        // Cleared first, so a second call does not list each scene twice.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(new KeyValuePair<string, Action>("Intro", Intro));
        Engine.Scenes.Add(new KeyValuePair<string, Action>("page", Page));
        Engine.Scenes.Add(new KeyValuePair<string, Action>("deck", Deck));
        for (int kind = 1; kind <= Stages.Length; kind++)
        {
            // A copy for each pass: the lambda would otherwise capture the shared loop variable
            // and, when run after the loop, see 5 for every stage, past the end of Groups.
            int stage = kind;
            Engine.Scenes.Add(new KeyValuePair<string, Action>(Stages[kind - 1], () => Stage(stage)));
        }
    }

    /// <summary>
    /// Places the object at local x from its parent, or at world x where it has none, with y and z
    /// at 0. Inactive objects made here still join the engine's list, so Engine.Find sees them but
    /// GameObject.Find does not.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, 0, 0);
        go.SetActive(active);
        return go;
    }
    // A prefab: not in the scene, so Find does not see it until Instantiate copies it.
    static GameObject Prefab(GameObject go)
    {
        // With the whole tree out of the engine's list, frames give its scripts no Start or Update
        // and lookups miss it; copies made by Instantiate join the list through the GameObject
        // constructor.
        foreach (GameObject g in go.Tree()) Engine.objects.Remove(g);
        return go;
    }
    static T[] Assets<T>(IEnumerable<string> names) where T : Object, new()
    {
        // Blank assets that carry only a name, so the scripts and show have a name to print.
        return names.Select(n => new T { name = n }).ToArray();
    }

    static void Intro()
    {
        GameObject loading = Make("LoadingScreen");
        // LoadingScreen's Display works on child 0, so the overlay is made as the first child, and
        // it starts hidden.
        Make("LoadingOverlay", loading, active: false);
        loading.AddComponent<LoadingScreen>();
        Make("IntroMusic", tag: "IntroBGM").AddComponent<IntroMusic>();
        GameObject camera = Make("MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<BG_Camera>();
        GameObject ui = Make("IntroUI");
        GameObject title = Make("TitleTexture", ui);
        title.AddComponent<UITexture>();
        GameObject id = Make("IDtext", ui);
        id.AddComponent<UILabel>();
        GameObject manager = Make("Intro_Manager");
        manager.AddComponent<SimpleSQLManager>();
        // AddComponent runs Awake before these fields are set; they are in place by the first
        // frame's Start.
        Intro_Manager intro = manager.AddComponent<Intro_Manager>();
        intro.IntroUI = ui;
        intro.IDtext = id;
        intro.TitleTexture = title;
        intro.Titles = Assets<Texture>(new[] { "Title_Korean", "Title_English", "Title_Japanese", "Title_Chinese" });
    }

    static void Page()
    {
        Make("ScrollBar").AddComponent<UIScrollBar>();
        Make("LeftButton");
        Make("RightButton");
        Make("ListManager").AddComponent<ListManager>();
    }

    static void Deck()
    {
        GameObject grid = Make("CardGrid");
        GameObject number = Make("CardNumber");
        number.AddComponent<UILabel>();
        GameObject card = Make("CommonCard");
        card.AddComponent<UI2DSprite>();
        card.AddComponent<BoxCollider>();
        card.AddComponent<DinoDelete>();
        // The card stays out of the scene, so only copies made by Instantiate appear there.
        Prefab(card);
        // Five slots at x = 1 to 5, each with a collider that Physics.Raycast can hit, and
        // DeletePlace at x = -3.
        for (int i = 1; i <= 5; i++)
        {
            GameObject slot = Make("Slot" + i, x: i);
            slot.AddComponent<BoxCollider>();
            slot.AddComponent<Button>();
            slot.AddComponent<DeckObject_sort>();
        }
        Make("DeletePlace", x: -3).AddComponent<BoxCollider>();
        GameObject manager = Make("DeckManager");
        manager.AddComponent<SimpleSQLManager>();
        manager.AddComponent<Sorting>();
        DeckManager deck = manager.AddComponent<DeckManager>();
        deck.CommonCard = card;
        deck.CardGrid = grid;
        deck.CardNumber = number;
        // Seven sprites, named DinoSprite0 to DinoSprite6.
        deck.DinoSprites = Assets<Sprite>(Enumerable.Range(0, 7).Select(i => "DinoSprite" + i));
    }

    static void Stage(int kind)
    {
        GameObject ui = Make("UIRoot");
        Make("PopUp", ui);
        GameObject controls = Make("Controls", ui);
        GameObject attackButton = Make("AttackButton", controls);
        attackButton.AddComponent<TweenPosition>();
        Make("AttackTint", attackButton).AddComponent<TweenColor>();
        GameObject move = Make("MoveButton", controls);
        move.AddComponent<TweenPosition>();
        Make("RightMoveButton", move);
        Make("LeftMoveButton", move);
        foreach (string button in new[] { "AutoButton", "AutoCancel", "MenuButton" }) Make(button, controls).AddComponent<TweenPosition>();
        GameObject arrows = Make("EnemyArrow", ui);
        // Both arrows start hidden.
        Make("RightArrow", arrows, active: false);
        Make("LeftArrow", arrows, active: false);
        GameObject body = Make("Info", ui);
        body.AddComponent<TweenPosition>();
        GameObject facts = Make("InfoText", ui);
        facts.AddComponent<TweenPosition>();
        foreach (string label in new[] { "HeightText", "WeightText" }) Make(label, body).AddComponent<UILabel>();
        foreach (string label in new[] { "InfoNameText", "InfoAgeText", "InfoFeatureText" }) Make(label, facts).AddComponent<UILabel>();
        Make("InfoBottom", ui).AddComponent<TweenPosition>();
        Make("Menu", ui).AddComponent<TweenPosition>();
        Make("black", ui).AddComponent<TweenAlpha>();
        // The whole UI tree becomes a prefab handed to Game_Manager, so nothing under it can be
        // found until a copy is made.
        Prefab(ui);

        GameObject mainCamera = Make("MainCamera");
        mainCamera.transform.position = new Vector3(0, 1, -3);
        GameObject uiCamera = Make("UICamera");
        uiCamera.transform.position = new Vector3(0, 0, -10);
        GameObject borders = Make("Borders");
        // The borders sit at x = -6 and 6, the enemy groups at -3 and 3 and the dinosaur at 0.
        Make("LeftBorder", borders, -6);
        Make("RightBorder", borders, 6);

        GameObject dino = Make("Dino", tag: "Player");
        dino.AddComponent<BoxCollider>();
        dino.AddComponent<PlayMakerFSM>();
        dino.AddComponent<AudioSource>();
        GameObject attack = Make("Attack", dino, tag: "Attack");
        attack.AddComponent<BoxCollider>();
        Character character = dino.AddComponent<Character>();
        character.AttackObj = attack;
        character.RoarSound = new AudioClip { name = "Roar" };
        // Only stages 1 and 2 get a Knight; for kinds 3 and 4 Character.Knight stays unset.
        if (kind <= 2)
        {
            character.Knight = Make("Knight", x: 1);
            character.Knight.AddComponent<PlayMakerFSM>();
        }

        GameObject manager = Make("Manager");
        manager.AddComponent<SimpleSQLManager>();
        Game_Manager game = manager.AddComponent<Game_Manager>();
        // The stage number, 1 to 4, the same values as STAGE.
        game.isMeatDino = kind;
        game.UIRootPrefab = ui;
        game.MainCamera = mainCamera;
        game.UICamera = uiCamera;
        game.Dino = dino;
        game.clearPosition = new Vector3(-1, 0, 0);
        // One clear effect prefab per language, in the order Korean, English, Japanese, Chinese.
        game.clearEffect = new[] { "Korean", "English", "Japanese", "Chinese" }.Select(l => Prefab(Make("ClearEffect_" + l))).ToArray();
        // Sets the fields named Groups[kind] plus the side by reflection: for kind 3 these are
        // flyEnemy1 and flyEnemy2. Where GetField finds no such public field it returns null, and
        // the SetValue call throws.
        for (int side = 1; side <= 2; side++)
            typeof(Game_Manager).GetField(Groups[kind] + side).SetValue(game, Enemies(kind, side));
    }

    // An enemy group, left of the dinosaur (side 1) or right of it (side 2), shown by Game_Manager.
    static GameObject Enemies(int kind, int side)
    {
        // The group starts inactive, so its scripts get neither Start nor Update until it is
        // activated.
        GameObject group = Make(Groups[kind] + side, x: side == 1 ? -3 : 3, active: false);
        foreach (string part in Parts[kind])
        {
            bool meat = part == "Meat", enemy = part == "Enemy";
            // Only Enemy, HPBar and, for kinds 2 and 3, Meat start active, and only Meat and Enemy
            // carry a tag of their own name. Example: kind 2, side 1 gives Enemy1 and Meat1 active
            // and TreeEffect1 inactive and untagged.
            GameObject go = Make(part + side, group, active: enemy || part == "HPBar" || (meat && (kind == 2 || kind == 3)), tag: meat || enemy ? part : "Untagged");
            // Meat's collider starts off, so Physics.Raycast passes over it.
            if (meat) go.AddComponent<BoxCollider>().enabled = false;
            if (part == "HPBar") Make("Bar" + side, go).AddComponent<EnergyBar>().valueCurrent = 10;
            if (!enemy) continue;
            go.AddComponent<BoxCollider>();
            go.AddComponent<PlayMakerFSM>();
            go.AddComponent<AudioSource>();
            go.AddComponent<TweenPosition>();
            go.AddComponent<TweenRotation>();
            Enemy script = go.AddComponent<Enemy>();
            script.enemyRoarSound = new AudioClip { name = "EnemyRoar" };
            script.enemyDeadSound = new AudioClip { name = "EnemyDead" };
            // Each enemy gets a Body child holding Head and Chest, each name ending in the side
            // number.
            GameObject parts = Make("Body" + side, go);
            Make("Head" + side, parts);
            Make("Chest" + side, parts);
        }
        return group;
    }
}
