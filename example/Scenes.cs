// The scenes the scripts expect, built as Unity would load them: every object's fields set before
// its root is activated, so Awake sees them. Art and sounds are blank placeholders named for what
// they are.
using System;
using System.Collections.Generic;
using System.IO;
using FenveFen;
using PromoPlugin;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Parentless objects made during one build; they stay inactive until Build has set up the
    /// whole scene, then Build activates and forgets them.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    static void Build(string scene)
    {
        switch (scene)
        {
            case "InitScene": BuildInitScene(); break;
            // The Push scene holds only an object that leads back to MainMenu.
            case "Push": Obj("Back").AddComponent<SwitchBackToScene>().target_scene = Scenes.MainMenu; break;
            case "MainMenu": BuildMainMenu(); break;
        }
        // Activating only at the end means every field set in the build is already in place when
        // each script's Awake and OnEnable run.
        foreach (GameObject root in roots) root.SetActive(true);
        roots.Clear();
    }

    /// <summary>
    /// A parentless object is made inactive and queued in roots; a child needs neither, since its
    /// root's inactivity already keeps it from waking. SetParent with false keeps local values, and
    /// the local position then comes from x and y.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", params Type[] types)
    {
        var go = new GameObject(name, types) { tag = tag };
        if (parent == null) { go.SetActive(false); roots.Add(go); }
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static RectTransform UI(string name, Transform parent, float x, float y, float width, float height)
    {
        // Passing RectTransform among the component types is what makes the transform a
        // RectTransform, so the cast holds.
        var rt = (RectTransform)Obj(name, parent, x, y, "Untagged", typeof(RectTransform)).transform;
        rt.size = new Vector2(width, height);
        return rt;
    }

    static void BuildInitScene()
    {
        GameObject loader = Obj("SceneLoader");
        GameObject fade = Obj("Fade", loader.transform);
        fade.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        fade.SetActive(false);
        var scene_loader = loader.AddComponent<SceneLoader>();
        scene_loader.fadeScreen = fade;
        // OBTAVEL_Splash is the only splash scene listed.
        scene_loader.splash_scenes.Add(Scenes.OBTAVEL_Splash);
        loader.AddComponent<Initialiser>().dont_sleep = true;
        Obj("KeyListener").AddComponent<KeyListener>();
        Obj("ScreenShotTaker").AddComponent<ScreenShotTaker>();
        Obj("ManagerGoogle").AddComponent<ManagerGoogle>();
        var promo = Obj("PromoModule").AddComponent<PromoModule>();
        // debug is static, so this sets it for the module class as a whole, not for this instance
        // alone.
        PromoModule.debug = true;
        promo.publisher = "Example+Studio";
        // The first two icons are file URLs into an icons folder beside the program and the third
        // is a web address; LoadPackage hands on any icon it cannot fetch as null.
        string icons = "file://" + Path.Combine(AppContext.BaseDirectory, "icons") + "/";
        promo.items.Add(new PromoItem("com.example.racing", "com.example.racing", 3, "Racing", icons + "racing.png"));
        promo.items.Add(new PromoItem("com.example.trucks", "com.example.trucks", 2, "Trucks", icons + "trucks.png"));
        promo.items.Add(new PromoItem("com.example.boats", "com.example.boats", 1, "Boats", "https://promo.example/icons/boats.png"));
    }

    static void BuildMainMenu()
    {
        // Tagged MainCamera so Camera.main finds it; Host.ScreenPoint projects through that camera
        // for tap, drag and swipe.
        GameObject cam = Obj("Main Camera", null, 0, 0, "MainCamera");
        // A z of -10 replaces the position Obj set, leaving objects at z 0 ten units along the
        // camera's default viewing direction.
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        Obj("Fade", cam.transform).AddComponent<Renderer>().material.SetColor("_Color", new Color(0, 0, 0, 0));
        GameObject gui = Obj("GUI Camera", null, 20, 0);
        gui.AddComponent<Camera>().orthographicSize = 3;

        GameObject game = Obj("Game");
        var music = game.AddComponent<C_Music>();
        var menu = game.AddComponent<C_Menu>();
        var play = game.AddComponent<C_Game>();
        music.mh_AudioLocation = Obj("LocationMusic", game.transform).AddComponent<AudioSource>();
        music.mh_AudioLocation.loop = true;
        music.mh_AudioAction = Obj("ActionSound", game.transform).AddComponent<AudioSource>();
        // The clips are empty placeholders carrying only names, added to the C_Music lists in this
        // order.
        foreach (string clip in new[] { "GameMusic", "MenuMusic" }) music.ml_FonMusic.Add(new AudioClip { name = clip });
        foreach (string clip in new[] { "RightDrop", "WrongDrop", "SceneFinished", "PlayClick", "Click", "BackClick" }) music.ml_Sound.Add(new AudioClip { name = clip });

        GameObject menu_view = Obj("Menu");
        menu.mh_ButPlay = Button("ButPlay", menu_view, 0, 0, "ButtonPlay").transform;
        menu.mh_ButPlay.gameObject.AddComponent<Animation>();
        Button("ButStudio", menu_view, -6, -3, "ButtonStudio");
        // MusicOn and MusicOff share the same spot, (6, 3).
        music.mh_MusicOn = Button("MusicOn", menu_view, 6, 3, "ButtonMusicOn");
        music.mh_MusicOFF = Button("MusicOff", menu_view, 6, 3, "ButtonMusicOFF");
        Button("ButLike", menu_view, -6, 3, "ButtonLike");
        Button("ButBuy", menu_view, 0, -3, "ButtonBuy");
        Button("ButQuit", menu_view, 6, -3, "ButtonQuit");

        GameObject view = Obj("View");
        Button("ButBack", view, -8, 4, "ButtonBack").AddComponent<C_Border>().me_position = TextAnchor.MiddleLeft;
        // Frame is tagged Button but made with Obj rather than Button, so unlike the real buttons
        // it gets no collider.
        Obj("Frame", view.transform, 8, 4, "Button").AddComponent<C_Border>().me_position = TextAnchor.MiddleRight;
        var locations = new List<C_Location>();
        for (int i = 1; i <= 5; i++) locations.Add(Location(i, view));
        // Thirty entries cycle through the five locations: entry i is location i % 5 + 1, so
        // entries 0, 5, 10, 15, 20 and 25 are all Location1.
        for (int i = 0; i < 30; i++) play.ml_locations.Add(locations[i % locations.Count]);

        menu.mh_View = view;
        menu.mh_Menu = menu_view;
        menu.mc_music = music;
        // reclamapanel is an empty object, with nothing but its transform.
        menu.reclamapanel = Obj("reclamapanel").transform;
        play.mc_music = music;
        play.mc_menu = menu;

        Obj("MainMenuController").AddComponent<MainMenuController>();
        Obj("BannerMover").AddComponent<MoveBanner>();
        Obj("BackKey").AddComponent<SwitchBackToScene>().target_scene = Scenes.MainMenu;

        GameObject canvas = Obj("Canvas", null, -7.5f, 0);
        canvas.AddComponent<Canvas>().pixelPerfect = true;
        // A scale of 0.01 makes one UI unit a hundredth of a world unit, so the 150 by 300 strip
        // spans 1.5 by 3 world units.
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        RectTransform strip = UI("PromoStrip", canvas.transform, 0, 0, 150, 300);
        var promo_ui = strip.gameObject.AddComponent<PromoAnimatedUI>();
        promo_ui.scroller = strip;
        RectTransform mask = UI("Mask", strip, 0, 0, 100, 100);
        mask.gameObject.SetActive(false);
        RectTransform icon = UI("Icon", mask, 0, 0, 100, 100);
        icon.gameObject.AddComponent<Image>();
        icon.gameObject.AddComponent<PromoButton>();
        UI("Label", icon, 0, -60, 100, 20).gameObject.AddComponent<Text>();
        var mover = mask.gameObject.AddComponent<MovableIcon>();
        mover.direction = MovableObject.Directions.Vertical;
        mover.obj = icon;
        mover.mask = mask;
        // The event object is set before AddListener, which needs an instance to attach the
        // strip's handler to.
        mover.OnItemRepositioned = new MovableIcon.ItemRepositionedEvent();
        mover.OnItemRepositioned.AddListener(promo_ui.OnItemRepositioned);
        UI("Publisher", canvas.transform, 0, -250, 100, 50).gameObject.AddComponent<OpenPublishserAccount>();
    }

    static GameObject Button(string name, GameObject parent, float x, float y, string tag)
    {
        GameObject button = Obj(name, parent.transform, x, y, tag);
        // Every button gets the same 1.5 by 1 collider, whatever its name or place.
        button.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 1);
        return button;
    }

    /// <summary>One scene of the puzzle: pieces on a strip at the right, each with its target, the sea and a background.</summary>
    static C_Location Location(int n, GameObject view)
    {
        GameObject root = Obj("Location" + n, view.transform);
        // Switched off on its own rather than through roots, since it has a parent; it therefore
        // stays inactive when View is activated with the other roots.
        root.SetActive(false);
        var location = root.AddComponent<C_Location>();
        location.mh_items = Obj("items", root.transform, 8, 0);
        // A blank 200 by 800 texture made into a sprite of its whole area, pivoted at the centre.
        location.mh_items.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(200, 800) { name = "strip" }, new Rect(0, 0, 200, 800), new Vector2(0.5f, 0.5f));
        location.mh_items.AddComponent<C_Border>().me_position = TextAnchor.MiddleRight;
        for (int k = 1; k <= 2; k++)
        {
            // Two pieces per location at local y 4.5 - 3k, so 1.5 for the first and -1.5 for the
            // second, one unit left of the strip's centre and tagged item.
            GameObject piece = Obj("Piece" + n + "_" + k, location.mh_items.transform, -1, 4.5f - 3 * k, "item");
            piece.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            piece.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
            // Each piece's target hangs from the location root, not from the strip: x is 4k - 8,
            // so -4 and 0, and y is n % 3 - 1, so 0, 1, -1, 0, 1 for locations 1 to 5.
            piece.AddComponent<C_ItemScale>().mh_Point = Obj("Point" + n + "_" + k, root.transform, 4 * k - 8, n % 3 - 1).transform;
        }
        // Each location has two objects named sea: this one under the root, holding the moving
        // wave, and another under bg.
        location.mh_sea = Obj("sea", root.transform, 0, -4);
        Obj("wave", location.mh_sea.transform, 3, 0).AddComponent<C_MoveSea>();
        GameObject bg = Obj("bg", root.transform);
        // Only odd-numbered locations get an animated sun.
        if (n % 2 == 1) Obj("sun", bg.transform, -6, 4).AddComponent<Animation>();
        GameObject sea = Obj("sea", bg.transform, 0, -4);
        // Even locations get sea parts 1, 2 and 3; odd ones get 1_2 and 3_2.
        foreach (string part in n % 2 == 0 ? new[] { "1", "2", "3" } : new[] { "1_2", "3_2" })
            Obj(part, sea.transform).AddComponent<Animation>();
        return location;
    }
}
