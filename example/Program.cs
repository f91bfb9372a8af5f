// The start: plays the engine's part for the game's scripts in src/. It builds the four scenes in
// build order as their scene files would hold them (placeholder names, texts and numbers, no art),
// runs the frames and takes the player's input from standard input, a line each:
//   tap OBJECT METHOD [ARG]   a button, or a camera-path event in the cut scene
//   key Escape                a key press
//   aim OBJECT                drags the aim onto that object
//   wait SECONDS              lets that much time pass
// After each line it prints the screen. The log stays on standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Guard turns this into the mask 1 &lt;&lt; 8 = 256 for its playerLayer, and GpScene gives the
    /// player this layer, so both places name the same layer.
    /// </summary>
    const int PlayerLayer = 8;

    // The shop's weapons and, in the same order, the player's guns.
    static readonly (string name, int price, float range, float intensity, float rounds)[] Weapons =
    {
        ("Pistol", 0, 20, 50, 12), ("Rifle", 500, 60, 100, 30), ("Sniper", 1500, 150, 200, 5),
    };

    /// <summary>
    /// Indexed by level % 3, in the same order as Level's three layouts, so level index 4 gets
    /// entry 1 and reads "Level 5: shoot every target but the red one".
    /// </summary>
    static readonly string[] Goals = { "destroy the enemy cars, spare the civilian", "shoot every target but the red one", "kill the guards" };

    public static void Main() => Run(Console.In);

    /// <summary>
    /// Registers the scene builders in build order, so index 0 passed to Engine.Load is Splash,
    /// then runs one command per line until the game quits or the input runs out.
    /// </summary>
    public static void Run(TextReader input)
    {
        Engine.Reset();
        // Clearing first keeps a second Run from adding another four scenes after the first set.
        Engine.scenes.Clear();
        Engine.scenes.Add(("Splash", Splash));
        Engine.scenes.Add(("MainMenu", MainMenu));
        Engine.scenes.Add(("CutScene", CutScene));
        Engine.scenes.Add(("Gp_Scene", GpScene));
        Engine.Load(0);
        Print();
        for (string line; !Engine.quit && (line = input.ReadLine()) != null;)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and single words such as a bare "wait" are skipped, with no frame
            // passing and no screen printed.
            if (w.Length < 2) continue;
            // A "tap" with only an object name matches no branch here but still passes one frame
            // and prints the screen.
            if (w[0] == "tap" && w.Length > 2) Tap(w[1], w[2], w.Length > 3 ? w[3] : null);
            if (w[0] == "key") Engine.Press(Enum.Parse<KeyCode>(w[1]));
            // Moves the CameraTarget's offset transform onto the named object; a name that matches
            // nothing has already been reported by Find and leaves the aim where it was.
            if (w[0] == "aim" && Find(w[1]) is GameObject aimed) UnityEngine.Object.FindObjectOfType<CameraTarget>().m_TargetOffset.position = aimed.transform.position;
            // Wait divides the seconds by FrameTime and rounds half to even, so with a frame time
            // of 0.1, "wait 0.25" gives 2.5 and then 2 frames; the invariant culture parses "0.25"
            // the same way in every locale. Every other command passes one frame.
            int frames = w[0] == "wait" ? (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Engine.FrameTime) : 1;
            // Checking quit on each frame stops a long wait at the frame that quits.
            for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
            if (!Engine.quit) Print();
        }
    }

    /// <summary>
    /// Reports a name that matches no object and returns null, which Run and Tap both test before
    /// use.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (!found) Console.WriteLine(name + " is not on screen");
        return found;
    }

    /// <summary>Sends the method to the object, with the argument as the method's parameter type.</summary>
    static void Tap(string name, string method, string arg)
    {
        GameObject target = Find(name);
        // Takes the first component on the object that declares a public method of that name; when
        // Find returned null, the ?. chain gives null as well, so both cases print the same
        // notice.
        MethodInfo m = target?.GetComponents<MonoBehaviour>().Select(b => b.GetType().GetMethod(method)).FirstOrDefault(x => x != null);
        if (m == null)
        {
            Console.WriteLine($"{name} has no {method}");
            return;
        }
        // Only the first parameter's type is used. A method with no parameter gets null and the
        // argument word is ignored, while "tap X SetLevel 3" sent to a method with an int
        // parameter passes the int 3.
        ParameterInfo p = m.GetParameters().FirstOrDefault();
        target.SendMessage(method, p == null ? null : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Prints each active object once, by the first of Text, Slider, Button or Image it carries in
    /// that order of priority, with slider values rounded to two decimals; then it lists the active
    /// cameras, the shown banners and the objects with an enabled renderer.
    /// </summary>
    static void Print()
    {
        List<GameObject> shown = Engine.Objects.Where(g => g.activeInHierarchy).ToList();
        Console.WriteLine("== " + SceneManager.GetActiveScene().name);
        foreach (GameObject g in shown)
        {
            if (g.GetComponent<Text>() is Text t) Console.WriteLine($"  {g.name}: {t.text}");
            else if (g.GetComponent<Slider>() is Slider s) Console.WriteLine($"  {g.name}: {s.value:0.##}");
            else if (g.GetComponent<Button>() is Button b) Console.WriteLine("  " + g.name + (b.interactable ? "" : " (locked)"));
            else if (g.GetComponent<Image>()) Console.WriteLine("  " + g.name);
        }
        Console.WriteLine("  camera: " + string.Join(", ", shown.Where(g => g.GetComponent<Camera>()).Select(g => g.name)));
        // Ordering by AdPosition prints TopLeft before BottomRight, whatever order the banners
        // were shown in.
        Console.WriteLine("  banners: " + string.Join(", ", BannerView.shown.Select(b => b.position).OrderBy(p => p)));
        Console.WriteLine("  in view: " + string.Join(", ", shown.Where(g => g.GetComponents<Renderer>().Any(r => r.enabled)).Select(g => g.name)));
    }

    #region Scene building
    /// <summary>
    /// Adds the components in the order given, so the last type listed is the last component the
    /// object carries, which Wire relies on.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = position;
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// Returns its argument, so a newly made object can be switched off inline.
    /// </summary>
    static GameObject Off(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Fills the manager's empty object fields by their names: each becomes an object of the field's
    /// type, a GameObject a panel that starts off, placed under its panel in the layout
    /// ("Panel: Field Field; Panel2: Field") or else under the manager.
    /// </summary>
    static void Wire(MonoBehaviour manager, string layout)
    {
        var made = new Dictionary<string, GameObject>();
        // Only public instance fields that are still null get filled, so fields a builder set
        // before calling Wire keep their values; fields that are neither a GameObject nor a
        // Component type, arrays included, are left alone.
        foreach (FieldInfo f in manager.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(manager) == null))
        {
            // A GameObject field becomes an inactive object with an Image, so Print lists it as a
            // panel once something turns it on. A Component field takes the last component, which
            // is the one Make has just added.
            if (f.FieldType == typeof(GameObject)) f.SetValue(manager, made[f.Name] = Off(Make(f.Name, manager.transform, Vector3.zero, typeof(Image))));
            else if (f.FieldType.IsSubclassOf(typeof(Component))) f.SetValue(manager, (made[f.Name] = Make(f.Name, manager.transform, Vector3.zero, f.FieldType)).GetComponents<Component>().Last());
        }
        // "MM_Panel: PriceText rewarded_btn" splits on spaces and colons into three names, and the
        // last two move under the first. Every name must be a field filled in this same call, or
        // the dictionary lookup throws; an empty layout moves nothing.
        foreach (string group in layout.Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] names = group.Split(new[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string n in names.Skip(1)) made[n].transform.parent = made[names[0]].transform;
        }
    }

    /// <summary>
    /// Makes one inactive object per Weapons entry, in the same order, at the parent's position,
    /// and deconstructs the tuple into WeaponProperty's fields, so raycastfire can index the array
    /// by the shop's gun index.
    /// </summary>
    static GameObject[] Guns(Transform parent) => Weapons.Select(w =>
    {
        GameObject g = Off(Make(w.name, parent, parent.position, typeof(WeaponProperty), typeof(MeshRenderer)));
        WeaponProperty p = g.GetComponent<WeaponProperty>();
        (p.Name, p.Price, p.Range, p.intensity, p.Rounds) = w;
        return g;
    }).ToArray();

    /// <summary>
    /// AdsManager is made only here; it keeps itself across scene loads, and a copy made when
    /// Splash loads again destroys itself.
    /// </summary>
    static void Splash()
    {
        Make("UIManager_Splash", null, Vector3.zero, typeof(UIManager_Splash));
        Make("AdsManager", null, Vector3.zero, typeof(AdsManager));
    }

    static void MainMenu()
    {
        UIManager_MM mm = Make("UIManager_MM", null, Vector3.zero, typeof(UIManager_MM)).GetComponent<UIManager_MM>();
        // weaponery and weapons are set before Wire, which therefore leaves them as they are.
        mm.weaponery = Off(Make("weaponery", null, Vector3.zero));
        mm.weapons = Guns(mm.weaponery.transform);
        Wire(mm, "MM_Panel: PriceText rewarded_btn; Store_Panel: editname editprice editrange editrounds editintensity Cart_btn SelectGun_btn pointsTextGunSelection;"
            + "SettingPanel: bg_SourceSlider soundSourceSlider SoundOn SoundOff; Loading_Panel: LoadingSlider");
        // LevelSelection_panel exists only after Wire has run, so the twenty buttons LevelBtn1 to
        // LevelBtn20 are made after that call.
        mm.LevelBtn = Enumerable.Range(1, 20).Select(i => Make("LevelBtn" + i, mm.LevelSelection_panel.transform, Vector3.zero, typeof(Button)).GetComponent<Button>()).ToArray();
        // Both sliders come from Wire with a range of 0 to 1, so a value of 1 sets them full.
        mm.bg_SourceSlider.value = mm.soundSourceSlider.value = 1;
        // Wire leaves every panel off, so the menu panel has to be turned on here.
        mm.MM_Panel.SetActive(true);
    }

    static void CutScene()
    {
        CutSceneManager cs = Make("CutSceneManager", null, Vector3.zero, typeof(CutSceneManager)).GetComponent<CutSceneManager>();
        cs.Levels = Enumerable.Range(0, 12).Select(i => Off(Make("Level" + i, null, Vector3.zero))).ToArray();
        foreach (FieldInfo f in typeof(CutSceneManager).GetFields())
        {
            if (f.Name.EndsWith("Cam")) f.SetValue(cs, Off(Make(f.Name, null, Vector3.zero, typeof(Camera))));
            if (f.Name.StartsWith("dialogs")) f.SetValue(cs, new[] { 1, 2, 3 }.Select(n => $"{f.Name.Substring(7)} line {n}").ToArray());
        }
        // L4Cam is set by the loop above, so this line has to follow it.
        cs.L4Cam.AddComponent<CameraPathAnimator>();
        cs.Boat1 = Make("Boat1", cs.Levels[0].transform, new Vector3(0, 0, 20), typeof(MeshRenderer));
        cs.kidnapGirl1 = Walker("kidnapGirl1", cs.Levels[0].transform);
        cs.kidnapGirl2 = Walker("kidnapGirl2", cs.Levels[0].transform);
        cs.kidnapGirl3 = Walker("kidnapGirl3", cs.Levels[11].transform);
        cs.FriendGirl = Make("FriendGirl", cs.Levels[1].transform, new Vector3(-1, 0, 8), typeof(Animator), typeof(SkinnedMeshRenderer));
        cs.FriendBoy = Make("FriendBoy", cs.Levels[1].transform, new Vector3(1, 0, 8), typeof(Animator), typeof(SkinnedMeshRenderer));
        cs.ShooterGirl = Walker("ShooterGirl", cs.Levels[1].transform);
        CutSceneSounds sounds = Make("CutSceneSounds", null, Vector3.zero, typeof(AudioSource), typeof(CutSceneSounds)).GetComponent<CutSceneSounds>();
        // The source starts on Sea, and each call to updateSound steps Sea, Kidnap, Chase and back
        // to Sea.
        sounds.clips = new[] { "Sea", "Kidnap", "Chase" }.Select(n => new AudioClip { name = n }).ToArray();
        sounds.audioSource = sounds.GetComponent<AudioSource>();
        sounds.audioSource.clip = sounds.clips[0];
        // With an empty layout, every field that Wire fills stays directly under the manager.
        Wire(cs, "");
        GpUi();
    }

    /// <summary>A cut-scene character that walks to a point ten units to its right once told to.</summary>
    static GameObject Walker(string name, Transform parent)
    {
        // Starts at (0, 0, 10) with its goal at (10, 0, 10); at speed 2 it arrives 5 seconds after
        // startmoving is set.
        GameObject g = Make(name, parent, new Vector3(0, 0, 10), typeof(Animator), typeof(SkinnedMeshRenderer), typeof(KidnapGirlObj));
        KidnapGirlObj walker = g.GetComponent<KidnapGirlObj>();
        walker.target = Make(name + "Goal", parent, new Vector3(10, 0, 10)).transform;
        walker.speed = 2;
        return g;
    }

    /// <summary>
    /// Builds twenty levels of texts and points: a pass gives 100 + 50 × index (100 for the first
    /// level, 1050 for the twentieth), a fail gives 10 × index, and the kill counts run 2, 3, 4 and
    /// then repeat.
    /// </summary>
    static UIManager_GP GpUi()
    {
        UIManager_GP ui = Make("UIManager_GP", null, Vector3.zero, typeof(UIManager_GP)).GetComponent<UIManager_GP>();
        Wire(ui, "ObjectivePanel: ObjectiveText; LevelCompletePanel: LevelCompleteText LevelCompleteScore CreatureKills DifferentKills perfectKills;"
            + "LevelFailPanel: LevelFailScore; RevivePanel: CashBtn RewardedVideo ReviverSlider");
        IEnumerable<int> levels = Enumerable.Range(0, 20);
        ui.objective_array = levels.Select(i => $"Level {i + 1}: {Goals[i % 3]}").ToArray();
        ui.Completes_array = levels.Select(i => $"Level {i + 1} complete").ToArray();
        ui.PointsLevelPassed = levels.Select(i => 100 + 50 * i).ToArray();
        ui.PointsLevelFail = levels.Select(i => 10 * i).ToArray();
        // Both kill counts share one array, so a change made through either field is seen through
        // the other.
        ui.CreatureKillsCount = ui.DifferentKillsCount = levels.Select(i => 2 + i % 3).ToArray();
        // The nine award images go under LevelCompletePanel, which exists only after Wire has run.
        ui.awardedGuns = Enumerable.Range(0, 9).Select(i => Off(Make("AwardedGun" + i, ui.LevelCompletePanel.transform, Vector3.zero, typeof(Image)))).ToArray();
        Make("PreAdImage", ui.PreAdPanel.transform, Vector3.zero, typeof(Image));
        // The revive slider runs from 0 to 5 and starts at 0.
        ui.ReviverSlider.maxValue = 5;
        // Print shows the cash button as locked.
        ui.CashBtn.interactable = false;
        return ui;
    }

    static void GpScene()
    {
        GpUi();
        // Makes twenty inactive level roots; GameManager turns on the one stored under the "Level"
        // key.
        Make("GameManager", null, Vector3.zero, typeof(GameManager)).GetComponent<GameManager>().Levels = Enumerable.Range(0, 20).Select(Level).ToArray();
        Make("EnemyManager", null, Vector3.zero, typeof(EnemyManager));
        Make("CarsCounter", null, Vector3.zero, typeof(CarsCounter));
        GameObject player = Make("Player", null, Vector3.zero, typeof(SphereCollider), typeof(playercontroller));
        player.tag = "Player";
        player.layer = PlayerLayer;
        player.GetComponent<SphereCollider>().radius = 1;
        // The camera, half a unit above the player, holds the guns, and raycastfire turns on the
        // one chosen in the shop.
        GameObject camera = Make("Camera", player.transform, new Vector3(0, 0.5f, 0), typeof(Camera), typeof(raycastfire), typeof(CameraTarget));
        camera.GetComponent<raycastfire>().guns = Guns(camera.transform);
        // The aim point starts ten units ahead, and the aim command moves it.
        camera.GetComponent<CameraTarget>().m_TargetOffset = Make("AimPoint", null, new Vector3(0, 0.5f, 10)).transform;
    }

    /// <summary>The levels repeat three layouts: enemy cars with a civilian, targets, and guards, the doctor among them in the levels whose cut scene completes them.</summary>
    static GameObject Level(int index)
    {
        Transform level = Off(Make("Level" + index, null, Vector3.zero)).transform;
        // index % 3 picks the layout: 0 gives cars, 1 gives targets and 2 gives guards, so index 7
        // gets targets.
        if (index % 3 == 0)
        {
            // Both cars share one wreck, which starts off and ten units below the ground.
            GameObject wreck = Off(Make("Wreck", level, new Vector3(0, -10, 0), typeof(Rigidbody), typeof(MeshRenderer)));
            foreach ((string name, float x) in new[] { ("Car1", -4f), ("Car2", 4f) })
            {
                EnemyCar car = Make(name, level, new Vector3(x, 0, 15), typeof(MeshRenderer), typeof(SphereCollider), typeof(EnemyCar)).GetComponent<EnemyCar>();
                car.health = 100;
                car.distroyedcar = wreck;
            }
            Make("Civilian", level, new Vector3(0, 0, 12), typeof(Animator), typeof(CapsuleCollider), typeof(SkinnedMeshRenderer), typeof(CivilainScript))
                .GetComponent<CivilainScript>().health = 50;
        }
        else if (index % 3 == 1)
        {
            // Of the five targets, RedTarget alone is marked isNotTarget and GameManager leaves it
            // out of its count, so four targets count toward completion.
            Target("Target", level, new Vector3(-3, 0.5f, 10), 100);
            TargetProperties breakable = Target("BreakTarget", level, new Vector3(-1, 0.5f, 10), 50);
            breakable.isbreakable = true;
            // The breakable target has a cap above it and two loose pieces that start hidden under
            // Pieces.
            Make("Cap", breakable.transform, new Vector3(-1, 0.8f, 10), typeof(MeshRenderer));
            breakable.BrokenTarget = Off(Make("Pieces", breakable.transform, new Vector3(-1, 0.5f, 10)));
            Make("Piece1", breakable.BrokenTarget.transform, new Vector3(-1.2f, 0.5f, 10), typeof(Rigidbody), typeof(MeshRenderer));
            Make("Piece2", breakable.BrokenTarget.transform, new Vector3(-0.8f, 0.5f, 10), typeof(Rigidbody), typeof(MeshRenderer));
            TargetProperties ghost = Target("GhostTarget", level, new Vector3(1, 0.5f, 10), 50);
            ghost.Invisible = true;
            ghost.invisibleTimeOn = ghost.invisibleTimeOff = 2;
            TargetProperties flyer = Target("FlyTarget", level, new Vector3(3, 0.5f, 10), 50);
            flyer.isFlyable = true;
            flyer.FlySpeed = 1;
            Make("FlyPoint", flyer.transform, new Vector3(3, 1.5f, 10));
            Target("RedTarget", level, new Vector3(0, 2.5f, 10), 50).isNotTarget = true;
        }
        else
        {
            // Guard1 gets a gun, a gun point one unit up and half a unit nearer the player, and a
            // line renderer that starts off.
            EnemyGuardAI gunner = Guard("Guard1", level, new Vector3(3, 0, 12), 5);
            gunner.haveGun = true;
            gunner.gunpoint = Make("GunPoint", gunner.transform, new Vector3(3, 1, 11.5f)).transform;
            gunner.gameObject.AddComponent<LineRenderer>().enabled = false;
            // Indices 5, 8 and 11 are all guard layouts (the sixth, ninth and twelfth levels), and
            // they put the Doctor in place of Guard2.
            bool head = index == 5 || index == 8 || index == 11;
            EnemyGuardAI watcher = Guard(head ? "Doctor" : "Guard2", level, new Vector3(-4, 0, 18), 25);
            // Guard turned this guard toward the origin; the identity rotation points it along +z
            // instead, away from the player standing behind it at z = 0.
            watcher.transform.rotation = Quaternion.identity;
            if (head) watcher.tag = "DoctorEnemy";
        }
        return level.gameObject;
    }

    static TargetProperties Target(string name, Transform level, Vector3 position, float health)
    {
        TargetProperties target = Make(name, level, position, typeof(MeshRenderer), typeof(SphereCollider), typeof(AudioSource), typeof(TargetProperties)).GetComponent<TargetProperties>();
        target.health = target.TotalHealth = health;
        target.isSphereCollider = true;
        return target;
    }

    /// <summary>A guard facing the player, who sees him within viewDistance; its body stays in view when it dies.</summary>
    static EnemyGuardAI Guard(string name, Transform level, Vector3 position, float viewDistance)
    {
        GameObject g = Make(name, level, position, typeof(Animator), typeof(NavMeshAgent), typeof(AudioSource), typeof(Rigidbody), typeof(CapsuleCollider), typeof(EnemyGuardAI));
        g.tag = "Enemy";
        // LookRotation(-position) faces the origin, where the player stands, so Guard1 at (3, 0,
        // 12) looks along (-3, 0, -12).
        g.transform.rotation = Quaternion.LookRotation(-position);
        Make(name + "Body", g.transform, position, typeof(SkinnedMeshRenderer));
        EnemyGuardAI guard = g.GetComponent<EnemyGuardAI>();
        guard.healthbar = Make("Bar", Make("HealthBar", g.transform, position).transform, position).transform;
        guard.viewDistance = viewDistance;
        guard.runDistance = 6;
        guard.fireRange = 20;
        guard.FireInterval = 1;
        guard.RotationSpeed = 5;
        guard.runningSpeed = 3;
        // Against the player's 1000 hitpoints, 240 a hit leaves 40 after four hits, and a fifth
        // hit takes them below zero.
        guard.damage = 240;
        guard.health = 100;
        // A mask with only bit 8 set (256), matching the layer given to the player.
        guard.playerLayer = 1 << PlayerLayer;
        return guard;
    }
    #endregion
}
