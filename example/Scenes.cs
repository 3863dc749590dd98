/*
 * Builds each scene's objects in code when the host asks; Program installs Build as the host's
 * scene builder. Every GameObject joins the host's object list when it is made, so Build has to
 * run after the host has cleared the old scene. Objects start in Obj and are then extended by Pin
 * (fixed to a camera viewport point), Clickable (a box collider), Button, Overlay (a GUI texture)
 * and Digits (a number display). Controller fields are set directly, or by name through Field.
 * Objects that the game reveals later are deactivated at build, so their behaviours get Awake and
 * Start only once they are shown.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's scenes in code, as the engine would load them: "MainMenu" and the level scenes. Art and
/// sound are blank placeholders named after their role; PosUIObj pins the menu and HUD objects to the screen.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Ten digit sprites that every number display made by Digits shares; index d holds the sprite
    /// named d.
    /// </summary>
    static Sprite[] digits;

    public static void Build(string scene)
    {
        // Remade on every Build, so a new scene never holds the previous scene's sprites.
        digits = Enumerable.Range(0, 10).Select(d => Art(d.ToString())).ToArray();
        // Any other scene name builds nothing but these sprites, which leaves an empty scene.
        if (scene == "MainMenu") MainMenu();
        else if (scene.StartsWith("GamePlay")) Level(scene);
    }

    static void MainMenu()
    {
        Camera cam = MainCamera();
        GameObject menu = Obj("MainMenu", null, 0, 0, null);
        menu.AddComponent<AudioSource>();
        MainMenuController m = menu.AddComponent<MainMenuController>();
        m.uiCamera = cam;
        m.clickSound = Clip("click", 0.1f);
        m.LevelMenu = Obj("LevelMenu", null, 0, 0, null);
        m.GunMenu = Obj("GunMenu", null, 0, 0, null);
        for (int i = 1; i <= 6; i++)
        {
            // Lays the six frames out three by two. For example, i = 5 gives (5 - 1) % 3 = 1, so
            // vx = 0.5 and vy = 0.35 (middle of the lower row), while i = 1 to 3 sit on the upper
            // row at 0.65.
            float vx = 0.25f * (1 + (i - 1) % 3), vy = i <= 3 ? 0.65f : 0.35f;
            GameObject frame = Button("Frame" + i, m.LevelMenu, cam, vx, vy, 3, 2, "level" + i);
            // MainMenuController must declare public fields BtnLevel1 to BtnLevel6, LockLevel1 to
            // LockLevel6 and Gun1 to Gun6; a missing one makes Field throw.
            Field(m, "BtnLevel" + i, frame);
            // The lock is a child at the frame's origin, so it follows the frame wherever the
            // frame is pinned.
            Field(m, "LockLevel" + i, Obj("LockLevel" + i, frame, 0, 0, "lock"));
            Field(m, "Gun" + i, Button("Gun" + i, m.GunMenu, cam, vx, vy, 3, 2, "gun" + i));
        }
        // Next and Exit belong to the level page and Play to the gun page, so each one is shown or
        // hidden with its page.
        m.BtnNext = Button("BtnNext", m.LevelMenu, cam, 0.88f, 0.1f, 2, 1, "btnNext");
        m.BtnExit = Button("BtnExit", m.LevelMenu, cam, 0.12f, 0.1f, 2, 1, "btnExit");
        m.BtnPlay = Button("BtnPlay", m.GunMenu, cam, 0.88f, 0.1f, 2, 1, "btnPlay");
        m.spritesBtnNext = Pair("btnNext");
        m.spritesBtnExit = Pair("btnExit");
        m.spritesBtnPlay = Pair("btnPlay");
        // The money display hangs under the gun page but is pinned on its own, at the top middle
        // of the view.
        m.myMoney = Digits<MyMoneyController>("MyMoney", m.GunMenu, 0, 0);
        Pin(m.myMoney.gameObject, cam, 0.5f, 0.9f);
        m.MoneyNotEnough = Pin(Obj("MoneyNotEnough", null, 0, 0, "moneyNotEnough"), cam, 0.5f, 0.5f);
        m.LoadingGame = Pin(Obj("LoadingGame", null, 0, 0, "loading"), cam, 0.5f, 0.5f);
    }

    /// <summary>
    /// "GamePlay" is level 1, "GamePlayLV2" ... "GamePlayLV8" the others. Five enemies in three lanes walk in from
    /// the sides to a checkpoint each; the HUD, the end menu and the controller are made before them, so that
    /// the HUD starts first, and the enemies before the guns, so that a shot is tested before its bullet is spent.
    /// </summary>
    static void Level(string scene)
    {
        Camera cam = MainCamera();
        // The two anchors are pinned near the top and bottom edges; the HUD items below are their
        // children, offset sideways in world units.
        GameObject upper = Pin(Obj("UpperAnchor", null, 0, 0, null), cam, 0.5f, 0.94f);
        GameObject lower = Pin(Obj("LowwerAnchor", null, 0, 0, null), cam, 0.5f, 0.06f);
        Obj("EnemyIcon", upper, -6.5f, 0, "enemyIcon");
        EnemyNumberController enemyUI = Digits<EnemyNumberController>("EnemyUI", upper, -5.2f, 0);
        Obj("HealthIcon", upper, 4.5f, 0, "healthIcon");
        HealthController healthUI = Digits<HealthController>("HealthUI", upper, 5.8f, 0);
        // Both gun icons share one spot on the lower anchor.
        GameObject shortGunGUI = Obj("ShortGunGUI", lower, -6.5f, 0, "shortGunIcon");
        GameObject longGunGUI = Obj("LongGunGUI", lower, -6.5f, 0, "longGunIcon");
        BulletController bulletUI = Digits<BulletController>("BulletUI", lower, -5.4f, 0);

        GameObject end = Pin(Obj("GameOverMenu", null, 0, 0, "gameOverPanel"), cam, 0.5f, 0.5f);
        end.AddComponent<AudioSource>();
        GUIGameController menu = end.AddComponent<GUIGameController>();
        menu.uiCamera = cam;
        menu.clickSound = Clip("click", 0.1f);
        // The end panel's buttons sit 2.5 units either side of its centre and 3 units below it,
        // each with a 2 by 1 collider.
        menu.BtnResume = Clickable(Obj("BtnResume", end, -2.5f, -3, "btnResume"), 2, 1);
        menu.BtnExit = Clickable(Obj("BtnExit", end, 2.5f, -3, "btnExit"), 2, 1);
        menu.spritesBtnResume = Pair("btnResume");
        menu.spritesBtnExit = Pair("btnExit");
        string[] results = { "HpValue", "EnemyKillValue", "HeadShotValue", "BonusCashValue" };
        GUINumberController[] values = new GUINumberController[4];
        // Row i sits at y = 2.4 - 1.2i, that is 2.4, 1.2, 0 and -1.2. For example,
        // "EnemyKillValue" gets a label object "EnemyKillLabel" with sprite "enemyKillLabel" at x
        // = -1.5, and its number at x = 1.5.
        for (int i = 0; i < 4; i++)
        {
            string label = results[i].Replace("Value", "Label");
            Obj(label, end, -1.5f, 2.4f - 1.2f * i, Role(label));
            values[i] = Digits<GUINumberController>(results[i], end, 1.5f, 2.4f - 1.2f * i);
        }
        GameObject complete = Pin(Obj("GameComplete", null, 0, 0, "gameComplete"), cam, 0.5f, 0.6f);

        GameObject controller = Obj("GameController", null, 0, 0, null);
        controller.AddComponent<AudioSource>();
        MainGameController g = controller.AddComponent<MainGameController>();
        // The number after the 10-character prefix "GamePlayLV" minus one gives the enum value;
        // "GamePlayLV3" gives (LevelName)2. Any other name that starts with "GamePlay" makes
        // int.Parse or Substring throw.
        g.lvName = scene == "GamePlay" ? LevelName.Level1 : (LevelName)(int.Parse(scene.Substring("GamePlayLV".Length)) - 1);
        g.upperAnchor = upper;
        g.lowwerAnchor = lower;
        g.EnemyUI = enemyUI;
        g.HealthUI = healthUI;
        g.BulletUI = bulletUI;
        g.shortGunGUI = shortGunGUI;
        g.longGunGUI = longGunGUI;
        g.gameOverMenu = end;
        g.hpValue = values[0];
        g.enemyKillValue = values[1];
        g.headShotValue = values[2];
        g.bonusCashValue = values[3];
        g.gameComplete = complete;
        // Seven radio clips, "radio1" to "radio7", each 1.5 seconds long.
        g.radioClip = Enumerable.Range(1, 7).Select(i => Clip("radio" + i, 1.5f)).ToArray();
        g.ctWin = Clip("ctWin", 2);
        g.terWin = Clip("terWin", 2);
        g.dead = Clip("dead", 1);

        g.EnemyConsole = Obj("EnemyConsole", null, 0, 0, null);
        // Lane heights by enemy: two at 1.6, two at -0.7 and one at -3.
        float[] lanes = { 1.6f, 1.6f, -0.7f, -0.7f, -3 };
        for (int i = 0; i < 5; i++)
        {
            string name = "Terrorist" + (i + 1);
            // Even-numbered enemies come from the left (side -1) and odd ones from the right.
            float side = i % 2 == 0 ? -1 : 1;
            // For example, i = 0 stops at -4, i = 1 at 4.3 and i = 4 at -5.2; each enemy starts
            // one unit further out, at stop + side.
            float stop = (4 + 0.3f * i) * side;
            // The root collider is 0.4 by 0.2 at the enemy's feet; the body (0.8 by 1) and the
            // head (0.5 by 0.5) are children that carry the same name and are told apart only by
            // their tags.
            GameObject t = Clickable(Obj(name, g.EnemyConsole, stop + side, lanes[i], "terrorist"), 0.4f, 0.2f);
            Clickable(Obj(name, t, 0, 0.7f, null), 0.8f, 1).tag = "EnemyBody";
            Clickable(Obj(name, t, 0, 1.45f, null), 0.5f, 0.5f).tag = "EnemyHead";
            t.AddComponent<Animator>();
            t.AddComponent<AudioSource>();
            EnemyController e = t.AddComponent<EnemyController>();
            // Each enemy walks toward the centre: from the left it moves right, from the right it
            // moves left.
            e.direction = side < 0 ? StartDirection.MoveRight : StartDirection.MoveLeft;
            // The muzzle flash sits half a unit to the centre side of the enemy; for i = 0 (side
            // -1) it is at +0.5.
            e.fire = Obj(name + "Fire", t, -0.5f * side, 1, "fire");
            e.text = Obj(name + "Text", t, 0, 2, "text");
            e.bloodAction = Obj(name + "Blood", t, 0, 0.7f, "blood");
            e.fire.SetActive(false);
            e.text.SetActive(false);
            e.bloodAction.SetActive(false);
            e.spriteText = new[] { Art("+100"), Art("+200") };
            e.shootSound = Clip("enemyShot", 0.1f);
            // Deactivated before the first frame, so the host sends Awake and Start to the enemy
            // only once it is activated.
            t.SetActive(false);
            g.terrorist.Add(e);
            // The checkpoint has no parent, so it stays at the stop point while the enemy moves;
            // as a trigger it gets OnTriggerEnter2D from the host when an enemy collider first
            // overlaps it.
            GameObject checkPoint = Clickable(Obj("CheckPoint" + (i + 1), null, stop, lanes[i], null), 0.6f, 0.6f);
            checkPoint.tag = "CheckPoint";
            checkPoint.GetComponent<BoxCollider2D>().isTrigger = true;
        }

        // The three blood overlays are shared by both guns. They are drawn at z = 11, between the
        // crosshair (10) and the guns (12).
        GameObject[] blood = { Overlay("BloodTop", 0.5f, 0.85f, 11), Overlay("BloodRight", 0.85f, 0.5f, 11), Overlay("BloodLeft", 0.15f, 0.5f, 11) };
        g.shortGun = Gun("ShortGun", "shortGun", 0.7f, 0.6f, blood);
        g.longGun = Gun("LongGun", "longGun", 0.58f, 0.35f, blood);
        g.crossEnemy = Overlay("CrossEnemy", 0.5f, 0.5f, 10);
        MoveCrossController cross = g.crossEnemy.AddComponent<MoveCrossController>();
        cross.crossEnemy = g.crossEnemy.GetComponent<GUITexture>();
        cross.crossTexture = new[] { Tex("cross"), Tex("crossShot1"), Tex("crossShot2") };
        cross.crossEnemy.texture = cross.crossTexture[0];
        // Hidden at build, so the two guns' controllers awake only when the game shows them.
        foreach (GameObject o in new[] { complete, blood[0], blood[1], blood[2], g.shortGun, g.longGun }) o.SetActive(false);
    }

    static GameObject Gun(string name, string art, float vx, float vy, GameObject[] blood)
    {
        GameObject o = Overlay(name, vx, vy, 12);
        o.AddComponent<AudioSource>();
        GunController gun = o.AddComponent<GunController>();
        gun.playerGun = o.GetComponent<GUITexture>();
        gun.gunTexture = Tex(art);
        gun.playerGun.texture = gun.gunTexture;
        gun.shootGunTexture = Tex(art + "Shoot");
        // Thirty-one reload frames, named art + "Reload0" to art + "Reload30".
        gun.reloadTexture = Enumerable.Range(0, 31).Select(i => Tex(art + "Reload" + i)).ToArray();
        gun.shootSound = Clip(art + "Shot", 0.1f);
        gun.reloadSound = Clip(art + "Reload", 0.2f);
        gun.gunReload = Enumerable.Range(1, 4).Select(i => Clip("gunReload" + i, 0.2f)).ToArray();
        gun.BloodTop = blood[0];
        gun.BloodRight = blood[1];
        gun.BloodLeft = blood[2];
        return o;
    }

    /// <summary>A GUI texture object: x and y are viewport fractions, z the draw order.</summary>
    static GameObject Overlay(string name, float vx, float vy, float z)
    {
        GameObject o = Obj(name, null, vx, vy, null);
        // Obj leaves z at 0, so the draw order is set here; there is no parent, so position and
        // localPosition are the same.
        o.transform.position = new Vector3(vx, vy, z);
        // The texture is named from the object, so "BloodTop" shows "bloodTop".
        o.AddComponent<GUITexture>().texture = Tex(Role(name));
        return o;
    }

    /// <summary>One line for `look`: name, tag, screen pixels, what it shows and the animator flags set.</summary>
    public static string Describe(GameObject o)
    {
        Vector2 p = EngineHost.ScreenPoint(o);
        // The tag is left out when it is "Untagged", and pixels are rounded to whole numbers. On
        // the 800 by 480 screen, a GUI texture at viewport (0.5, 0.5) prints as "(400, 240)".
        string text = o.name + (o.tag == "Untagged" ? "" : " #" + o.tag)
            + string.Format(CultureInfo.InvariantCulture, " ({0:0}, {1:0})", p.x, p.y);
        SpriteRenderer r = o.GetComponent<SpriteRenderer>();
        // A disabled renderer, or one without a sprite, adds nothing.
        if (r != null && r.enabled && r.sprite != null) text += " sprite=" + r.sprite.name;
        GUITexture g = o.GetComponent<GUITexture>();
        if (g != null && g.texture != null) text += " texture=" + g.texture.name;
        Animator a = o.GetComponent<Animator>();
        // Only these three animator flags are reported, and only when they are set.
        foreach (string flag in new[] { "bRun", "bHappy", "bDead" })
            if (a != null && a.GetBool(flag)) text += " " + flag;
        return text;
    }

    static Camera MainCamera()
    {
        GameObject o = Obj("Main Camera", null, 0, 0, null);
        o.tag = "MainCamera";
        // The camera sits 10 units back on z, and ScreenPoint measures the world from its x and y.
        o.transform.position = new Vector3(0, 0, -10);
        return o.AddComponent<Camera>();
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, string sprite)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        // Set after parenting, so x and y are relative to the parent; z is always 0.
        o.transform.localPosition = new Vector3(x, y, 0);
        if (sprite != null) o.AddComponent<SpriteRenderer>().sprite = Art(sprite);
        return o;
    }

    /// <summary>Pins the object to a viewport point of the camera.</summary>
    static GameObject Pin(GameObject o, Camera cam, float vx, float vy)
    {
        PosUIObj pin = o.AddComponent<PosUIObj>();
        pin.uiCam = cam;
        pin.Pos = new Vector3(vx, vy, 0);
        return o;
    }

    /// <summary>Gives the object a collider of width x height world units.</summary>
    static GameObject Clickable(GameObject o, float width, float height)
    {
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return o;
    }

    static GameObject Button(string name, GameObject parent, Camera cam, float vx, float vy, float width, float height, string sprite)
    {
        return Clickable(Pin(Obj(name, parent, 0, 0, sprite), cam, vx, vy), width, height);
    }

    /// <summary>A number display: its n0, n1 ... slots are digit renderers in a row, left to right.</summary>
    static T Digits<T>(string name, GameObject parent, float x, float y) where T : MonoBehaviour, new()
    {
        GameObject o = Obj(name, parent, x, y, null);
        T display = o.AddComponent<T>();
        // Slots are the display type's public SpriteRenderer fields. Slot i sits at x = 0.4(i - (n
        // - 1)/2) around the display, so three slots land at -0.4, 0 and 0.4.
        var slots = typeof(T).GetFields().Where(f => f.FieldType == typeof(SpriteRenderer)).ToList();
        for (int i = 0; i < slots.Count; i++)
            slots[i].SetValue(display, Obj(name + i, o, 0.4f * (i - (slots.Count - 1) / 2f), 0, null).AddComponent<SpriteRenderer>());
        // Every display type needs a public field named "sprites"; otherwise Field throws.
        Field(display, "sprites", digits);
        return display;
    }

    /// <summary>
    /// Finds only public fields; a name that matches none leaves GetField with null, and SetValue
    /// then throws.
    /// </summary>
    static void Field(object target, string name, object value) { target.GetType().GetField(name).SetValue(target, value); }

    /// <summary>The placeholder art's name for an object: its name with a small first letter.</summary>
    static string Role(string name) { return char.ToLower(name[0]) + name.Substring(1); }

    /// <summary>
    /// Placeholder sprite that carries only a name, which look prints.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    static Texture2D Tex(string name) { return new Texture2D { name = name }; }

    /// <summary>A button's normal and pressed sprites.</summary>
    static Sprite[] Pair(string name) { return new[] { Art(name), Art(name + "Pressed") }; }

    /// <summary>
    /// The length sets how long the stub audio source reports isPlaying after the clip is played.
    /// </summary>
    static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
}
