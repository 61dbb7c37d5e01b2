using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The cube map's slice turns (MapControl, PlayControl2), the level UI
/// (UIBtnEven), the level-one tutorial panels (UIbtn1) and the level-two animation button.</summary>
public class CubeMapTests
{
    sealed class Lv
    {
        public MapControl mc;
        public PlayControl2 pc;
        public Transform map, player;
        public Transform[] c = new Transform[12];
        public BackMusicManagement bm;
        public GameObject cam;
        public UIBtnEven ui;
    }

    static readonly string[] Sides = { "Right", "Left", "Top", "Down", "Front", "Backward" };

    // cube1..cube11: cube1-4 the upper middle layer, 5-8 the lower one, 9 upper middle, 10 and 11 the top layer.
    static readonly Vector3[] At = { default, new(5, 5, -5), new(5, 5, 5), new(-5, 5, 5), new(-5, 5, -5),
        new(5, -5, -5), new(5, -5, 5), new(-5, -5, 5), new(-5, -5, -5), new(2, 5, -2), new(2, 10, 2), new(-2, 10, 2) };

    static readonly Vector2 Mid = new(960, 540);

    static GameObject G(string n, Transform p = null, bool on = true)
    {
        GameObject g = SceneKit.Make(n, p);
        g.SetActive(on);
        return g;
    }

    /// <summary>Null GameObject and Button fields get objects named after the field (inactive panels).</summary>
    static void Fill(Component t)
    {
        foreach (var f in t.GetType().GetFields().Where(f => f.GetValue(t) == null))
            if (f.FieldType == typeof(GameObject))
                f.SetValue(t, G(f.Name, t.transform, false));
            else if (f.FieldType == typeof(Button))
                f.SetValue(t, SceneKit.Make(f.Name, t.transform, typeof(Image)).AddComponent<Button>());
    }

    static GameObject Cam(string n, bool on)
    {
        GameObject g = G(n, null, on);
        g.AddComponent<CameraFilterPack_Blur_Movie>().enabled = false;
        return g;
    }

    /// <summary>A cube-map level: the music manager kept from the title, eleven blocks (each with its
    /// highlight child 0 and eight markers under child 1) and the player under the map, PlayControl2's
    /// six pivots at the origin, MapControl, and with ui the level canvas with UIBtnEven.</summary>
    static Lv Build(Vector3 playerAt, bool ui = false)
    {
        var L = new Lv();
        L.bm = SceneKit.Music();
        L.bm.can.SetActive(false);
        L.bm.rotateClip = new AudioClip();
        L.bm.btnMusicClip = new AudioClip();
        Object.DontDestroyOnLoad(L.bm.gameObject);
        Engine.Step();

        L.cam = Cam("MainCamera", true);
        L.cam.tag = "MainCamera";
        L.cam.AddComponent<Camera>();
        L.map = G("Map").transform;
        for (int i = 1; i < 12; i++)
        {
            GameObject b = G("Cube (" + i + ")", L.map);
            b.transform.position = At[i];
            b.AddComponent<BoxCollider>();
            G("light", b.transform, false);
            GameObject marks = G("marks", b.transform, false);
            for (int k = 0; k < 8; k++)
                G("m" + k, marks.transform);
            L.c[i] = b.transform;
        }
        L.player = G("Player", L.map).transform;
        L.player.position = playerAt;
        L.pc = L.player.gameObject.AddComponent<PlayControl2>();
        L.pc.parentTransform = L.map;
        foreach (string s in Sides)
            typeof(PlayControl2).GetField(s + "_gameall").SetValue(L.pc, G(s));
        L.mc = SceneKit.Add<MapControl>("MapControl");
        L.mc.playControl2 = L.pc;
        L.mc.player = L.player;
        L.mc.layerMask = 1;
        for (int i = 1; i < 12; i++)
            typeof(MapControl).GetField("cube" + i).SetValue(L.mc, L.c[i]);
        Fill(L.mc);
        if (ui)
        {
            GameObject cv = G("Canvas");
            UIBtnEven u = L.ui = cv.AddComponent<UIBtnEven>();
            u.player = L.player.gameObject;
            u.mapControl = L.mc;
            u.mainCamera = L.cam;
            L.cam.SetActive(false);
            u.Camera = Cam("Camera", true);
            u.Camera.transform.position = new Vector3(1, 2, -30);
            u.secondCamera = Cam("SecondCamera", false);
            u.btn_MapRotate = SceneKit.Make("Btn_MapRotate", G("Pan_game", cv.transform).transform, typeof(Image)).AddComponent<Button>();
            u.btn_down = SceneKit.Make("down", cv.transform, typeof(Image)).transform;
            u.btnGrid = SceneKit.Add<Animator>("grid", cv.transform);
            GameObject prompt = L.pc.PromptPanel = G("PromptPanel", cv.transform, false);
            GameObject dialog = G("Icon_dialog", prompt.transform);
            G("btn_ChangeCamer", dialog.transform);
            G("btn_MapRotateTrue", dialog.transform, false);
            L.pc.text = SceneKit.Add<Text>("text", prompt.transform);
            Fill(u);
            u.btn_NextGame.name = "SampleScene 4";
        }
        Engine.Step();
        return L;
    }

    static bool On(Transform t, int child = -1) => (child < 0 ? t : t.GetChild(child)).gameObject.activeSelf;

    static string Spr(Component c) => c.GetComponent<Image>().sprite.name;

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Aims the rotate-mode camera at a block and presses the screen centre on it.</summary>
    static void Press(Lv L, int cube)
    {
        L.cam.transform.position = L.c[cube].position - new Vector3(0, 0, 2);
        Engine.Gui(EventType.MouseDown, Mid);
    }

    /// <summary>Press on a block, drag to the given screen offsets from the press (origin bottom left),
    /// release, a second for a turn to land; then the slices that stand turned.</summary>
    static string Turn(Lv L, int cube, params float[] drags)
    {
        Press(L, cube);
        for (int i = 0; i < drags.Length; i += 2)
            Engine.Gui(EventType.MouseDrag, Mid + new Vector2(drags[i], drags[i + 1]));
        Engine.Gui(EventType.MouseUp, Mid);
        Engine.Run(1);
        return Turned(L);
    }

    /// <summary>Each slice pivot standing at 90 or 270 degrees about its axis, e.g. "Top270 Front90".</summary>
    static string Turned(Lv L) => string.Join(" ", Enumerable.Range(0, 6).SelectMany(i => new[] { 90, 270 }
        .Where(a => ((GameObject)typeof(PlayControl2).GetField(Sides[i] + "_gameall").GetValue(L.pc)).transform.localRotation
            == Quaternion.Euler((i < 2 ? Vector3.right : i < 4 ? Vector3.up : Vector3.forward) * a))
        .Select(a => Sides[i] + a)));

    [Fact]
    public void CubeMap_PressAndDragTurnsAllowedSliceWithEaseThenSnapsAndHandsBlocksBack()
    {
        SceneKit.Fresh("SampleScene 3");
        Lv L = Build(new Vector3(-5, 6, 5)); // player on the left-up quadrant
        Transform top = L.pc.Top_gameall.transform, marks = L.c[1].GetChild(1);
        AudioSource fx = L.bm.rotateMusic;
        L.c[3].GetChild(0).gameObject.SetActive(true); // the left-up quadrant's highlight

        Press(L, 1); // not in rotate mode: nothing
        Engine.Gui(EventType.MouseDrag, Mid + new Vector2(20, 0));
        Assert.False(On(marks) || fx.isPlaying);

        L.mc.MapRotateState = true;
        Press(L, 1);
        Engine.Gui(EventType.MouseUp, Mid); // a tap without a drag, then a press that hits no block
        L.cam.transform.position = new Vector3(0, 50, -2);
        Engine.Gui(EventType.MouseDown, Mid);
        Engine.Gui(EventType.MouseDrag, Mid + new Vector2(20, 0));
        Engine.Gui(EventType.MouseUp, Mid);
        Assert.False(fx.isPlaying);
        Press(L, 1); // block (5, 5, -5): top or right slice
        Assert.True(On(marks));
        Assert.Equal("01456", string.Concat(Enumerable.Range(0, 8).Where(k => On(marks, k))));
        Engine.Gui(EventType.MouseDrag, Mid + new Vector2(20, 0));
        Assert.False(On(marks));
        Assert.True(fx.isPlaying);
        Assert.Same(L.bm.rotateClip, fx.clip);
        Engine.Gui(EventType.MouseUp, Mid);

        Engine.Step();
        Assert.Same(top, L.c[1].parent);
        Assert.Same(L.map, L.c[5].parent);
        Assert.False(L.pc.playerSuspended);
        Assert.False(On(L.c[3], 0));
        float first = 360 - top.localEulerAngles.y;
        Engine.Step();
        float second = 360 - top.localEulerAngles.y - first;
        Assert.InRange(first, 5, 10); // eases toward 270 (-90), a smaller step each frame
        Assert.InRange(second, 1, first - 0.1f);

        Engine.Run(1);
        Assert.Equal("Top270", Turned(L));
        Assert.Equal(0, top.childCount);
        Assert.Same(L.map, L.c[1].parent);
        Assert.True(L.c[1].position == new Vector3(5, 5, 5));
        Assert.True(L.c[5].position == new Vector3(5, -5, -5));
        Assert.True(L.player.position.z < -4.9f && L.player.position.x < 0); // carried to left-down
        Assert.True(On(L.c[8], 0));
        Assert.False(fx.isPlaying);
        Assert.True(L.pc.playerSuspended);
    }

    [Theory]
    [InlineData(5, -5, 3, "Top270", 20f, 0f)] // upper block behind: the top slice alone turns
    [InlineData(5, -5, 7, "Down270", 20f, 0f)] // lower block behind: the bottom slice alone turns
    [InlineData(-5, 5, 5, "Right90", 0f, 20f)] // lower right block, drag up: right slice, 90
    [InlineData(5, 5, 5, "", 0f, 20f)] // the same from right-up: its right side is locked
    [InlineData(5, -5, 11, "Backward90", -20f, 0f)] // top-layer block: only its side slices, drag left: 90
    [InlineData(-5, 5, 1, "Top270", 4f, 1f, 20f, 0f)] // 4 px dead zone: the press waits for a longer drag
    public void CubeMap_QuadrantLimitsAndBlockNarrowing(float px, float pz, int cube, string turned, params float[] drags)
    {
        SceneKit.Fresh("SampleScene 3");
        Lv L = Build(new Vector3(px, 6, pz));
        L.mc.MapRotateState = true;
        Assert.Equal(turned, Turn(L, cube, drags));
    }

    [Fact]
    public void CubeMap_SampleScene1GuidesTopTurnThenFrontTurnThenGivesCollidersBack()
    {
        SceneKit.Fresh("SampleScene 1");
        Lv L = Build(new Vector3(5, 6, 5), true); // player on the right-up quadrant
        MapControl mc = L.mc;
        L.ui.Pan_PromptSetActive2(); // the prompt before rotating holds the player
        mc.pan_Mask1.SetActive(true);
        L.ui.MapRotateStateBtn2();
        Assert.True(On(L.c[9], 1));
        Assert.False(L.c[1].GetComponent<BoxCollider>().enabled);

        Assert.Equal("", Turn(L, 4, 20, 0)); // cube4 cannot be picked
        Assert.Equal("", Turn(L, 9, -20, 0)); // a left drag is refused
        Assert.True(mc.pan_Mask1.activeSelf);
        Assert.Equal("Top270", Turn(L, 9, 20, 0));
        Assert.False(mc.pan_Mask1.activeSelf);
        Assert.True(mc.pan_Mask2.activeSelf);
        Assert.False(L.c[10].GetComponent<BoxCollider>().enabled);
        Assert.True(On(L.c[11], 1));

        Assert.Equal("Top270", Turn(L, 11, -20, 0));
        Assert.Equal("Top270 Front270", Turn(L, 11, 20, 0));
        Assert.False(mc.pan_Mask2.activeSelf);
        Assert.True(mc.pan_Mask.activeSelf);
        Assert.All(Enumerable.Range(1, 8), i => Assert.True(L.c[i].GetComponent<BoxCollider>().enabled));
        Assert.False(L.c[11].GetComponent<BoxCollider>().enabled);
        Assert.False(L.pc.playerSuspended);
        Assert.Equal(Direction.none, L.pc.direction); // the turning drags gave her no way to walk
        Assert.Equal("Top270 Front270", Turn(L, 11, 0, 20)); // input is off until rotate mode again
        Assert.Equal(Direction.top, L.pc.direction); // out of rotate mode a drag is a walking swipe
    }

    [Fact]
    public void LevelUi_TogglesRotateModeFreeLookVolumesPauseAndDropDown()
    {
        SceneKit.Fresh("SampleScene 3");
        Lv L = Build(new Vector3(-5, 6, 5), true);
        UIBtnEven u = L.ui;
        MapControl mc = L.mc;
        u.MapRotateStateBtn2();
        Assert.True(mc.MapRotateState && mc.MapRotateState1 && u.pan_Mask1.activeSelf && u.mainCamera.activeSelf);
        Assert.False(u.Camera.activeSelf);
        Assert.Equal("icon_MapRotate_1", Spr(u.btn_MapRotate));
        Assert.True(On(L.c[3], 0));
        Assert.True(u.audioSource.isPlaying);
        Assert.Same(L.bm.btnMusicClip, u.audioSource.clip);
        u.MapRotateStateBtn2();
        Assert.False(mc.MapRotateState || mc.MapRotateState1 || u.mainCamera.activeSelf || On(L.c[3], 0));
        Assert.True(u.Camera.activeSelf && L.pc.playerSuspended);
        Assert.Equal("icon_MapRotate_0", Spr(u.btn_MapRotate1));
        u.MapRotateStateBtn();
        Assert.True(mc.MapRotateState && !mc.MapRotateState1);
        u.MapRotateStateBtn();
        Assert.False(mc.MapRotateState);

        u.ChangeCamera();
        Assert.True(u.secondCamera.activeSelf && !u.Camera.activeSelf && !u.btn_MapRotate.gameObject.activeSelf && !L.pc.enabled);
        Assert.True(u.secondCamera.transform.position == u.Camera.transform.position);
        Assert.Equal("icon_Search_1", Spr(u.btn_ChangeCamera));
        u.ChangeCamera();
        Assert.True(!u.secondCamera.activeSelf && u.Camera.activeSelf && u.btn_MapRotate.gameObject.activeSelf && L.pc.enabled);
        Assert.Equal("icon_Search_0", Spr(u.btn_ChangeCamera));

        u.VolumeOn();
        Assert.Equal(0, L.bm.rotateMusic.volume);
        Assert.Equal(0, L.bm.musicVolume);
        Assert.Equal("6", Spr(u.btn_Volume));
        u.VolumeOn();
        Assert.Equal(1, L.bm.btnClickMusic.volume);
        Assert.Equal("7", Spr(u.btn_Volume));
        u.BackVolumeOn();
        Assert.Equal(0, L.bm.back.volume);
        Assert.Equal("6", Spr(u.btn_BackVolume));

        GameObject[] cams = { u.Camera, u.mainCamera, u.secondCamera };
        u.btn_BackVolume.GetComponent<Image>().sprite = null;
        u.Panel();
        Assert.True(u.panel.activeSelf && !L.pc.enabled);
        Assert.All(cams, c => Assert.True(c.GetComponent<CameraFilterPack_Blur_Movie>().enabled));
        Assert.Equal("6", Spr(u.btn_BackVolume)); // icons follow the stored volumes
        Assert.Equal("7", Spr(u.btn_Volume));
        u.Panel();
        Assert.True(!u.panel.activeSelf && L.pc.enabled);
        Assert.All(cams, c => Assert.False(c.GetComponent<CameraFilterPack_Blur_Movie>().enabled));

        u.DropDown();
        Assert.Equal("ui9", Spr(u.btn_down));
        Assert.True(u.btnGrid.GetBool("isDown"));
        u.DropDown();
        Assert.Equal("ui8", Spr(u.btn_down));
        Assert.True(u.btnGrid.GetBool("isUp") && !u.btnGrid.GetBool("isDown"));
        u.DropDown();
        Assert.True(u.btnGrid.GetBool("isDown") && !u.btnGrid.GetBool("isUp"));
    }

    [Fact]
    public void LevelUi_RestartNextBookAndLevelButtonsLoadTheirScenes()
    {
        SceneKit.Fresh("SampleScene 3");
        UIBtnEven u = Build(new Vector3(-5, 6, 5), true).ui;
        u.RemoveGame();
        Engine.Step();
        Assert.Equal("SampleScene 3", Scene);
        Assert.True(u == null); // the level was reloaded
        u.NextGame(); // the button's name
        Engine.Step();
        Assert.Equal("SampleScene 4", Scene);
        u.BookGame();
        Engine.Step();
        Assert.Equal("LevelSelect", Scene);
        Assert.Equal(new[] { "onPassFail(false)", "onSubEnd(3)", "onPassFail(false)", "onSubEnd(4)" }, Obberel.AppLogger.Calls);
        for (int i = 1; i <= 9; i++)
        {
            typeof(UIBtnEven).GetMethod("Lv" + i).Invoke(u, null);
            Engine.Step();
            Assert.Equal("SampleScene " + i, Scene);
        }
    }

    [Fact]
    public void LevelUi_LevelOneTutorialPromptsLeadFromFreeLookToRotating()
    {
        SceneKit.Fresh("SampleScene 1");
        Lv L = Build(new Vector3(-5, 6, 5), true);
        UIBtnEven u = L.ui;
        PlayControl2 pc = L.pc;
        u.Panel_Mask2_2.SetActive(true);
        u.Lv1P();
        Assert.True(u.pan_Prompt.activeSelf && !u.Panel_Mask2_2.activeSelf);
        u.Pan_ChangeCream();
        Assert.True(u.pan_changeCamea.activeSelf && !u.pan_Prompt.activeSelf);
        Assert.False(On(pc.PromptPanel.transform.Find("Icon_dialog/btn_ChangeCamer")));

        u.ChangeCamera(); // free look: level one's panel replaces the camera prompt, the rotate button stays
        Assert.True(u.pan_isFirstMap.activeSelf && !u.pan_changeCamea.activeSelf && u.btn_MapRotate.gameObject.activeSelf);
        u.pan_isFirstMapSet();
        Assert.True(u.shouzhi2.activeSelf && u.btn_shouzhi2.activeSelf);
        u.pan_isFirstMapOver();
        Assert.False(u.pan_isFirstMap.activeSelf);
        Engine.Run(1.9f);
        Assert.False(u.PanelMaskChange.activeSelf);
        Engine.Run(0.2f);
        Assert.True(u.PanelMaskChange.activeSelf); // 2 s later, through Invoke

        u.PanelMaskChange.SetActive(false);
        u.pan_isFirstMapOver();
        pc.direction = Direction.right;
        u.ChangeCamera(); // back before the 2 s: the mask is cancelled, the rotate prompt shows
        Engine.Run(2.5f);
        Assert.False(u.PanelMaskChange.activeSelf);
        Assert.True(pc.PromptPanel.activeSelf && On(pc.PromptPanel.transform.Find("Icon_dialog/btn_MapRotateTrue")));
        Assert.Equal("点击旋转按钮滑动魔方旋转场景,寻找终点", pc.text.text);
        Assert.True(u.islv0map);
        Assert.False(pc.playerSuspended);
        Assert.Equal(Direction.none, pc.direction);

        u.pan_Prompt.SetActive(true);
        u.Pan_PromptSetActive2();
        Assert.True(u.pan_Mask.activeSelf && !u.pan_Prompt.activeSelf);
        u.MapRotateStateBtn2();
        u.MapRotateStateBtn2(); // out of rotate mode on level one: the next mask, the player still held
        Assert.True(u.Panel_Mask2_1.activeSelf);
        Assert.False(pc.playerSuspended);
    }

    [Fact]
    public void RotateButtons_TurnTheMapsSlices()
    {
        SceneKit.Fresh("SampleScene 3");
        Lv L = Build(new Vector3(-5, 6, 5), true);
        UIBtnEven u = L.ui;
        L.mc.f = 90; // the turn angle, as the last drag left it
        Action[] buttons = { u.RightRotate, u.LeftRotate, u.TopRotate, u.DownRotate, u.FrontRotate, u.BrakwardRotate };
        string want = "";
        for (int i = 0; i < 6; i++)
        {
            buttons[i]();
            Engine.Run(1);
            want = (want + " " + Sides[i] + 90).Trim();
            Assert.Equal(want, Turned(L));
        }
        Assert.Equal(12, L.map.childCount); // every block handed back
    }

    [Theory]
    [InlineData("SampleScene 1", true)]
    [InlineData("SampleScene 2", false)]
    public void LevelOneTutorialPanels_ThreeStepsOnSampleScene1Only(string scene, bool shown)
    {
        SceneKit.Fresh(scene);
        PlayControl2 pc = SceneKit.Add<PlayControl2>("Player");
        pc.playerSuspended = false;
        pc.direction = Direction.right;
        UIbtn1 t = SceneKit.Add<UIbtn1>("Canvas");
        t.playControl2 = pc;
        t.Panel_Mask2_1 = G("Panel_Mask2_1", null, false);
        t.pan_Prompt1 = G("pan_Prompt1", null, false);
        Engine.Step();
        t.lv1P_zhongdian();
        Assert.Equal(shown, t.Panel_Mask2_1.activeSelf);
        t.lv1P_zhongdian2();
        Assert.False(t.Panel_Mask2_1.activeSelf);
        Assert.Equal(shown, t.pan_Prompt1.activeSelf);
        t.lv1P_zhongdian3();
        Assert.False(t.pan_Prompt1.activeSelf);
        Engine.Run(0.5f);
        Assert.Equal(shown, pc.transform.position.x > 1); // the player walks again after the last step
    }

    [Fact]
    public void LevelTwoAnimationButton_HidesObjectAndStartsAnimation()
    {
        SceneKit.Fresh();
        SceneAnimator s = SceneKit.Add<SceneAnimator>("Btn");
        s.go = G("Intro");
        s.animator = SceneKit.Add<Animator>("Anim");
        s.animator.gameObject.SetActive(false);
        Engine.Step();
        s.ScenAnimator1();
        Assert.False(s.go.activeSelf);
        Assert.True(s.animator.gameObject.activeSelf);
        Assert.True(s.animator.GetBool("isLv2anima"));
    }
}
