// The game's five scenes, built in code as the editor would have saved them: the scripts on their
// objects, each field wired with an object named after the field, dialogs and panels hidden.
using System;
using System.Linq;
using CoverShooter;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            // Each case builds into a scene that Engine.Load has just emptied of objects that were
            // not kept.
            case "Splash": Script<Splash>("Splash", null, s => s.nextSceneTime = 2); break;
            case "MainMenu": MainMenu(); break;
            case "VehicleSelection": VehicleSelection(); break;
            case "LevelSelection": LevelSelection(); break;
            case "GamePlay": GamePlay(); break;
            default: throw new ArgumentException("no scene named " + name);
        }
    }

    static void MainMenu()
    {
        var music = New("menu_Music");
        // Tagged "Menu" so scripts can look the music object up by tag.
        music.tag = "Menu";
        var mixer = new AudioMixer { name = "audioMixer" };
        mixer.SetFloat("vFX", 2);
        mixer.SetFloat("vM", -8);
        // Add wires every field that setup leaves empty, so menu.soundBTN and the others exist as
        // soon as this returns.
        var menu = Script<MenuManager>("MenuManager", null, s =>
        {
            s.nextSceneTime = 1;
            s.moreAppsLink = "https://example.com/more-apps";
            s.rateUsLink = "https://example.com/rate-us";
            s.audioMixer = mixer;
            s.menu_Music = music.AddComponent<AudioSource>();
        });
        // Both sound buttons start out showing the OnBTN sprite.
        menu.soundBTN.GetComponent<Image>().sprite = menu.OnBTN;
        menu.musicBTN.GetComponent<Image>().sprite = menu.OnBTN;
        // The exit dialog is created hidden under the menu object.
        New("exitDialogue", menu.transform, false).tag = "ExitDialogue";
        // The menu, vehicle and level scenes all build this same cash panel.
        CashBundle();
    }

    static void CashBundle()
    {
        // Add fills panelMain with a hidden object, because its name has no "BTN" or "Button" in
        // it.
        var inApp = Script<inApp_GameContent_Script>("inApp_GameContent_Script");
        Script<cashBundlesManager>("cashBundlesManager", null, s =>
        {
            s.cashRewards_Videos = new[] { 100, 1000, 5000 };
            s.inApp_GameContent_Script = inApp;
        });
        // Parented under panelMain, the video rewards stay hidden until the panel is shown.
        Script<rewardsByVideos>("rewardsByVideos", inApp.panelMain.transform, s =>
        {
            // Buttons and texts_ are parallel arrays: texts_[i] sits on buttons[i].
            s.buttons = Objects("buttons", 3, s.transform);
            s.texts_ = s.buttons.Select(b => { b.AddComponent<Button>(); return b.AddComponent<Text>(); }).ToArray();
        });
    }

    static void VehicleSelection()
    {
        var shop = Script<VehicleManager>("VehicleManager", null, s =>
        {
            // The three arrays share an index, so players[1] is "Vehicle 2" with its specification
            // and price 1000.
            s.players = Objects("Vehicle", 3, s.transform);
            s.playersSpecification = Objects("Specification", 3, s.transform);
            s.playersPrice = new[] { 0, 1000, 3000 };
        });
        // Add created leftBTN active, because its name contains "BTN", so it is hidden here
        // explicitly.
        shop.leftBTN.SetActive(false);
        foreach (var vehicle in shop.players)
            Add<TyreRotation>(vehicle, s =>
            {
                s.angleSpeed = 360;
                // Each vehicle gets its own four tyres, "Tyre 1" to "Tyre 4", under it.
                s.tyreRotation = Objects("Tyre", 4, vehicle.transform).Select(t => t.transform).ToArray();
            });
        CashBundle();
        var wheel = New("Wheel");
        wheel.AddComponent<Rigidbody>();
        var renderer = wheel.AddComponent<Renderer>();
        // The material is named so that it can be told apart in the show output.
        renderer.material = new Material { name = "WheelMotion" };
        Add<ExampleWheelController>(wheel, s => { s.acceleration = 20; s.motionVectorRenderer = renderer; });
    }

    static void LevelSelection()
    {
        Script<LevelManager>("LevelManager", null, s =>
        {
            s.levelBTN = Objects("Level", 3, s.transform);
            // Each level button gets a Button, a hidden Lock, a Label whose text is the button's
            // name, such as "Level 1", and a Cover.
            foreach (var button in s.levelBTN)
            {
                button.AddComponent<Button>();
                New("Lock", button.transform, false);
                New("Label", button.transform).AddComponent<Text>().text = button.name;
                New("Cover", button.transform);
            }
            s.selectionOutLine = Objects("Outline", 3, s.transform);
        });
        CashBundle();
    }

    static void GamePlay()
    {
        var ui = Script<UIManager>("UIManager", null, s => s.ratUsLink = "https://example.com/rate-us");
        // The player starts hidden, with its scripts already attached.
        var player = New("Player", null, false);
        player.AddComponent<CharacterHealth>();
        player.AddComponent<ThirdPersonInput>();
        Add<TPInputSenstivity>(player);
        Add<TutorialScript>(player, s => s.TimeToOnJoyStick = 2);
        Script<GameManager>("GameManager", null, s =>
        {
            // Level 0 has four enemies and no cut scene; Level 1 has two enemies and a 3 s cut
            // scene; Level 2 has two enemies.
            s.levels = new[] { Level(0, 4, 0), Level(1, 2, 3), Level(2, 2, 0) };
            s.player = player;
            s.playerTextures = Enumerable.Range(1, 3).Select(i => new Texture { name = "Vehicle Texture " + i }).ToArray();
            s.playerSpawnPoint = Objects("Player Spawn Point", 3, s.transform).Select(o => o.transform).ToArray();
            // The spawn points lie 100 apart along z, at 0, 100 and 200.
            for (int i = 0; i < 3; i++) s.playerSpawnPoint[i].position = new Vector3(0, 0, 100 * i);
            // Indexed by level, like levels: level 2 gets 60 s and 1000 cash.
            s.levels_Time = new[] { 120, 90, 60 };
            s.playerCash = new[] { 500, 750, 1000 };
        });
        // The weapon button sits under playerControls, which Add created for UIManager.
        var weapon = New("WeaponButton", ui.playerControls.transform);
        weapon.AddComponent<ButtonHandler>();
        weapon.AddComponent<Image>();
        Add<WeaponButton>(weapon, s => s.weaponImage = Enumerable.Range(1, 3).Select(i => new Sprite { name = "Weapon " + i }).ToArray());
        var pad = New("TouchPad", ui.playerControls.transform);
        pad.AddComponent<TouchPad>();
        Add<SensitivityControll>(pad);
        // These colliders are the targets for the host's touch command.
        New("Tutorial Jump").AddComponent<Collider>();
        New("Tutorial Aim").AddComponent<Collider>();
    }

    /// <summary>A hidden level prefab: its enemies under a hidden parent, one spawn point each.</summary>
    static GameObject Level(int num, int enemies, float cutSceneTime)
    {
        var level = New("Level " + num, null, false);
        var stats = level.AddComponent<LevelStats>();
        stats.levelNum = num;
        stats.totalEnemies = enemies;
        stats.objectiveText = "Kill all " + enemies + " enemies";
        // The enemies' parent is hidden, so each enemy is active itself but inactive in the
        // hierarchy until the parent is shown.
        stats.enemyParent = New("Enemies", level.transform, false);
        stats.enemySpawnPoint = New("Enemy Spawn Points", level.transform).transform;
        for (int i = 1; i <= enemies; i++)
        {
            var enemy = New("Enemy " + i, stats.enemyParent.transform);
            enemy.AddComponent<CharacterHealth>();
            enemy.AddComponent<bl_MiniMapItem>();
            enemy.AddComponent<EnemyHealth>();
            // Spawn point i sits at x = 10·i, z = 50, so enemy 2's is at (20, 0, 50).
            New("Enemy Spawn " + i, stats.enemySpawnPoint).transform.position = new Vector3(10 * i, 0, 50);
        }
        // Only a positive time makes a cut scene; Level(1, 2, 3) gets one lasting 3 s.
        if (cutSceneTime > 0)
        {
            stats.cutScene = New("CutScene", level.transform);
            stats.cutSceneTime = cutSceneTime;
        }
        return level;
    }

    static GameObject New(string name, Transform parent = null, bool active = true)
    {
        // The constructor registers the object in Engine.objects, so it is findable at once.
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static GameObject[] Objects(string name, int count, Transform parent)
    {
        // Numbering starts at 1: Objects("Level", 3, …) makes "Level 1" to "Level 3".
        return Enumerable.Range(1, count).Select(i => New(name + " " + i, parent)).ToArray();
    }

    static T Script<T>(string name, Transform parent = null, Action<T> setup = null) where T : MonoBehaviour
    {
        return Add(New(name, parent), setup);
    }

    /// <summary>Adds a script, lets setup fill its fields, then wires each field still empty with an
    /// object named after it: objects hidden but for buttons, components on objects of their own,
    /// assets made new.</summary>
    static T Add<T>(GameObject go, Action<T> setup = null) where T : MonoBehaviour
    {
        var script = go.AddComponent<T>();
        setup?.Invoke(script);
        // Only public instance fields that are still null are wired, so whatever setup assigned
        // wins. Value-type fields such as ints never read as null and are never touched, and
        // string or array fields stay null because no branch below matches them.
        foreach (var f in typeof(T).GetFields().Where(f => !f.IsStatic && !f.IsDefined(typeof(HideInInspector), false) && f.GetValue(script) == null))
        {
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, New(f.Name, go.transform, f.Name.Contains("BTN") || f.Name.Contains("Button") || f.Name == "header" || f.Name == "playerCamera"));
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
            {
                var holder = New(f.Name, go.transform);
                // A Button field's object also gets an Image, so GetComponent<Image> on it finds
                // one.
                if (f.FieldType == typeof(Button)) holder.AddComponent<Image>();
                // A Transform field takes the holder's own transform, since every object already
                // has exactly one.
                f.SetValue(script, f.FieldType == typeof(Transform) ? holder.transform : holder.AddComponent(f.FieldType));
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
            {
                // Assets are built with their parameterless constructor and named after the field,
                // so they show by name.
                var asset = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
                asset.name = f.Name;
                f.SetValue(script, asset);
            }
        }
        return script;
    }
}
