/*
 * Builds each scene in code: Register pairs every scene name with a builder method, and
 * Engine.Load runs that method when the scene loads, before any Awake. The arrays at the top hold
 * one value per soldier kind. They are all read with the kind index, which also picks the
 * component in Kind. Level lays out a battle through the small builders at the end: a camera, a
 * game manager with its UI, and soldier prefabs sharing one bullet prefab. It also builds three
 * trenches, the win and loss checks, an enemy maker and two letters.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The game's scenes in build order, each built from the game's own components with the values its scene file would hold.
public static class Scenes
{
    const int PlayerLayer = 8, EnemyLayer = 9, TrenchLayer = 10, StopLineLayer = 11;
    /// <summary>
    /// Kind numbers 0 to 5 index all six arrays here, so they must keep one length and order. For
    /// example, kind 4, Tank, costs 80 and has 150 hp, 10 damage, speed 1 and cool-down 1.5.
    /// </summary>
    static readonly string[] KindNames = { "Rifleman", "Grenadier", "Flamethrower", "ArmouredCar", "Tank", "Turkey" };
    static readonly string[] GunNames = { "Rifle", "Grenades", "FlameThrower", "MachineGun", "Cannon", "Musket" };
    static readonly int[] Prices = { 10, 20, 30, 50, 80, 15 };
    static readonly float[] Hps = { 20, 25, 30, 80, 150, 25 }, Damages = { 5, 4, 0, 6, 10, 6 };
    static readonly float[] Speeds = { 2, 2, 1.5f, 2.5f, 1, 2.5f }, CoolDowns = { 1, 1, 0.1f, 0.5f, 1.5f, 1 };

    /// <summary>
    /// Registration order is the build index that SceneManager.LoadScene(int) uses: 0 is Start, 1
    /// is Battles, 2 to 6 are the UK levels and 7 to 11 the Russian ones. AddScene ignores a
    /// repeated name.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Start", StartMenu);
        Engine.AddScene("Battles", BattleMap);
        foreach (var campaign in new[] { "UK", "Russian" })
            for (int level = 1; level <= 5; level++) Engine.AddScene($"{campaign} - Level{level}", Level);
    }

    static void StartMenu()
    {
        var menu = Make("Menu").AddComponent<start>();
        menu.Tips = Panel("TipsPanel", "Buy soldiers with the number keys, click a trench and press E or Q then a number to send them forward or back. Reach the enemy's end of the field to win.");
        // Back starts inactive, so Find and Look skip it until it is shown.
        menu.button1 = MakeButton("Start", menu.load_Scene).gameObject;
        menu.button2 = MakeButton("Tips", menu.setTips).gameObject;
        menu.buttonback = MakeButton("Back", menu.Back, active: false).gameObject;
    }

    static void BattleMap()
    {
        var map = Make("BattleMap").AddComponent<SetScene>();
        map.UK = Make("UK");
        map.Russian = Make("Russian");
        for (int level = 1; level <= 5; level++)
        {
            // Every UK button calls the same handler whatever its level number, and so does every
            // Russian one; all of them start inactive.
            MakeButton("UK" + level, map.Load_Scene_UK, map.UK.transform, false);
            MakeButton("Russian" + level, map.Load_Scene_Russian, map.Russian.transform, false);
        }
        map.Final = MakeButton("Final", null, active: false).gameObject;
    }

    // Every level: trenches from west to east, the player's spawn in the west, the enemy's in the east.
    static void Level()
    {
        var camera = Make("Main Camera", z: -10);
        // MainCamera is the tag Unity's Camera.main looks for, and Look uses Camera.main for
        // screen positions.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var target = Make("CameraTarget").AddComponent<MouseTarget>();
        target.virtualCamera = Make("VirtualCamera").AddComponent<CinemachineVirtualCamera>();

        var game = Make("GameManager").AddComponent<MouseCheck>();
        game.layers = new[] { TrenchLayer };
        game.Money = 50;
        game.AddMoney = 10;
        game.AddMoneyWaitTime = 1;
        game.priceList = new List<int>();
        game.text = new List<string>();
        game.makePoint = Make("PlayerSpawn", x: -16).transform;
        game.MoneyText = Label("MoneyText", "");
        game.CheckText = Label("CheckText", "Choose:Null");
        game.Tips = Label("Tips", "");
        game.Condition = Label("Condition", "");
        game.Pause = Panel("Pause", "Paused: click to go on, Escape to leave");
        game.Victory = Panel("Victory", "Victory! Click to go on");
        game.Lost = Panel("Lost", "Lost! Click to go on");
        game.ImageCanvas = Make("ImageCanvas");
        game.PrideCanvas = Make("PrideCanvas");
        game.NumCanvas = Make("NumCanvas");
        // There are six slots, one per kind. The images start fully transparent and the price and
        // key labels at alpha 0, so Look shows none of them.
        for (int i = 1; i <= 6; i++)
        {
            Make("Image" + i, game.ImageCanvas.transform).AddComponent<Image>().color = new Color(1, 1, 1, 0);
            Label("Price" + i, "", game.PrideCanvas.transform, 0);
            Label("Key" + i, i.ToString(), game.NumCanvas.transform, 0);
        }

        // One bullet prefab is shared by every soldier kind, player and enemy, so it must exist
        // before Kind runs.
        var bullet = Make("Bullet");
        bullet.AddComponent<SpriteRenderer>().sprite = Art("Bullet");
        bullet.AddComponent<zidan>();
        Engine.Prefab(bullet);
        game.SoliderAll = new GameObject[KindNames.Length];
        for (int kind = 0; kind < KindNames.Length; kind++) game.SoliderAll[kind] = Kind(kind, false, bullet);

        for (int i = 1; i <= 3; i++)
        {
            // Trenches stand at x = -8, 0 and 8, with the player spawn at -16 and the enemy maker
            // at 18.
            float x = 8 * i - 16;
            var trench = Make("Trench" + i, x: x);
            trench.layer = TrenchLayer;
            trench.tag = "Trenches";
            Box(trench, 1.5f, 11);
            // The stop line sits on its trench's x, on layer 11, the layer every soldier's mask
            // holds.
            var line = Make("StopLine", trench.transform, x);
            line.layer = StopLineLayer;
            line.tag = "StopLine";
            Box(line, 0.4f, 11);
            Make("Highlight", trench.transform, x, active: false).AddComponent<SpriteRenderer>().sprite = Art("Highlight");
        }
        // CheckWin at x 26 gets the player bit, 256; CheckLost at x -20 gets a 1 by 25 box and the
        // enemy bit, 512.
        Make("CheckWin", x: 26).AddComponent<CheckWin>().Player = 1 << PlayerLayer;
        var lost = Make("CheckLost", x: -20);
        Box(lost, 1, 25);
        lost.AddComponent<CheckLost>().Enemy = 1 << EnemyLayer;
        var maker = Make("EnemyMaker", x: 18).AddComponent<EnemyMaker>();
        maker.makePoint = maker.transform;
        // Enemies come only in kinds 0 to 2. Each Kind call builds fresh prefabs, so these are
        // separate from the player ones.
        maker.EnemyList = new[] { Kind(0, true, bullet), Kind(1, true, bullet), Kind(2, true, bullet) };
        maker.gameObjects = new List<GameObject>();
        maker.GoSolider = new List<GameObject>();

        var tips = Make("Tipsletter").AddComponent<Tipsletter>();
        tips.letter = LetterPanel("TipsLetter", "TipsOk", "TipsClose");
        tips.WaitTime = 1;
        tips.pathText = "Letters/Tips.txt";
        var reinforcements = Make("SoliderLetter").AddComponent<SoliderLetter>();
        reinforcements.letter = LetterPanel("ReinforcementLetter", "Accept", "Decline");
        reinforcements.mouseCheck = game.gameObject;
        reinforcements.WaitTime = 15;
        reinforcements.pathText = "Letters/Reinforcements.txt";
        reinforcements.soliders = new[] { 0, 0, 1 };
    }

    // A soldier prefab: body (child 0), gun (child 1) with its price, the animator's Walk default and death clip event.
    static GameObject Kind(int kind, bool enemy, GameObject bullet)
    {
        var g = Make((enemy ? "Enemy" : "") + KindNames[kind]);
        g.layer = enemy ? EnemyLayer : PlayerLayer;
        g.tag = enemy ? "Enemy" : "Player";
        Box(g, 0.6f, 1.2f);
        var animator = g.AddComponent<Animator>();
        animator.SetBool("Walk", true);
        animator.eventState = "Die";
        animator.eventFunction = "destroy";
        animator.eventTime = 1;
        g.AddComponent<AudioSource>();
        Soldier soldier = kind switch
        {
            0 => g.AddComponent<RussianSolider>(),
            1 => g.AddComponent<Stormtrooper>(),
            2 => g.AddComponent<RussianSolider4>(),
            3 => g.AddComponent<Solider5>(),
            4 => g.AddComponent<Tank>(),
            _ => g.AddComponent<TurkeySolider>(),
        };
        // Body is made before Gun, so they are children 0 and 1 in that order; swapping the two
        // lines changes what GetChild returns.
        Make("Body", g.transform).AddComponent<SpriteRenderer>().sprite = Art(KindNames[kind]);
        var gun = Make("Gun", g.transform);
        gun.AddComponent<SpriteRenderer>().sprite = Art(GunNames[kind]);
        gun.AddComponent<Guns>().Price = Prices[kind];
        soldier.gun = gun;
        soldier.zidan = bullet;
        soldier.hp = soldier.MaxHp = Hps[kind];
        soldier.damage = Damages[kind];
        soldier.walkSpeed = Speeds[kind];
        soldier.coolDown = CoolDowns[kind];
        soldier.Boxsize = new Vector2(4.5f, 11);
        // mask is the stop-line bit, 2048. EnemyMask is the other side's bit: 512 for a player
        // soldier and 256 for an enemy.
        soldier.mask = 1 << StopLineLayer;
        soldier.EnemyMask = 1 << (enemy ? PlayerLayer : EnemyLayer);
        if (soldier is Stormtrooper grenadier)
        {
            // Each call builds a new grenade prefab carrying this soldier's EnemyMask, so player
            // and enemy grenadiers get separate prefabs with opposite masks.
            grenadier.Grenade = GrenadePrefab(soldier.EnemyMask);
            grenadier.CodeTimeGrenade = 3;
        }
        if (soldier is RussianSolider4 flamethrower)
        {
            flamethrower.Fire = FirePrefab(soldier.EnemyMask);
            flamethrower.FireRadiuSpeed = 13;
        }
        if (enemy) g.transform.localScale = new Vector3(-1, 1, 1);
        // The object is made a prefab only after its children exist, because Engine.Prefab takes
        // the children out of the live list too.
        Engine.Prefab(g);
        return g;
    }

    static GameObject GrenadePrefab(int mask)
    {
        var boom = Make("Boom");
        boom.AddComponent<SpriteRenderer>().sprite = Art("Boom");
        Engine.Prefab(boom);
        var g = Make("Grenade");
        g.AddComponent<SpriteRenderer>().sprite = Art("Grenade");
        var grenade = g.AddComponent<Grenade>();
        grenade.speed = 10;
        grenade.Boxsize = new Vector2(4, 2);
        grenade.BoomSize = new Vector2(5, 3);
        grenade.GrenadeDamage = 10;
        grenade.colliders = new Collider2D[5];
        grenade.mask = mask;
        grenade.Boom = boom;
        Engine.Prefab(g);
        return g;
    }

    static GameObject FirePrefab(int mask)
    {
        var g = Make("Fire");
        g.AddComponent<SpriteRenderer>().sprite = Art("Fire");
        var fire = g.AddComponent<Fire>();
        fire.FireSpeed = 5;
        fire.FireDamage = 0.1f;
        fire.BoomSize = new Vector2(1, 1);
        fire.colliders = new Collider2D[3];
        fire.mask = mask;
        Engine.Prefab(g);
        return g;
    }

    // A hidden letter panel: the Letter, its text, two flags and two buttons; the Letter's setup shows it.
    static GameObject LetterPanel(string name, string button1, string button2)
    {
        // The panel starts inactive, so the Letter on its child gets no Awake and no messages
        // until the panel is activated.
        var panel = Make(name, active: false);
        var letter = Make(name + "Paper", panel.transform).AddComponent<Letter>();
        letter.uiText = Label(name + "Text", "", panel.transform);
        letter.flag1 = Make(name + "Flag1", panel.transform).AddComponent<Image>();
        letter.flag2 = Make(name + "Flag2", panel.transform).AddComponent<Image>();
        letter.countryName = new[] { "UK", "Russia", "Germany", "Turkey" };
        // There is one texture per country, named and ordered as in countryName, so the same index
        // gives a country and its flag.
        letter.flags = System.Array.ConvertAll(letter.countryName, country => new Texture2D(1, 1) { name = country });
        letter.button1 = MakeButton(button1, null, panel.transform);
        letter.button2 = MakeButton(button2, null, panel.transform);
        return letter.gameObject;
    }

    /// <summary>
    /// The new object joins the live list at once. Its position is a world position set after the
    /// parent, so x is absolute, not relative to the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, 0, z);
        if (!active) g.SetActive(false);
        return g;
    }

    static Text Label(string name, string text, Transform parent = null, float alpha = 1)
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        label.color = new Color(1, 1, 1, alpha);
        return label;
    }

    static GameObject Panel(string name, string text)
    {
        var panel = Make(name, active: false);
        Label(name + "Text", text, panel.transform);
        return panel;
    }

    static Button MakeButton(string name, UnityAction click, Transform parent = null, bool active = true)
    {
        var button = Make(name, parent, active: active).AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// Each sprite is a 1 by 1 texture named for the art, and that name is what Look prints for an
    /// image.
    /// </summary>
    static Sprite Art(string name) => Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), Vector2.one * 0.5f);

    static void Box(GameObject g, float width, float height) => g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
}
