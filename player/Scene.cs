// The game's scene and prefabs as Unity's player would load them, built by hand: blank
// placeholders carrying the game's own components and the inspector values its scripts read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the hand-built scene for one launch: `Launch` resets the game's statics and builds
/// everything, and `Build` wires the interface and managers before `Prefabs` fills the
/// `PrefabManager`. `holder`, `buttonRow` and `initialStatics` are the only state kept here between
/// calls.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Default parent for every object made by `Prefab`. `Build` points it at the inactive
    /// "prefabs" object just before `Prefabs` runs. Until then it is null, and a prefab would land
    /// at the scene root instead.
    /// </summary>
    static Transform holder;
    /// <summary>
    /// Counts the buttons placed since the last `Launch`. `Button` turns it into a screen position,
    /// so resetting it keeps every launch's buttons at the same points.
    /// </summary>
    static int buttonRow;
    // The project's physics layers: bullets and explosion rings never meet.
    const int BulletLayer = 8, RingLayer = 9;

    /// <summary>
    /// Snapshot of every writable static field in the assembly that holds `game_init`, keyed by
    /// field. It is filled on the first `Launch` and reused by each later one; it stays null until
    /// then.
    /// </summary>
    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>A fresh launch: the game's statics as a new process has them, an empty engine, the scene built.</summary>
    public static void Launch()
    {
        // Only the first launch records the snapshot. Later launches restore from it, so statics
        // the game changed during one run start the next run at their recorded values.
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            // Open generic types are skipped because their static fields exist only per
            // constructed type and cannot be read through the open definition.
            foreach (Type type in typeof(game_init).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                // Forces the static constructor first, so the recorded value is what the type's
                // initializers produced, not an unset default.
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                // Constants have no storage to write and readonly statics cannot be reassigned
                // through `SetValue`, so only plain mutable statics are recorded.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    initialStatics[field] = field.GetValue(null);
            }
        }
        // Each array is put back as a fresh shallow copy, so writes into its slots during a run
        // leave the stored array unchanged for the next launch. Every other value is set back
        // exactly as recorded.
        foreach (KeyValuePair<FieldInfo, object> field in initialStatics)
            field.Key.SetValue(null, field.Value is Array array ? array.Clone() : field.Value);
        Host.Clear();
        // Back to the first slot, so `Button` gives row 0 to the first button built below.
        buttonRow = 0;
        Build();
    }

    /// <summary>
    /// `width` and `height` become the x and y scale, and z scale is always 1. The parent is set
    /// before `localPosition`, so x, y and z are relative to that parent. With no parent they are
    /// world coordinates at the root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, float width = 1, float height = 1)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localScale = new Vector3(width, height, 1);
        return g;
    }

    /// <summary>
    /// Thin wrapper that keeps the many component additions below short and generic.
    /// </summary>
    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

    /// <summary>
    /// Text holder: an empty object with a `Text` component, positioned at its parent's origin.
    /// </summary>
    static GameObject Label(string name, Transform parent)
    {
        GameObject g = Obj(name, parent);
        Add<Text>(g);
        return g;
    }

    /// <summary>
    /// Animated piece: an empty object with an `Animator`, at its parent's origin.
    /// </summary>
    static GameObject WithAnimator(string name, Transform parent)
    {
        GameObject g = Obj(name, parent);
        Add<Animator>(g);
        return g;
    }

    // Buttons stand in two columns at the screen's edges, each at its own point, in front of the play field.
    static GameObject Button(string name, Transform parent)
    {
        // Worked positions: row 0 goes to (-380, 600), row 1 to (380, 600), row 2 to (-380, 560)
        // and row 3 to (380, 560). Even rows take the left column and odd rows the right. The
        // integer `row / 2` drops by one every two buttons, lowering y by 40. z = -5 puts the
        // button between the camera at -10 and the play field at 0.
        int row = buttonRow++;
        GameObject g = Obj(name, parent, row % 2 == 0 ? -380 : 380, 600 - row / 2 * 40, -5, 30, 30);
        // Each button gets a 30×30 collider plus `UI_element`, `Animator` and `Renderer` on the
        // same object.
        Add<Collider>(g);
        Add<UI_element>(g);
        Add<Animator>(g);
        Add<Renderer>(g);
        return g;
    }

    static void Build()
    {
        // Player's tap and hold turn object positions into screen points through `Camera.main`.
        // This camera is made first and sits at z -10, behind everything placed at z 0 or -5.
        Obj("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
        // Uses the layer numbers that `Bullet` and `Ring` assign below.
        Physics.IgnoreLayerCollision(BulletLayer, RingLayer);

        // the interface
        GameObject canvas = Obj("canvasObj");
        // Empty object handed to `interface_controller` as `disabledObj`; nothing else here uses
        // it.
        GameObject disabled = Obj("disabledObj");
        // Menu root under the canvas. Main menu, vehicle select, dialog and options all hang under
        // it, and it is passed to the controller as `interfMM`.
        GameObject mm = Obj("interfMM", canvas.transform);

        GameObject mainMenu = Obj("main_menu", mm.transform);
        GameObject mainScreen = Obj("main_screen", mainMenu.transform);
        WithAnimator("logo_16bit", mainScreen.transform);
        WithAnimator("logo_tank", mainScreen.transform);
        GameObject optionList = WithAnimator("option_list", mainScreen.transform);
        Button("tch_startgame", optionList.transform);
        Label("txt_startgame", optionList.transform);
        Button("tch_options", optionList.transform);
        Label("txt_options", optionList.transform);
        WithAnimator("selection_cursor", mainScreen.transform);
        Button("options_icon", mainScreen.transform);
        Button("gpgs_achievements", mainMenu.transform);
        Button("gpgs_ratings", mainMenu.transform);

        GameObject stats = Obj("mission_stats", mainMenu.transform);
        WithAnimator("ms_back", stats.transform);
        Button("ms_ok_button", stats.transform);
        foreach (string label in new[] { "txt_ms_mission_stats", "txt_ms_scoressaved", "txt_ms_distance", "txt_ms_kills", "txt_ms_vehicles", "txt_ms_achievements", "txt_ms_score" })
            Label(label, stats.transform);
        // Six slots: indices 0 to 4 hold `statistics_number_1` to `_5` labels. Index 5 is
        // `record_mark`, which gets a `CanvasRenderer` instead of `Text`. The whole array becomes
        // `ic.statistics_numbers`.
        GameObject[] numbers = new GameObject[6];
        for (int i = 0; i < 5; i++) numbers[i] = Label("statistics_number_" + (i + 1), stats.transform);
        numbers[5] = Obj("record_mark", stats.transform);
        Add<CanvasRenderer>(numbers[5]);

        GameObject select = Obj("select_vehicle", mm.transform);
        Label("txt_select_vehicle", select.transform);
        WithAnimator("rollingVehicles", select.transform);
        foreach (string button in new[] { "sv_arrow_left", "sv_arrow_right", "sv_play_button", "sv_close", "vehicle_unlock_2", "vehicle_unlock_3" })
            Button(button, select.transform);
        Label("txt_play", select.transform);
        // One group per vehicle, numbered 1 to 3: a lives label, an "equals" mark and an "infinite
        // lives" mark.
        for (int i = 1; i < 4; i++)
        {
            Label("txt_vehicle_live_number_" + i, select.transform);
            Obj("equals_" + i, select.transform);
            Obj("infinite_lives_" + i, select.transform);
        }

        GameObject dialog = Obj("dialog_window", mm.transform);
        Label("txt_dialog", dialog.transform);
        Button("dialog_ok_button", dialog.transform);
        Button("dialog_close", dialog.transform);

        GameObject options = Obj("options", mm.transform);
        foreach (string button in new[] { "tch_sound", "tch_music", "tch_GPGS", "tch_language", "options_close" })
            Button(button, options.transform);
        foreach (string label in new[] { "txt_soundon", "txt_musicon", "txt_gpgson", "txt_language" })
            Label(label, options.transform);
        Obj("o_cursor", options.transform);

        // In-game elements hang directly under the canvas, not under `interfMM`, so they are
        // separate from the menu tree.
        Label("score", canvas.transform);
        Label("hi_score", canvas.transform);
        GameObject message = WithAnimator("ingame_message", canvas.transform);
        Label("ingame_message_text", message.transform);
        Button("pause_button", canvas.transform);
        GameObject pause = Obj("pause_dark", canvas.transform);
        Label("txt_pause", pause.transform);
        Button("tch_resumeGame", pause.transform);
        Button("tch_exitGame", pause.transform);
        GameObject xtra = Obj("xtra_progress", canvas.transform);
        GameObject fill = Obj("progress_fill", xtra.transform);
        GameObject xtraBlink = WithAnimator("xtra_progress_blink", xtra.transform);
        GameObject boss = Obj("boss_progress", canvas.transform);
        GameObject bossFill = Obj("boss_progress_fill", boss.transform);
        GameObject bossBlink = WithAnimator("boss_progress_blink", boss.transform);
        Label("txt_loading", canvas.transform);
        Label("debug_text", canvas.transform);

        // interface_controller before game_init, as Unity's script order runs them
        GameObject ui = Obj("interface");
        interface_controller ic = Add<interface_controller>(ui);
        // The inspector references are filled by hand from objects built above. Any of these left
        // unset would stay null in the controller.
        ic.canvasObj = canvas;
        ic.disabledObj = disabled;
        ic.interfMM = mm;
        ic.progress_fill = fill;
        ic.xtra_progress = xtra;
        ic.xtra_progress_blink = xtraBlink;
        ic.boss_progress = boss;
        ic.boss_progress_fill = bossFill;
        ic.boss_progress_blink = bossBlink;
        ic.statistics_numbers = numbers;
        // Eleven separate `AudioSource` components on the same object, one per controller field.
        // Each sound therefore has its own source and none share playback state.
        ic.damagedTank = Add<AudioSource>(ui);
        ic.achievementSound = Add<AudioSource>(ui);
        ic.specialReady = Add<AudioSource>(ui);
        ic.buttonPress = Add<AudioSource>(ui);
        ic.buttonPress_02 = Add<AudioSource>(ui);
        ic.buttonPressStart = Add<AudioSource>(ui);
        ic.pauseSound = Add<AudioSource>(ui);
        ic.missionOver = Add<AudioSource>(ui);
        ic.missionCompleted = Add<AudioSource>(ui);
        ic.musicBoss = Add<AudioSource>(ui);
        ic.musicIngame = Add<AudioSource>(ui);

        // One object carries the game's manager components together. `enviromentSettings` is
        // switched to `isBlood`, and the `PrefabManager` is kept for `Prefabs` to fill.
        GameObject managers = Obj("managers");
        Add<social>(managers);
        Add<billing>(managers);
        Add<score_base>(managers);
        Add<text_base>(managers);
        Add<enemyCreation>(managers);
        Add<controls>(managers);
        Add<fps>(managers);
        Add<serviceFunctions>(managers);
        Add<enviromentSettings>(managers).isBlood = true;
        PrefabManager pm = Add<PrefabManager>(managers);
        // Stands alone at the scene root with only an `Animator`.
        WithAnimator("panic_generator", null);

        GameObject root = Obj("root");
        game_init gi = Add<game_init>(root);
        // Five entries: indices 1 to 3 hold 60, 80 and 100, and both ends are 0. The boss types
        // built below are numbered 1 to 3.
        gi.maxBossProgress = new int[] { 0, 60, 80, 100, 0 };

        GameObject holding = Obj("prefabs");
        // Deactivated before any prefab is parented to it. Under Unity's rules its children are
        // then inactive in the hierarchy, so only instantiated copies run their scripts.
        holding.SetActive(false);
        // Must be set before `Prefabs(pm)`, because `Prefab` falls back to `holder` when no parent
        // is given.
        holder = holding.transform;
        Prefabs(pm);
    }

    /// <summary>
    /// With no parent the prefab goes under `holder`. z is always 0, and width and height become
    /// the x and y scale as in `Obj`.
    /// </summary>
    static GameObject Prefab(string name, float width = 1, float height = 1, Transform parent = null, float x = 0, float y = 0) =>
        Obj(name, parent ?? holder, x, y, 0, width, height);

    /// <summary>
    /// Adds a `Collider` and returns the same object, so calls can nest as in `Body(Prefab(...))`.
    /// </summary>
    static GameObject Body(GameObject g)
    {
        Add<Collider>(g);
        return g;
    }

    /// <summary>
    /// Copies the arguments into a new `main_parameters`. `appear` defaults to 1 and `cannonTarget`
    /// to false. Returning the component lets callers set extra flags on it.
    /// </summary>
    static main_parameters Params(GameObject g, int type, int hp, int score, int appear = 1, bool cannonTarget = false)
    {
        main_parameters m = Add<main_parameters>(g);
        m.type = type;
        m.hp = hp;
        m.scoreCount = score;
        m.randomAppearPoss = appear;
        m.isCannonTarget = cannonTarget;
        return m;
    }

    /// <summary>
    /// A prefab that removes itself after `seconds`. With `scrolls` it also gets `tireMarksMoving`,
    /// as decals and scenery below do.
    /// </summary>
    static GameObject Timed(string name, float seconds, bool scrolls = false)
    {
        GameObject g = Prefab(name);
        Add<destroyAfterTime>(g).timeBeforeDestroy = seconds;
        if (scrolls) Add<tireMarksMoving>(g);
        return g;
    }

    /// <summary>
    /// Pairs `destroyAnimation` with an `Animator` event named `destroyAfterPlay` at `seconds`.
    /// `small_explosion`, for example, fires it at 0.5.
    /// </summary>
    static GameObject Played(string name, float seconds)
    {
        GameObject g = Prefab(name);
        Add<destroyAnimation>(g);
        Add<Animator>(g).AddEvent(null, seconds, "destroyAfterPlay");
        return g;
    }

    /// <summary>
    /// An 8×8 body with a `Rigidbody` and `AudioSource`. Defaults are type 0, no fire and a 1.5 s
    /// lifetime. `cannonBullet`, for example, passes enemy, type 3 and a 0.1 s lifetime.
    /// </summary>
    static GameObject Bullet(string name, bool enemy, int type = 0, bool fire = false, float lifetime = 1.5f)
    {
        GameObject g = Body(Prefab(name, 8, 8));
        // Putting bullets on this layer is what makes the `IgnoreLayerCollision` call in `Build`
        // keep them from meeting explosion rings.
        g.layer = BulletLayer;
        bullet b = Add<bullet>(g);
        b.enemyBullet = enemy;
        b.bulletType = type;
        b.fireBullet = fire;
        b.lifetime = lifetime;
        Add<Rigidbody>(g);
        Add<AudioSource>(g);
        return g;
    }

    /// <summary>
    /// A 12×30 body with `Rigidbody`, `Animator` and `AudioSource`. With `parent` set it is built
    /// as a child, as for the rockets mounted on `missile_jeep` and `rocket_launcher`.
    /// </summary>
    static GameObject Rocket(string name, bool onStart, Transform parent = null)
    {
        GameObject g = Body(Prefab(name, 12, 30, parent));
        rocket r = Add<rocket>(g);
        r.launchOnStart = onStart;
        Add<Rigidbody>(g);
        Add<Animator>(g);
        Add<AudioSource>(g);
        return g;
    }

    /// <summary>
    /// A 150×150 body on the ring layer. `enemy` and `fire` set which side it belongs to and
    /// whether it burns.
    /// </summary>
    static GameObject Ring(string name, bool enemy, bool fire)
    {
        GameObject g = Body(Prefab(name, 150, 150));
        g.layer = RingLayer;
        explosion_ring e = Add<explosion_ring>(g);
        e.enemyExplosionRing = enemy;
        e.fireRing = fire;
        return g;
    }

    /// <summary>
    /// A 30×30 body with hp 1, score 20 and appear 5. The weapon point sits 15 below centre, and
    /// three separate sources hold the three death sounds.
    /// </summary>
    static GameObject Soldier(string name, int type, GameObject weapon)
    {
        GameObject g = Body(Prefab(name, 30, 30));
        Params(g, type, 1, 20, 5);
        soldier_behavior s = Add<soldier_behavior>(g);
        s.weapon = weapon;
        s.weapon_point = Prefab("weapon_point", 1, 1, g.transform, 0, -15);
        s.center = Prefab("center", 1, 1, g.transform);
        s.deathSimple = Add<AudioSource>(g);
        s.deathSquashed = Add<AudioSource>(g);
        s.deathFire = Add<AudioSource>(g);
        Add<Animator>(g);
        return g;
    }

    /// <summary>
    /// Builds a `machine_gun` child of `owner` with a weapon point 20 below. It returns the
    /// component so copters can set `activated` and `Boss` can take its `gameObject`.
    /// </summary>
    static enemyMachineGun Gun(GameObject owner, GameObject enemyBullet, GameObject shot)
    {
        GameObject g = Prefab("machine_gun", 1, 1, owner.transform);
        enemyMachineGun gun = Add<enemyMachineGun>(g);
        gun.weapon = enemyBullet;
        gun.weapon_point = Prefab("weapon_point", 1, 1, g.transform, 0, -20);
        gun.machineShot = shot;
        return gun;
    }

    // A vehicle that the cannon targets; it takes a side of the road on spawn.
    static GameObject Vehicle(string name, int type, bool blocksSide)
    {
        // A 70×100 body with hp 20, score 100 and appear 1, and it is marked as a cannon target.
        GameObject g = Body(Prefab(name, 70, 100));
        Params(g, type, 20, 100, 1, true);
        Add<selectSideOnInit>(g).blocksSide = blocksSide;
        Add<common_behavior>(g);
        Add<AudioSource>(g);
        return g;
    }

    /// <summary>
    /// The outer object only carries a `tireMarksMoving` with `isMoved` off. The 80×120 child body
    /// holds the parameters (hp 10, score 150) and the behaviour. `mine` is used only when
    /// `isBomber` is true, and `enemyBullet` and `shot` only when it is false.
    /// </summary>
    static GameObject Bomber(string name, int type, bool isBomber, GameObject mine, GameObject enemyBullet, GameObject shot)
    {
        GameObject g = Prefab(name);
        Add<tireMarksMoving>(g).isMoved = false;
        GameObject body = Body(Prefab("bomber_body", 80, 120, g.transform));
        Params(body, type, 10, 150);
        bomber_behavior b = Add<bomber_behavior>(body);
        b.isBomber = isBomber;
        if (isBomber) Add<layMines>(body).mine = mine;
        else Gun(body, enemyBullet, shot);
        // Two wheel markers under the body, at x -30 and 30, both 40 up.
        Add<tire_markings>(Prefab("wheels", 1, 1, body.transform, -30, 40));
        Add<tire_markings>(Prefab("wheels", 1, 1, body.transform, 30, 40));
        return g;
    }

    /// <summary>
    /// Built through `Timed`, so it lasts 10 s and scrolls. `Body` adds the collider and the scale
    /// is then raised from 1×1 to 40×40. Parameters are hp 100, score 0, appear 2. Only logs get
    /// `enviroment_active`.
    /// </summary>
    static GameObject Scenery(string name, int type, bool log = false)
    {
        GameObject g = Timed(name, 10, true);
        Body(g).transform.localScale = new Vector3(40, 40, 1);
        Params(g, type, 100, 0, 2);
        if (log) Add<enviroment_active>(g);
        return g;
    }

    /// <summary>
    /// A 40×40 body with hp 100, score 0 and appear 3, removed after 10 s. Unlike `Scenery`, it
    /// gets no `tireMarksMoving`.
    /// </summary>
    static GameObject Bush(string name, int type)
    {
        GameObject g = Body(Prefab(name, 40, 40));
        Params(g, type, 100, 0, 3);
        Add<bush_behavior>(g);
        Add<destroyAfterTime>(g).timeBeforeDestroy = 10;
        Add<AudioSource>(g);
        return g;
    }

    /// <summary>
    /// The player's vehicle, a 60×90 body. `napalmShot` may be null, and Jeep and Bradley pass
    /// null.
    /// </summary>
    static GameObject Tank(string name, GameObject bulletShot, GameObject napalmShot)
    {
        GameObject g = Body(Prefab(name, 60, 90));
        tank t = Add<tank>(g);
        Add<Animator>(g);
        Add<AudioSource>(g);
        t.slowSign = Prefab("slowSign", 1, 1, g.transform);
        // `Range(1, 3)` yields 1, 2 and 3, so the array holds `hp_icon_1` to `hp_icon_3` at
        // indices 0 to 2.
        t.hp_icon = Enumerable.Range(1, 3).Select(i => Prefab("hp_icon_" + i, 1, 1, g.transform)).ToArray();
        t.leftSpecialArrow = Prefab("left_special_arrow", 1, 1, g.transform, -40);
        Add<Animator>(t.leftSpecialArrow);
        t.rightSpecialArrow = Prefab("right_special_arrow", 1, 1, g.transform, 40);
        Add<Animator>(t.rightSpecialArrow);
        t.napalm = napalmShot;
        // The cannon sits at the body's centre with a barrel 20 below it. The machine gun sits 10
        // below the centre and its weapon point 25 below the gun.
        GameObject cannon = Prefab("cannon", 1, 1, g.transform);
        Add<tank_cannon>(cannon);
        Add<AudioSource>(cannon);
        Add<cannon_barrel>(Prefab("barrel", 1, 1, cannon.transform, 0, -20));
        GameObject gun = Prefab("machine_gun", 1, 1, g.transform, 0, -10);
        tank_machinegun mg = Add<tank_machinegun>(gun);
        mg.hold = 0.1f;
        mg.shot_fire = bulletShot;
        mg.weaponPoint = Prefab("weaponPoint", 1, 1, gun.transform, 0, -25);
        // The wheels are a separate 50×80 body, so they carry their own collider apart from the
        // hull's.
        Add<tankWheels>(Body(Prefab("wheels", 50, 80, g.transform)));
        return g;
    }

    static GameObject Boss(string name, int type, GameObject mine, GameObject enemyBullet, GameObject shot, GameObject cannonBullet)
    {
        // Boss types 1, 2 and 3 get parameter types 31, 32 and 33 from `30 + type`, with hp 1000
        // and score 0.
        GameObject g = Body(Prefab(name, 150, 100));
        boss b = Add<boss>(g);
        b.bossType = type;
        Add<tireMarksMoving>(g);
        Params(g, 30 + type, 1000, 0);
        Add<AudioSource>(g);
        // The `Animator` is added disabled. Only type 2 below fills it with events.
        Add<Animator>(g).enabled = false;
        foreach (bool left in new[] { true, false })
        {
            // Two 80×80 hands at x -140 and 140, both 30 down. Each lays the same `mine` and gets
            // stored as `leftHand` or `rightHand`.
            GameObject hand = Body(Prefab(left ? "left_hand" : "right_hand", 80, 80, g.transform, left ? -140 : 140, -30));
            bossHand h = Add<bossHand>(hand);
            h.isLeft = left;
            h.bar = Prefab("bar", 1, 1, hand.transform);
            Add<layMines>(hand).mine = mine;
            Add<Animator>(hand);
            Add<AudioSource>(hand);
            if (left) b.leftHand = hand; else b.rightHand = hand;
        }
        b.machineGun = Gun(g, enemyBullet, shot).gameObject;
        b.alert_lamp = Prefab("alert_lamp", 1, 1, g.transform);
        b.mine_point1 = Prefab("mine_point1", 1, 1, g.transform, -60, -100);
        b.mine_point2 = Prefab("mine_point2", 1, 1, g.transform, 60, -100);
        b.boss_mine = mine;
        // On the `boss_copter_start` clip, events at 1, 2, 3 and 4 call, in order,
        // `enableMachineGun`, `layBossMine1`, `layBossMine2` and `disableMachineGun`.
        if (type == 2)
        {
            Animator copter = g.GetComponent<Animator>();
            copter.loop = 5;
            copter.AddEvent("boss_copter_start", 1, "enableMachineGun");
            copter.AddEvent("boss_copter_start", 2, "layBossMine1");
            copter.AddEvent("boss_copter_start", 3, "layBossMine2");
            copter.AddEvent("boss_copter_start", 4, "disableMachineGun");
        }
        // Only type 3 gets a turret, an 80×80 body 90 up with max hp 20. This is the only place
        // `cannonBullet` is used, so types 1 and 2 pass null.
        if (type == 3)
        {
            GameObject turret = Body(Prefab("boss_cannon", 80, 80, g.transform, 0, 90));
            tank_boss_cannon c = Add<tank_boss_cannon>(turret);
            c.max_hp = 20;
            c.bar = Prefab("bar", 1, 1, turret.transform);
            c.crossFire = Prefab("crossFire", 1, 1, turret.transform);
            c.fireAlert = Prefab("fireAlert", 1, 1, turret.transform);
            c.bplaAlert = Prefab("bplaAlert", 1, 1, turret.transform);
            c.cannonBullet = cannonBullet;
            Add<Animator>(turret);
            Add<AudioSource>(turret);
            b.boss_cannon = turret;
        }
        return g;
    }

    static GameObject Tile(string name)
    {
        // An 800×320 tile with a `pivot` child. It is also registered under its own name through
        // `Host.AddResource`, so it is reachable by that name as well as by hierarchy.
        GameObject g = Prefab(name, 800, 320);
        Add<terrainMovement>(g).pivot = Prefab("pivot", 1, 1, g.transform);
        Host.AddResource(name, g);
        return g;
    }

    /// <summary>
    /// The order matters: a prefab must exist before another one stores it. Rings and shots come
    /// before the guns, and `land_mine` before the bomber and spike dropper. `soldier` comes before
    /// `infantryGen`, and `enemyRing` before the boss mine.
    /// </summary>
    static void Prefabs(PrefabManager pm)
    {
        Tile("prf_ground_tile_grass");
        Tile("prf_ground_tile_snow");
        Tile("prf_ground_tile_sand");

        // effects
        pm.explosion_ring = Ring("explosion_ring", false, false);
        pm.fireRing = Ring("fireRing", false, true);
        // Not stored in the `PrefabManager`; only the boss mine below refers to it.
        GameObject enemyRing = Ring("enemy_explosion_ring", true, false);
        pm.cannon_explosion = Timed("cannon_explosion", 1);
        Add<generate_explosion_ring>(pm.cannon_explosion);
        Add<AudioSource>(pm.cannon_explosion);
        pm.small_explosion = Played("small_explosion", 0.5f);
        pm.cannon_shot_animation = Played("cannon_shot_animation", 0.3f);
        pm.bullet_hit = Played("bullet_hit", 0.2f);
        pm.blood_shot = Played("blood_shot", 0.3f);
        pm.bush_shot = Played("bush_shot", 0.3f);
        // Sets the public `PrefabManager` field with the same name as each decal. A name with no
        // matching public field makes `GetField` return null, and the `SetValue` call then throws.
        // Each decal lasts 3 s and scrolls.
        foreach (string decal in new[] { "cannon_explosion_decal", "explosion_decal_small", "blood_decal", "blood_shot_decal", "bazooka_decal", "JeepTireMarkPrefab", "bush_splashed", "winter_bush_splashed", "sand_bush_splashed" })
            typeof(PrefabManager).GetField(decal).SetValue(pm, Timed(decal, 3, true));
        // The loop has filled these fields by now, so they can be read back to add their extra
        // components.
        Add<animateFromScratch>(pm.cannon_explosion_decal);
        Add<animateFromScratch>(pm.blood_decal).bloodrandomRotation = true;
        Add<randomRotation>(pm.explosion_decal_small);
        Add<playSoundOnAwake>(pm.small_explosion);
        Add<AudioSource>(pm.small_explosion);
        // `Timed` builds it 1×1, and the scale is raised to 40×40 after `Body` adds the collider.
        pm.fire = Body(Timed("fire", 1.5f));
        pm.fire.transform.localScale = new Vector3(40, 40, 1);
        Add<fire>(pm.fire);
        Add<AudioSource>(pm.fire);
        pm.fire_mark = Timed("fire_mark", 1.5f);
        // The player's machine-gun shot goes only to the three `Tank` prefabs. `enemyShot` goes to
        // every enemy gun.
        GameObject shot = Timed("machinegun_shot", 0.1f);
        Add<machinegun_shot>(shot);
        GameObject enemyShot = Timed("enemyMachineGunShot", 0.1f);
        pm.shell_machinegun = Prefab("shell_machinegun");
        pm.shell_cannon = Prefab("shell_cannon");
        foreach (GameObject shell in new[] { pm.shell_machinegun, pm.shell_cannon })
        {
            Add<machine_gun_shell>(shell);
            Add<Rigidbody>(shell);
        }
        pm.radar_mark = Prefab("radar_mark");
        Add<radar_mark>(pm.radar_mark);
        Add<Animator>(pm.radar_mark);

        // weapons
        pm.JeepBullet = Bullet("JeepBullet", false);
        pm.fireBullet = Bullet("fireBullet", false, 0, true);
        pm.bradleySpecialBullet = Bullet("bradleySpecialBullet", false, 4);
        GameObject enemyBullet = Bullet("enemyBullet", true);
        GameObject cannonBullet = Bullet("cannonBullet", true, 3, false, 0.1f);
        GameObject bazookaRocket = Rocket("bazooka_rocket", true);
        GameObject napalmShot = Prefab("napalm_shot");
        Add<napalm>(napalmShot);
        // The `napalmOnPlace` event fires 0.5 s into the animation. Only `pyroPrefab` receives
        // this prefab.
        Add<Animator>(napalmShot).AddEvent(null, 0.5f, "napalmOnPlace");

        // vehicles of the player
        pm.JeepPrefab = Tank("JeepPrefab", shot, null);
        pm.bradleyPrefab = Tank("bradleyPrefab", shot, null);
        pm.pyroPrefab = Tank("pyroPrefab", shot, napalmShot);

        // enemies
        pm.soldier = Soldier("soldier", 0, enemyBullet);
        pm.bazooka = Soldier("bazooka", 1, bazookaRocket);
        // A 240×30 wall: type 2, hp 50, score 50, appear 2. Its `wall_target` child at x 160
        // shares type 2 but has hp 100 and score 100, and it alone is a cannon target.
        pm.wall = Body(Prefab("wall", 240, 30));
        Params(pm.wall, 2, 50, 50, 2);
        Add<common_behavior>(pm.wall);
        Add<tireMarksMoving>(pm.wall);
        GameObject target = Body(Prefab("wall_target", 50, 50, pm.wall.transform, 160));
        Params(target, 2, 100, 100, 1, true);
        Add<targetBehavior>(target);
        pm.land_mine = Body(Prefab("land_mine", 30, 30));
        main_parameters mine = Params(pm.land_mine, 3, 1, 10, 2);
        // Three flags are set together on the mine's parameters.
        mine.destroyTankOnCollision = mine.destroyedOnTankOnCollision = mine.smallExplosion = true;
        Add<common_behavior>(pm.land_mine);
        Add<destroyMeOnFriendlyImpact>(pm.land_mine);
        Add<tireMarksMoving>(pm.land_mine);
        // Types 4 and 9 share one builder. The gunner gets a machine gun, and the bomber lays
        // `pm.land_mine` instead.
        pm.bomber_gunner = Bomber("bomber_gunner", 4, false, null, enemyBullet, enemyShot);
        pm.bomber = Bomber("bomber", 9, true, pm.land_mine, enemyBullet, enemyShot);
        pm.bradley = Vehicle("bradley", 5, true);
        pm.missile_jeep = Vehicle("missile_jeep", 6, true);
        // The rocket is not launched on start and is not stored in the `PrefabManager`. It is
        // reachable only as a child of `missile_jeep`, and `rocket_launcher` below repeats the
        // pattern.
        Rocket("rocket", false, pm.missile_jeep.transform).GetComponent<rocket>().onVehicle = true;
        pm.spiker = Prefab("spiker");
        // The collider and parameters (type 7, hp 100) sit on the `spikes` child, while the outer
        // `spiker` object carries the scrolling.
        GameObject spikes = Body(Prefab("spikes", 100, 40, pm.spiker.transform));
        Add<spikerBehavior>(spikes);
        Add<Animator>(spikes);
        Params(spikes, 7, 100, 0).destroyTankOnCollision = true;
        Add<tireMarksMoving>(pm.spiker);
        pm.spike_dropper = Vehicle("spike_dropper", 8, false);
        layMines dropper = Add<layMines>(pm.spike_dropper);
        dropper.mine = pm.land_mine;
        dropper.fromStart = true;
        pm.enemy_jeep = Vehicle("enemy_jeep", 10, false);
        pm.enemy_tank = Vehicle("enemy_tank", 11, true);
        // `copter_01` gets type 12 and `copter_02` type 15, with hp 15 and score 200 for both.
        // Each gun starts activated. Reflection stores each copter in the field named like the
        // copter.
        foreach (string name in new[] { "copter_01", "copter_02" })
        {
            GameObject copter = Body(Prefab(name, 100, 100));
            Params(copter, name == "copter_01" ? 12 : 15, 15, 200);
            Add<common_behavior>(copter);
            Gun(copter, enemyBullet, enemyShot).activated = true;
            Add<copter_shadow>(Prefab("shadow", 1, 1, copter.transform));
            typeof(PrefabManager).GetField(name).SetValue(pm, copter);
        }
        pm.trike = Vehicle("trike", 13, false);
        pm.rocket_launcher = Vehicle("rocket_launcher", 14, true);
        Rocket("rocket", false, pm.rocket_launcher.transform).GetComponent<rocket>().onVehicle = true;
        pm.buggy = Vehicle("buggy", 16, false);
        // Spawns soldiers through `layMines`: the soldier prefab is its `mine`, with a period of 2
        // from the start. Its parameters mark it `invisible`.
        pm.infantryGen = Prefab("infantryGen");
        Params(pm.infantryGen, 17, 1, 0).invisible = true;
        Add<common_behavior>(pm.infantryGen);
        layMines soldiers = Add<layMines>(pm.infantryGen);
        soldiers.mine = pm.soldier;
        soldiers.fromStart = true;
        soldiers.minesPeriod = 2;
        // A rocket launched on start and flagged `slower`, with type 18, hp 1 and score 50.
        pm.slower = Rocket("slower", true);
        pm.slower.GetComponent<rocket>().slower = true;
        Params(pm.slower, 18, 1, 50);
        Add<common_behavior>(pm.slower);
        pm.planter = Body(Prefab("planter", 40, 40));
        Add<planter>(pm.planter).move_speed = 60;
        Params(pm.planter, 19, 3, 100);
        Add<common_behavior>(pm.planter);
        // A self-rotating rocket launched on start, with type 20, hp 1 and score 50.
        pm.bpla = Rocket("bpla", true);
        pm.bpla.GetComponent<rocket>().selfRotated = true;
        Params(pm.bpla, 20, 1, 50);
        Add<common_behavior>(pm.bpla);

        // scenery
        pm.bush = Bush("bush", 1000);
        pm.winter_bush = Bush("winter_bush", 1020);
        pm.sand_bush = Bush("sand_bush", 1030);
        pm.dirt = Scenery("dirt", 1001);
        pm.log = Scenery("log", 1002, true);
        pm.rocks = Scenery("rocks", 1003);
        pm.winter_dirt = Scenery("winter_dirt", 1021);
        pm.winter_log = Scenery("winter_log", 1022, true);
        pm.winter_rocks = Scenery("winter_rocks", 1023);
        pm.sand_rocks = Scenery("sand_rocks", 1031);
        pm.sand_dirt = Scenery("sand_dirt", 1032);

        // bosses
        GameObject bossMine = Body(Prefab("boss_mine", 30, 30));
        Add<bossMine>(bossMine).explosion_ring_obj = enemyRing;
        main_parameters bossMineParams = Params(bossMine, 1004, 1, 0);
        bossMineParams.smallExplosion = true;
        Add<common_behavior>(bossMine);
        pm.boss_01 = Boss("boss_01", 1, bossMine, enemyBullet, enemyShot, null);
        pm.boss_02 = Boss("boss_02", 2, bossMine, enemyBullet, enemyShot, null);
        pm.boss_03 = Boss("boss_03", 3, bossMine, enemyBullet, enemyShot, cannonBullet);

        // tutorial
        pm.tutorialRight = Prefab("tutorialRight");
        pm.tutorialAim = Prefab("tutorialAim");
        pm.tutorialText = Prefab("tutorialText");
        Add<Text>(pm.tutorialText);
        Add<Animator>(pm.tutorialText);
    }
}
