/*
 * Checks the level-select flow: BookMove's book shelf, MapMove's level map, the UIBtnEven1 menu
 * and WinLoad at a level's end. The shelf slides by swipe and opens a book on click; the map has a
 * star mask and a return button. The saved PlayerPrefs key Lv decides which books open and where
 * the map starts. Scenes load through SceneManager, and Engine.Scenes callbacks rebuild the
 * objects on each load, so the locals those lambdas capture are reassigned to the newest
 * instances. Shelf, Map, Menu and Music build the scenes, and AssertRow checks the shelf layout.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The book shelf, the level map, the in-level menu and the level end.</summary>
public class LevelSelectTests
{
    /// <summary>
    /// LeftOf and RightOf are 100 px either side of Centre, far enough for a press and release to
    /// count as a swipe.
    /// </summary>
    static readonly Vector2 Centre = new Vector2(960, 540), LeftOf = new Vector2(860, 540), RightOf = new Vector2(1060, 540);

    static string Active => SceneManager.GetActiveScene().name;

    [Fact]
    public void BookShelf_SwipeSlidesRowAndReleaseOpensBook()
    {
        SceneKit.Fresh("LevelSelect");
        PlayerPrefs.SetInt("Lv", 3);
        BookMove shelf = Shelf(out GameObject open, out BookMaskLoad mask);
        Engine.Step();
        Transform book2 = shelf.transform.GetChild(1);
        // In the scene the second book is locked; the saved Lv of 3 switches its cover collider on
        // and gives it the Cover4 material.
        Assert.True(shelf.shu2.GetComponent<BoxCollider>().enabled); // Lv above 2 unlocks the second book
        Assert.StartsWith("Cover4", book2.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.name);

        SceneKit.Swipe(Centre, LeftOf); // pressed on the first book, but the drag makes it a swipe
        Engine.Run(0.5f);
        // Half a second is 30 frames at 0.1 a frame, and the 2-unit slide needs 20 of them, so the
        // row has settled with book index 1 in the centre.
        AssertRow(shelf, 1);
        Assert.True(shelf.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(open.activeSelf);

        // The click at the screen centre now hits book 2's cover, which was moved under Centre by
        // the slide.
        Engine.Gui(EventType.MouseDown, Centre);
        Engine.Gui(EventType.MouseUp, Centre);
        Assert.False(book2.gameObject.activeSelf);
        Assert.True(open.activeSelf);
        // Unity's Vector3 == compares with a small tolerance, so this checks that the open book
        // sits where book 2 stood.
        Assert.True(open.transform.position == book2.position);
        // The open book's three parts share book 2's materials: the cover comes from meshshu4
        // (Cover4) and the pages from meshshu5 (Page5).
        for (int i = 0; i < 3; i++)
        {
            Renderer r = open.transform.Find("对象00" + (i + 1)).GetComponent<Renderer>();
            Assert.Same(book2.GetChild(i).GetComponent<MeshRenderer>().sharedMaterial, r.sharedMaterial);
            Assert.StartsWith(i == 0 ? "Cover4" : "Page5", r.sharedMaterial.name);
        }
        // Opening disables the shelf and sets the mask's target to LevelSelect_2, the name of book
        // 2's child 3.
        Assert.False(shelf.enabled);
        Assert.Equal("LevelSelect_2", mask.loadSceneName);

        // OpenMask shows the mask, and LoadScene then needs one frame for the load to take effect.
        open.GetComponent<BookOpen>().OpenMask();
        Assert.True(mask.gameObject.activeSelf);
        mask.LoadScene();
        Engine.Step();
        Assert.Equal("LevelSelect_2", Active);
    }

    [Fact]
    public void BookShelf_SwipePastEitherEndOfTheRowMovesNothing()
    {
        SceneKit.Fresh("LevelSelect");
        BookMove shelf = Shelf(out _, out _);
        Engine.Step();
        SceneKit.Swipe(Centre, RightOf); // asks for a book before the first
        Engine.Run(0.5f);
        AssertRow(shelf, 0);
        Assert.False(shelf.leftTrue);
        for (int i = 0; i < 2; i++)
        {
            // Two left swipes carry the row from the first book to the last, centre index 2.
            SceneKit.Swipe(Centre, LeftOf);
            Engine.Run(0.5f);
        }
        AssertRow(shelf, 2);
        SceneKit.Swipe(Centre, LeftOf); // asks for a book after the last
        Engine.Run(0.5f);
        AssertRow(shelf, 2);
        Assert.False(shelf.rightTrue);
        // After the refused swipe, the direction enum is back at None and neither slide flag is
        // set.
        Assert.Equal(BookMoveLeftRight.None, shelf.bookMoveLeftRight);
    }

    [Fact]
    public void BookShelf_BooksAfterTheCentreStayTwoApartAfterEachSlide()
    {
        SceneKit.Fresh("LevelSelect");
        BookMove shelf = Shelf(out _, out _);
        Engine.Step();
        // A left slide then a right slide must return every book to the start layout, not drift
        // from the 2-unit spacing.
        SceneKit.Swipe(Centre, LeftOf);
        Engine.Run(0.5f);
        AssertRow(shelf, 1);
        SceneKit.Swipe(Centre, RightOf);
        Engine.Run(0.5f);
        AssertRow(shelf, 0);
    }

    [Fact]
    public void BookShelf_SecondBookStaysShutWithSavedLv2()
    {
        SceneKit.Fresh("LevelSelect");
        PlayerPrefs.SetInt("Lv", 2);
        BookMove shelf = Shelf(out GameObject open, out BookMaskLoad mask);
        Engine.Step();
        SceneKit.Swipe(Centre, LeftOf);
        Engine.Run(0.5f);
        AssertRow(shelf, 1);
        // With Lv 2 the second book is still locked. The click leaves it shown, keeps the shelf
        // enabled, sets no scene name, and its cover keeps the Locked material.
        Engine.Gui(EventType.MouseDown, Centre);
        Engine.Gui(EventType.MouseUp, Centre);
        Assert.True(shelf.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(open.activeSelf);
        Assert.True(shelf.enabled);
        Assert.Null(mask.loadSceneName);
        Assert.Equal("Locked", shelf.shu2.GetComponent<MeshRenderer>().sharedMaterial.name);
    }

    [Fact]
    public void LevelMap_StartSwipeStarMaskReturnAndReset()
    {
        SceneKit.Fresh();
        // With Lv 1 the map is expected to start at x -235, with the animator's level_2 and
        // islevel_point_2 flags on and the level_1 flags off.
        PlayerPrefs.SetInt("Lv", 1);
        BackMusicManagement music = Music();
        MapMove map = null;
        MaskLv mask = null;
        GameObject setBtn = null;
        // The callback runs on every load of LevelSelect_1, so map, mask and setBtn always refer
        // to the objects of the latest load.
        Engine.Scenes["LevelSelect_1"] = () => map = Map(out mask, out setBtn);
        Open("LevelSelect_1");
        RectTransform rect = (RectTransform)map.transform;
        Animator anim = map.GetComponent<Animator>();
        Assert.Equal(-235f, rect.anchoredPosition.x);
        Assert.True(anim.GetBool("level_2") && anim.GetBool("islevel_point_2"));
        Assert.False(anim.GetBool("level_1") || anim.GetBool("islevel_point_1"));

        Engine.Gui(EventType.MouseDown, Centre);
        Engine.Gui(EventType.MouseDrag, RightOf);
        Engine.Run(1); // 40 frames of 11.75 from -235 to 235
        Engine.Gui(EventType.MouseUp, RightOf);
        Assert.Equal(235f, rect.anchoredPosition.x);
        Assert.False(map.rightTrue);

        GameObject star = map.transform.Find("Star2/SampleScene 2").gameObject;
        Transform glow = star.transform.parent.GetChild(1);
        // PanMask reads the selected object from EventSystem.current, which is how it knows which
        // star was pressed.
        EventSystem.current.currentSelectedGameObject = star;
        map.PanMask();
        Assert.True(music.btnClickMusic.isPlaying);
        Assert.Same(music.btnMusicClip, music.btnClickMusic.clip);
        // At 0.25 s the glow is mid-grow and the mask is still hidden. By 0.55 s the glow is at
        // 1.3, the mask shows, the settings button is hidden, and buttonName holds the selected
        // button's name.
        Engine.Run(0.25f);
        Assert.InRange(glow.localScale.x, 1.01f, 1.29f);
        Assert.False(mask.gameObject.activeSelf);
        Engine.Run(0.3f);
        Assert.Equal(1.3f, glow.localScale.x);
        Assert.True(mask.gameObject.activeSelf);
        Assert.False(setBtn.activeSelf);
        Assert.Equal("SampleScene 2", mask.buttonName);
        // Lv1 loads the scene named in buttonName, here SampleScene 2.
        mask.Lv1();
        Engine.Step();
        Assert.Equal("SampleScene 2", Active);

        Open("LevelSelect_1"); // back on the map
        // ReSetIntLv writes Lv 0 to PlayerPrefs.
        map.ReSetIntLv();
        Assert.Equal(0, PlayerPrefs.GetInt("Lv"));
        Transform back = map.transform.Find("btn_Return");
        EventSystem.current.currentSelectedGameObject = back.gameObject;
        // ReturnLoad grows the back button first and loads LevelSelect only later: it has not
        // loaded at 0.1 s but has by 0.25 s.
        map.ReturnLoad();
        Engine.Run(0.1f);
        Assert.InRange(back.localScale.x, 1.01f, 1.09f);
        Assert.Equal("LevelSelect_1", Active);
        Engine.Run(0.15f);
        Assert.Equal("LevelSelect", Active);
    }

    // The left slide must snap at -235, the end it heads for.
    [Fact]
    public void MapMove_LeftSlideEndsExactlyAtMinus235AndStops()
    {
        SceneKit.Fresh("LevelSelect_1");
        Music();
        MapMove map = Map(out _, out _);
        Engine.Step();
        // The drag heads left from x 0, toward the -235 end.
        Engine.Gui(EventType.MouseDown, Centre);
        Engine.Gui(EventType.MouseDrag, LeftOf);
        Engine.Run(0.5f); // 20 frames of 11.75 reach -235 from 0; 10 more would overshoot without the snap
        Engine.Gui(EventType.MouseUp, LeftOf);
        Assert.Equal(-235f, ((RectTransform)map.transform).anchoredPosition.x);
        Assert.False(map.leftTrue);
    }

    [Fact]
    public void InLevelMenu_VolumesPanelDropDownAndSceneButtons()
    {
        SceneKit.Fresh();
        BackMusicManagement music = Music();
        MapMove map = null;
        UIBtnEven1 menu = null;
        // The same build runs for every scene name, so each load makes a fresh map and menu and
        // reassigns map and menu.
        Action build = () => { map = Map(out _, out _); menu = Menu(map.gameObject); };
        foreach (string s in new[] { "LevelSelect_1", "StartGame 1", "LevelSelect" }.Concat(Enumerable.Range(1, 9).Select(n => "SampleScene " + n)))
            Engine.Scenes[s] = build;
        Open("LevelSelect_1");

        // VolumeOn toggles the effect sources between volume 0 and 1. Its icon sprite is 6 when
        // muted and 7 when on, and each press plays the click clip.
        menu.VolumeOn();
        Assert.Equal(0, music.musicVolume);
        Assert.All(new[] { music.foodMusic, music.btnClickMusic, music.rotateMusic }, s => Assert.Equal(0, s.volume));
        Assert.Equal("6", menu.btn_Volume.GetComponent<Image>().sprite.name);
        Assert.True(music.btnClickMusic.isPlaying);
        Assert.Same(music.btnMusicClip, music.btnClickMusic.clip);
        menu.VolumeOn();
        Assert.Equal(1, music.musicVolume);
        Assert.All(new[] { music.foodMusic, music.btnClickMusic, music.rotateMusic }, s => Assert.Equal(1, s.volume));
        Assert.Equal("7", menu.btn_Volume.GetComponent<Image>().sprite.name);
        // BackVolumeOn toggles the background music volume the same way, with the same 6/7 icons.
        menu.BackVolumeOn();
        Assert.Equal(0, music.backMusicVolume);
        Assert.Equal(0, music.back.volume);
        Assert.Equal("6", menu.btn_BackVolume.GetComponent<Image>().sprite.name);
        menu.BackVolumeOn();
        Assert.Equal(1, music.back.volume);
        Assert.Equal("7", menu.btn_BackVolume.GetComponent<Image>().sprite.name);
        menu.BackVolumeOn(); // muted again, for the new menu below

        UIBtnEven1 old = menu;
        menu.RemoveGame(); // restart: the same scene again, with a new menu
        Engine.Step();
        // Two steps: one for the load and one for the new scene's scripts to wake, the same as
        // Open.
        Engine.Step();
        Assert.Equal("LevelSelect_1", Active);
        Assert.True(old == null);

        menu.Panel(); // the new menu's icons follow the kept volumes
        Assert.Equal("7", menu.btn_Volume.GetComponent<Image>().sprite.name);
        Assert.Equal("6", menu.btn_BackVolume.GetComponent<Image>().sprite.name);
        Assert.False(menu.backVolumeON);
        // Panel turns on the settings panel and both blur filters, and disables the view under it.
        // The second call reverses all of these.
        CameraFilterPack_Blur_Movie blurMain = menu.mainCamera.GetComponent<CameraFilterPack_Blur_Movie>();
        CameraFilterPack_Blur_Movie blurUi = menu.Camera.GetComponent<CameraFilterPack_Blur_Movie>();
        Assert.True(menu.panel.activeSelf && blurMain.enabled && blurUi.enabled);
        Assert.False(map.enabled);
        menu.Panel();
        Assert.False(menu.panel.activeSelf || blurMain.enabled || blurUi.enabled);
        Assert.True(map.enabled);

        Image down = menu.btn_down.GetComponent<Image>();
        // DropDown alternates: the first call gives ui9 with isDown, the second ui8 with isUp and
        // isDown cleared, and the third isDown again with isUp cleared.
        menu.DropDown();
        Assert.Equal("ui9", down.sprite.name);
        Assert.True(menu.btnGrid.GetBool("isDown"));
        menu.DropDown();
        Assert.Equal("ui8", down.sprite.name);
        Assert.True(menu.btnGrid.GetBool("isUp") && !menu.btnGrid.GetBool("isDown"));
        menu.DropDown();
        Assert.True(menu.btnGrid.GetBool("isDown") && !menu.btnGrid.GetBool("isUp"));

        // NextGame is expected to load SampleScene 3, which is the name Menu gives btn_NextGame.
        var presses = new[] { ("RemoveHome", "StartGame 1"), ("NextGame", "SampleScene 3"), ("BookGame", "LevelSelect") }
            .Concat(Enumerable.Range(1, 9).Select(n => ("Lv" + n, "SampleScene " + n)));
        foreach ((string method, string scene) in presses)
        {
            // SendMessage calls each button method by name on the current menu. The first Step
            // completes the load; the second lets the rebuilt menu start before the next press.
            menu.gameObject.SendMessage(method);
            Engine.Step();
            Assert.Equal(scene, Active);
            Engine.Step();
        }
    }

    [Fact]
    public void Menu_SettingsPanelOnTheShelfHoldsTheBooksStill()
    {
        SceneKit.Fresh("LevelSelect");
        Music();
        BookMove shelf = Shelf(out _, out _);
        UIBtnEven1 menu = Menu(shelf.gameObject);
        Engine.Step();
        // While the settings panel is open the shelf is disabled, so the swipe leaves the row at
        // the first book.
        menu.Panel();
        Assert.False(shelf.enabled);
        SceneKit.Swipe(Centre, LeftOf);
        Engine.Run(0.5f);
        AssertRow(shelf, 0);
        menu.Panel();
        Assert.True(shelf.enabled);
    }

    [Fact]
    public void LevelEnd_LvSceneLogsPassAndLoadsMapNowSceneReloads()
    {
        SceneKit.Fresh();
        PlayerPrefs.SetInt("Lv", 1);
        WinLoad win = null;
        Engine.Scenes["SampleScene 1"] = () => win = SceneKit.Add<WinLoad>("pan_Win");
        Open("SampleScene 1");
        WinLoad first = win;
        // NowScene reloads the same scene: the old WinLoad is destroyed, a new one is built, and
        // nothing is logged.
        win.NowScene();
        Engine.Step();
        Assert.Equal("SampleScene 1", Active);
        Assert.True(first == null);
        Assert.NotSame(first, win);
        Assert.Empty(Obberel.AppLogger.Calls);

        win.LvScene(); // the level id is the name after its 12th character: "1"
        Engine.Step();
        // LvScene logs a pass and sub-level 1, then loads the map for saved Lv 1.
        Assert.Equal(new[] { "onPassFail(true)", "onSubEnd(1)" }, Obberel.AppLogger.Calls);
        Assert.Equal("LevelSelect_1", Active);
    }

    [Theory]
    [InlineData(-1, "SampleScene 3")] // no saved Lv: nothing logged, nothing loads
    [InlineData(2, "LevelSelect_1")]
    [InlineData(3, "LevelSelect_2")]
    public void WinLoad_NoSavedLvStaysAndLv3IsTheFirstOnTheSecondMap(int lv, string expected)
    {
        SceneKit.Fresh("SampleScene 3");
        // For lv -1 no Lv key is written, and LvScene is expected to log nothing and stay on
        // SampleScene 3.
        if (lv >= 0)
            PlayerPrefs.SetInt("Lv", lv);
        WinLoad win = SceneKit.Add<WinLoad>("pan_Win");
        Engine.Step();
        win.LvScene();
        Engine.Step();
        Assert.Equal(expected, Active);
        // Every saved Lv logs the same level id, 3, taken from the scene name "SampleScene 3"
        // after its 12th character.
        Assert.Equal(lv < 0 ? new string[0] : new[] { "onPassFail(true)", "onSubEnd(3)" }, Obberel.AppLogger.Calls);
    }

    static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(); // the load builds the scene
        Engine.Step(); // its scripts wake and start
    }

    /// <summary>Centre book at x 0, scale 3, child 3 shown; the others 2 apart, scale 2.</summary>
    static void AssertRow(BookMove shelf, int centre)
    {
        // LevelNow counts from 1 while the centre index counts from 0.
        Assert.Equal(centre + 1, shelf.LevelNow);
        for (int i = 0; i < 3; i++)
        {
            Transform book = shelf.transform.GetChild(i);
            // Each axis may differ by 1e-4, which absorbs small float error left by the
            // frame-by-frame slides.
            Func<Vector3, Vector3, bool> near = (a, b) => Math.Abs(a.x - b.x) < 1e-4f && Math.Abs(a.y - b.y) < 1e-4f && Math.Abs(a.z - b.z) < 1e-4f;
            Assert.True(near(book.position, new Vector3(2 * (i - centre), 0, 0)), $"book {i} at {book.position}");
            Assert.True(near(book.localScale, Vector3.one * (i == centre ? 3 : 2)), $"book {i} scale {book.localScale}");
            Assert.Equal(i == centre, book.GetChild(3).gameObject.activeSelf);
        }
    }

    /// <summary>The music object kept from the title screen, already started.</summary>
    static BackMusicManagement Music()
    {
        BackMusicManagement music = SceneKit.Music();
        music.btnMusicClip = new AudioClip { name = "click" };
        // Kept across loads, so the same sources and clip stay available to every scene opened by
        // Open or by a menu button.
        UnityEngine.Object.DontDestroyOnLoad(music);
        Engine.Step();
        return music;
    }

    static GameObject MainCamera()
    {
        GameObject cam = SceneKit.Make("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        // At z -10 the camera looks toward the row at z 0, which lets screen-centre clicks reach
        // the centred book.
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>Three books 2 apart, the first centred; each has three meshes (child 0, the cover, is the
    /// layer-8 collider) and child 3 named after its scene. The second book is locked in the scene.</summary>
    static BookMove Shelf(out GameObject open, out BookMaskLoad mask)
    {
        MainCamera();
        BookMove shelf = SceneKit.Add<BookMove>("ShuAll");
        shelf.moveSpeed = 6; // 0.1 a frame: one 2-unit spacing in 20 frames
        for (int b = 0; b < 3; b++)
        {
            Transform book = SceneKit.Make("Book" + (b + 1), shelf.transform).transform;
            for (int c = 1; c <= 3; c++)
                SceneKit.Add<MeshRenderer>("对象00" + c, book).sharedMaterial = new Material { name = "Locked" };
            GameObject cover = book.GetChild(0).gameObject;
            cover.layer = 8;
            // Only the covers of books 1 and 3 start with an enabled collider; book 2's is enabled
            // by a saved Lv above 2.
            cover.AddComponent<BoxCollider>().enabled = b != 1;
            // Child 3 is shown only for the centred book, and its name is the scene that book
            // opens.
            SceneKit.Make("LevelSelect_" + (b + 1), book).SetActive(b == 0);
            book.localPosition = new Vector3(2 * b, 0, 0);
            book.localRotation = Quaternion.Euler(0, 180, 0); // faces the camera: its own right is the screen's left
            book.localScale = Vector3.one * (b == 0 ? 3 : 2);
        }
        shelf.shu1 = shelf.transform.GetChild(0).GetChild(0).gameObject;
        shelf.shu2 = shelf.transform.GetChild(1).GetChild(0).gameObject;
        shelf.shu3 = shelf.transform.GetChild(2).GetChild(0).gameObject;
        // meshshu4 and meshshu5 carry the Cover4 and Page5 materials an unlocked book is given.
        shelf.meshshu4 = SceneKit.Make("meshshu4", null, typeof(MeshRenderer));
        shelf.meshshu4.GetComponent<MeshRenderer>().sharedMaterial = new Material { name = "Cover4" };
        shelf.meshshu5 = SceneKit.Make("meshshu5", null, typeof(MeshRenderer));
        shelf.meshshu5.GetComponent<MeshRenderer>().sharedMaterial = new Material { name = "Page5" };

        // The open book has the same three part names as a shelf book, so materials are matched
        // part for part.
        open = SceneKit.Make("BookOpen");
        SceneKit.Make("对象001", open.transform, typeof(SkinnedMeshRenderer));
        SceneKit.Make("对象002", open.transform, typeof(SkinnedMeshRenderer));
        SceneKit.Make("对象003", open.transform, typeof(MeshRenderer));
        mask = SceneKit.Add<BookMaskLoad>("pan_Mask");
        mask.gameObject.SetActive(false);
        open.AddComponent<BookOpen>().pan_Mask = mask.gameObject;
        open.SetActive(false);
        shelf.bookOpen = open;
        shelf.loadScence = mask.gameObject;
        return shelf;
    }

    /// <summary>The level map at x 0 with a star (its button named after the scene, then its glow), a
    /// return button, the star mask and the settings button.</summary>
    static MapMove Map(out MaskLv mask, out GameObject setBtn)
    {
        MainCamera();
        // Setting EventSystem.current lets the tests pick the pressed button through
        // currentSelectedGameObject.
        EventSystem.current = SceneKit.Add<EventSystem>("EventSystem");
        MapMove map = SceneKit.Make("Map", null, typeof(RectTransform), typeof(Animator)).AddComponent<MapMove>();
        map.moveSpeed = 705; // 11.75 a frame at 60 fps: 20 frames from 0 to either end
        GameObject star = SceneKit.Make("Star2", map.transform);
        SceneKit.Make("SampleScene 2", star.transform, typeof(Image), typeof(Button));
        SceneKit.Make("Glow", star.transform, typeof(Image));
        SceneKit.Make("btn_Return", map.transform, typeof(Image), typeof(Button));
        mask = SceneKit.Add<MaskLv>("pan_mask");
        mask.gameObject.SetActive(false);
        map.pan_mask = mask.gameObject;
        // setBtn is hidden when the star mask opens.
        map.setBtn = setBtn = SceneKit.Make("btn_Set");
        return map;
    }

    /// <summary>The menu canvas over a shelf or map (view), blurring the main camera and its own.</summary>
    static UIBtnEven1 Menu(GameObject view)
    {
        UIBtnEven1 menu = SceneKit.Add<UIBtnEven1>("Canvas");
        Transform t = menu.transform;
        // Both fields take the same view, so Panel disables whichever of shelf or map the scene
        // has.
        menu.ShuAll = menu.mapMove = view;
        menu.mainCamera = Camera.main.gameObject;
        menu.mainCamera.AddComponent<CameraFilterPack_Blur_Movie>().enabled = false;
        menu.Camera = SceneKit.Make("UICamera", null, typeof(Camera), typeof(CameraFilterPack_Blur_Movie));
        menu.Camera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = false;
        menu.panel = SceneKit.Make("pan_Set", t);
        menu.panel.SetActive(false);
        menu.btn_Volume = SceneKit.Make("btn_Volume", t, typeof(Image), typeof(Button)).GetComponent<Button>();
        menu.btn_BackVolume = SceneKit.Make("btn_BackVolume", t, typeof(Image), typeof(Button)).GetComponent<Button>();
        menu.btn_down = SceneKit.Make("btn_down", t, typeof(Image)).transform;
        menu.btnGrid = SceneKit.Make("btnGrid", t, typeof(Animator)).GetComponent<Animator>();
        menu.btn_NextGame = SceneKit.Make("SampleScene 3", t, typeof(Button)).GetComponent<Button>();
        return menu;
    }
}
