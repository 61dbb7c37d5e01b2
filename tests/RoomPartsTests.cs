/*
 * Tests the room components that a PlayerControl player meets: door scripts, jump triggers, a
 * moving platform and gear, box movers, pushable boxes, wall fading, stone sound, a joystick
 * walker, the ArchiveNew save file and sibling ordering. Each test starts from SceneKit.Fresh()
 * and builds its objects by hand. It sets their fields directly, advances time with Engine.Step
 * (one frame) or Engine.Run (seconds), and then checks poses, flags and animator bools. The
 * helpers Door, Watch, WalkInto, PushBox and Archive build the shared setups, and ExitDoor and
 * FallDoor each hold the assertions for one door family. Trigger and collision messages are sent
 * with SendMessage, not produced by physics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>The parts of the cube rooms that the player of PlayerControl meets.</summary>
public class RoomPartsTests
{
    /// <summary>
    /// Reads a bool parameter on the player's xiaonvhai animator; the tests pass "isWalk", "isJump"
    /// and "isIdle" style flags through it.
    /// </summary>
    static bool Animated(PlayerControl pc, string flag) => pc.xiaonvhai.GetBool(flag);

    /// <summary>
    /// A door of the rooms as a scene wires it: door and frame closed at the cube's origin, the script
    /// on its own gear object, the fall trigger's collider off, the four jump-trigger groups, a
    /// MyCamera on the player, and the player held by the trigger that opened the door.
    /// </summary>
    static T Door<T>(out PlayerControl pc, out Transform door, out Transform frame, out Dictionary<string, GameObject> jumps) where T : MonoBehaviour
    {
        SceneKit.Fresh();
        Transform cube = SceneKit.Make("Cube").transform;
        pc = SceneKit.RoomPlayer(cube);
        pc.doorMusic = new AudioClip();
        // Both flags start set, and the door chain is expected to clear them; the exit checks
        // assert that playerExitState and PlayerStateSuspended end false.
        pc.PlayerStateSuspended = true;
        pc.playerExitState = true;
        // Gravity and the box collider start off, and each door test asserts that the script turns
        // both back on by the end.
        pc.GetComponent<Rigidbody>().useGravity = false;
        pc.GetComponent<BoxCollider>().enabled = false;
        // The TuoWei child starts inactive; ExitDoor then checks whether the door switched it on,
        // which only the backward exit expects.
        SceneKit.Make("TuoWei", pc.transform).SetActive(false);
        door = SceneKit.Make("door", cube).transform;
        frame = SceneKit.Make("doorFrame", cube).transform;
        MyCamera cam = SceneKit.Add<MyCamera>("DoorCamera");
        cam.transform.position = new Vector3(0, 30, -30);
        cam.player = pc.transform;
        // The fall trigger's collider starts disabled; FallDoor expects it enabled once the door
        // stands open.
        GameObject fallTrigger = SceneKit.Make("FallTrigger", cube, typeof(MeshCollider));
        fallTrigger.GetComponent<MeshCollider>().enabled = false;
        // The keys are the suffixes of the JumpTrigger_Management_Internal_ field names. Their
        // order (top, top_1, left, backward) is also the character order of FallDoor's jumpsOn
        // string.
        jumps = new[] { "top", "top_1", "left", "backward" }.ToDictionary(n => n, n => SceneKit.Make("JumpTrigger_" + n));
        // Fields are matched by exact public field name; any field of T that matches no rule below
        // is left unset.
        var parts = new Dictionary<string, object>
        {
            ["door"] = door, ["doorFrame"] = frame, ["player"] = pc.transform, ["playerControl"] = pc, ["myCamera"] = cam,
            ["doorGear"] = SceneKit.Make("doorGear", cube).transform, ["doorGearFrame"] = SceneKit.Make("doorGearFrame", cube).transform,
        };
        T script = SceneKit.Add<T>("DoorSwitch");
        // GetFields() without flags sees only public fields, so private wiring on the door script
        // is never touched.
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (parts.TryGetValue(f.Name, out object part))
                f.SetValue(script, part);
            else if (f.Name.StartsWith("FallTrigger"))
                f.SetValue(script, fallTrigger.transform);
            else if (f.Name.StartsWith("JumpTrigger_Management_Internal_"))
                f.SetValue(script, jumps[f.Name.Substring(32)]);
        }
        // One frame runs with everything wired before the caller sets any flag on the script.
        Engine.Step();
        return script;
    }

    /// <summary>
    /// Sets the named public field to true; if no such public field exists, GetField returns null
    /// and the call throws NullReferenceException.
    /// </summary>
    static void Set(object script, string flag) => script.GetType().GetField(flag).SetValue(script, true);

    /// <summary>Runs frames and gives the farthest the frame got along openWay and the lowest door z.</summary>
    static (float frameOut, float doorOut) Watch(float seconds, Transform frame, Transform door, Vector3 openWay, Action each = null)
    {
        float frameOut = 0, doorOut = 0;
        // The loop runs sixty steps per requested second, so Watch(25, …) runs 1500 frames.
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Step();
            Vector3 p = frame.localPosition;
            // This is the dot product of the frame's local position with openWay, i.e. how far it
            // travelled outward. For openWay (0,0,-1) and a frame at z -3.17 it gives 3.17.
            // Because the maximum starts at 0, a frame moving the wrong way reports 0.
            frameOut = Math.Max(frameOut, p.x * openWay.x + p.y * openWay.y + p.z * openWay.z);
            // The minimum starts at 0, so doorOut is never positive and records how far the door
            // sank along -z.
            doorOut = Math.Min(doorOut, door.localPosition.z);
            // The callback runs after the frame's values are recorded, so it sees the same pose
            // that was measured.
            each?.Invoke();
        }
        return (frameOut, doorOut);
    }

    static void ExitDoor<T>(Vector3 openWay, Vector3 placed, bool tuoWei) where T : MonoBehaviour
    {
        T script = Door<T>(out PlayerControl pc, out Transform door, out Transform frame, out _);
        // Raising IsTerminus starts the door's chain; 25 seconds gives the whole open-and-close
        // sequence time to finish.
        Set(script, "IsTerminus");
        var (frameOut, doorOut) = Watch(25, frame, door, openWay);

        // The frame should peak 3.17 units outward and the door 0.317 units back along -z, with
        // both returning to zero and the frame's scale to (10,10,4).
        Assert.Equal(3.17f, frameOut, 3);
        Assert.Equal(-0.317f, doorOut, 3);
        SceneKit.Near(Vector3.zero, frame.localPosition);
        SceneKit.Near(Vector3.zero, door.localPosition);
        SceneKit.Near(new Vector3(10, 10, 4), frame.localScale);
        // placed at the door's fixed pose, then pushed out half a unit along its forward, once
        Vector3 pushed = pc.transform.localPosition - placed, forward = pc.transform.forward;
        // This projects the player's offset from the fixed pose onto her forward vector. The tight
        // 0.499–0.501 window accepts one half-unit push and rejects a second one.
        Assert.InRange(pushed.x * forward.x + pushed.y * forward.y + pushed.z * forward.z, 0.499f, 0.501f);
        Assert.True(pc.PlayerRigidbody.useGravity);
        Assert.True(pc.GetComponent<BoxCollider>().enabled);
        Assert.False(pc.playerExitState);
        Assert.False(pc.music.isPlaying);
        Assert.Equal(tuoWei, pc.transform.Find("TuoWei").gameObject.activeSelf);
        Assert.False(pc.PlayerStateSuspended);
    }

    [Fact]
    public void ExitDoors_RunTheirChainsToTheEndAndFreeThePlayer()
    {
        // Each call passes the opening direction, the fixed pose the player is placed at, and
        // whether that door shows TuoWei.
        ExitDoor<Terminus_Exit_Front>(new Vector3(0, 0, -1), new Vector3(10.68f, 0.78f, -15.36f), false);
        ExitDoor<Terminus_Exit_Backward>(new Vector3(0, 0, 1), new Vector3(-10.248f, 9.22f, 15.255f), true);
        ExitDoor<Terminus_Exit_Left>(new Vector3(-1, 0, 0), new Vector3(-15.17f, -9.9f, -10.5f), false);
    }

    static void FallDoor<T>(Vector3 openWay, Vector3 landing, string jumpsOn, bool cameraFollows, float step) where T : MonoBehaviour
    {
        T script = Door<T>(out PlayerControl pc, out Transform door, out Transform frame, out var jumps);
        // The player's parent is the cube that Door built; the test later asserts she is back
        // under it.
        Transform cube = pc.transform.parent;
        // She starts offset by (1,3,1) from the landing point, so the final position check proves
        // the door moved her there.
        pc.transform.localPosition = landing + new Vector3(1, 3, 1);
        Set(script, "IsTerminus");
        var (frameOut, doorOut) = Watch(15, frame, door, openWay);

        // the door stands open and the player may walk into the fall trigger
        Assert.Equal(3.17f, frameOut, 3);
        Assert.Equal(-0.317f, door.localPosition.z, 3);
        Assert.True(cube.Find("FallTrigger").GetComponent<MeshCollider>().enabled);
        Assert.False(pc.PlayerStateSuspended);

        // walking again, she enters the door's fall trigger and sinks in
        pc.PlayerRigidbody.useGravity = true;
        pc.GetComponent<BoxCollider>().enabled = true;
        // The message goes to the player with the fall trigger's collider as argument, as a
        // trigger entry would.
        pc.gameObject.SendMessage("OnTriggerEnter", cube.Find("FallTrigger").GetComponent<MeshCollider>());
        Assert.True(pc.DeclineState);
        Assert.False(pc.PlayerRigidbody.useGravity || pc.GetComponent<BoxCollider>().enabled);
        MyCamera cam = UnityEngine.Object.FindObjectOfType<MyCamera>();
        bool followed = false;
        // This marks the camera as following when it is on and its forward lies within about 0.8
        // degrees of the direction to the player (cosine above 0.9999). A single frame is enough
        // to set the flag.
        Action follow = () =>
        {
            Vector3 look = pc.transform.position - cam.transform.position, f = cam.transform.forward;
            float m = (float)Math.Sqrt(look.x * look.x + look.y * look.y + look.z * look.z);
            followed |= cam.isOn && (look.x * f.x + look.y * f.y + look.z * f.z) / m > 0.9999f;
        };
        // she steps forward once, by the door's step, while the door starts to shut
        Vector3 entered = pc.transform.position;
        // After two seconds she should have moved exactly one step of the given size along her
        // forward.
        Watch(2, frame, door, openWay, follow);
        SceneKit.Near(entered + pc.transform.forward * step, pc.transform.position);
        // Eighteen more seconds let the door shut and the chain finish before the final checks.
        Watch(18, frame, door, openWay, follow);

        Assert.Equal(cameraFollows, followed);
        Assert.False(cam.isOn);
        SceneKit.Near(Vector3.zero, frame.localPosition);
        SceneKit.Near(Vector3.zero, door.localPosition);
        SceneKit.Near(new Vector3(10, 10, 4), frame.localScale);
        Assert.Same(cube, pc.transform.parent);
        SceneKit.Near(landing, pc.transform.localPosition);
        Assert.Equal(PlayerState.ps_internal, pc.playerState);
        Assert.Equal(Direction.fall, pc.direction);
        Assert.False(Animated(pc, "isWalk"));
        Assert.True(pc.PlayerRigidbody.useGravity);
        Assert.True(pc.GetComponent<BoxCollider>().enabled);
        Assert.False(pc.DeclineState);
        // Each character is one jump-trigger group in dictionary order; "1100" means only top and
        // top_1 are active.
        Assert.Equal(jumpsOn, string.Concat(jumps.Values.Select(j => j.activeSelf ? "1" : "0")));
        Assert.False(pc.PlayerStateSuspended);
    }

    [Fact]
    public void FallInDoors_RunTheirChainsToTheEndAndFreeThePlayer()
    {
        // Only Terminus_Fall is expected to have the camera follow the falling player; the step
        // sizes differ per door.
        FallDoor<Terminus_Fall_Backward>(new Vector3(0, 0, 1), new Vector3(8.67f, 7.39f, 9.1f), "0001", false, 0.2f);
        FallDoor<Terminus_Fall_Left>(new Vector3(-1, 0, 0), new Vector3(-10, -9.7f, 10), "0010", false, 0.5f);
        FallDoor<Terminus_Fall>(new Vector3(0, 1, 0), new Vector3(10, 10.3f, 10), "1100", true, 0.3f);
    }

    /// <summary>A player walking the way of a swipe (screen points), and a jump trigger tagged tag.</summary>
    static JumpTrigger WalkInto(string tag, Vector2 swipe, out PlayerControl pc)
    {
        SceneKit.Fresh();
        pc = SceneKit.RoomPlayer();
        JumpTrigger trigger = SceneKit.Add<JumpTrigger>("JumpTrigger");
        trigger.tag = tag;
        Engine.Step();
        // The swipe runs from (900,500) by the given delta, so (-100,0) is a leftward swipe. The
        // following step lets the player read it into lastDirection and the walk animation.
        SceneKit.Swipe(new Vector2(900, 500), new Vector2(900, 500) + swipe);
        Engine.Step();
        return trigger;
    }

    [Fact]
    public void JumpTrigger_ByTagAndLastDirection_StopsWalkingAndStartsJumping()
    {
        JumpTrigger trigger = WalkInto("JumpTrigger_left", new Vector2(-100, 0), out PlayerControl pc);
        Assert.Equal(Direction.left, pc.lastDirection);
        Assert.True(Animated(pc, "isWalk"));

        // The trigger receives the player's box collider, as a physics entry would deliver it.
        trigger.gameObject.SendMessage("OnTriggerEnter", pc.GetComponent<BoxCollider>());
        Engine.Step();

        Assert.False(Animated(pc, "isWalk"));
        Assert.True(Animated(pc, "isJump"));
    }

    [Theory]
    [InlineData("JumpTrigger", 0, -100, 13, true)] // the plain tag jumps whichever way
    [InlineData("JumpTrigger_right", 100, 0, 13, true)]
    [InlineData("JumpTrigger_right", -100, 0, 13, false)]
    [InlineData("JumpTrigger_top", 0, 100, 13, true)]
    [InlineData("JumpTrigger_top", 0, -100, 13, false)]
    [InlineData("JumpTrigger_down", 0, -100, 13, true)]
    [InlineData("JumpTrigger_down", 100, 0, 13, false)]
    [InlineData("JumpTrigger", -100, 0, 0, false)] // only the player's layer
    public void JumpTrigger_JumpsOnlyTheWayItsTagNames(string tag, float dx, float dy, int layer, bool jumps)
    {
        JumpTrigger trigger = WalkInto(tag, new Vector2(dx, dy), out PlayerControl pc);
        // The layer is changed after the walk begins; 13 is the player's layer, and the layer-0
        // row expects no jump even under the plain tag.
        pc.gameObject.layer = layer;

        trigger.gameObject.SendMessage("OnTriggerEnter", pc.GetComponent<BoxCollider>());

        // Jumping and walking are expected to be exclusive: a jump clears isWalk, and a refused
        // trigger leaves her walking.
        Assert.Equal(jumps, Animated(pc, "isJump"));
        Assert.Equal(!jumps, Animated(pc, "isWalk"));
    }

    [Fact]
    public void MovingPlatformOnlyWhileInside_GearTurnsWhilePowered()
    {
        SceneKit.Fresh();
        PlayerControl pc = SceneKit.RoomPlayer();
        CubeMove platform = SceneKit.Add<CubeMove>("Platform");
        platform.player = pc.transform;
        platform.selfVector3 = CubeMove.SelfVector3.Y;
        platform.moveSpeed = 2;
        platform.maxHigh = 1;
        GearControl gear = SceneKit.Add<GearControl>("Gear");
        gear.selfAxis = GearControl.SelfAxis.Z;
        gear.speed = 30;
        // With the player still external and the gear not open, one second must leave both objects
        // untouched.
        Engine.Run(1);
        SceneKit.Near(Vector3.zero, platform.transform.localPosition);
        SceneKit.Near(Vector3.zero, gear.transform.localEulerAngles);

        pc.playerState = PlayerState.ps_internal;
        gear.isOpen = true;
        float low = 0, high = 0;
        // 150 frames at 60 per second is 2.5 seconds.
        for (int i = 0; i < 150; i++)
        {
            Engine.Step();
            low = Math.Min(low, platform.transform.localPosition.y);
            high = Math.Max(high, platform.transform.localPosition.y);
        }
        // The platform should swing between 0 and maxHigh 1. The 0.04 slack allows for overshoot,
        // since speed 2 moves about 0.033 per frame.
        Assert.InRange(high, 1f, 1.04f);
        Assert.InRange(low, -0.04f, 0f);
        // 30 degrees per second over 2.5 seconds gives 75 degrees about z.
        Assert.Equal(75f, gear.transform.localEulerAngles.z, 1);

        // Switching the player to external must freeze the platform in place for the next second.
        pc.playerState = PlayerState.ps_external;
        Vector3 stopped = platform.transform.localPosition;
        Engine.Run(1);
        SceneKit.Near(stopped, platform.transform.localPosition, 1e-5f);
    }

    [Fact]
    public void BoxMove_StepsMoveDistanceAlongDirectionAndStopsAfterHalfMoveCd()
    {
        SceneKit.Fresh();
        Transform room = SceneKit.Make("Room").transform;
        // The room is offset, but only localPosition is checked, so the box's motion is read in
        // room space.
        room.position = new Vector3(5, 5, 5);
        BoxMove box = SceneKit.Add<BoxMove>("Box", room);
        box.transform.localPosition = new Vector3(1, 2, 3);
        box.direction = new Vector3(1, 0, -1);
        box.moveDistance = 2;
        box.LerpTime = 0.05f;
        box.moveCd = 1.01f;

        Engine.Run(0.25f);
        // After 0.25 s the box should be displaced (1.5,0,-1.5) from its start at (1,2,3). By 2.25
        // s it should be at (3,0,-3) and stay there.
        SceneKit.Near(new Vector3(2.5f, 2, 1.5f), box.transform.localPosition);
        Engine.Run(2);
        SceneKit.Near(new Vector3(4, 2, 0), box.transform.localPosition);
    }

    /// <summary>
    /// A pushable box at the origin on a layer-8 floor spanning x -1..3 and z -2..2, its three probes
    /// at its centre, and the player (a body on layer 13) at playerAt facing the box.
    /// </summary>
    static BoxControl PushBox(Vector3 playerAt, float yaw, out PlayerControl pc)
    {
        SceneKit.Fresh();
        BoxControl box = SceneKit.Add<BoxControl>("Box");
        box.gameObject.AddComponent<BoxCollider>();
        box.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        box.rayPosParent = SceneKit.Make("rayPos", box.transform).transform;
        box.rayPos_0 = SceneKit.Make("rayPos_0", box.rayPosParent).transform;
        box.rayPos_1 = SceneKit.Make("rayPos_1", box.rayPosParent).transform;
        box.rayPos_2 = SceneKit.Make("rayPos_2", box.rayPosParent).transform;
        GameObject floor = SceneKit.Make("Floor", null, typeof(BoxCollider));
        floor.layer = 8;
        floor.transform.position = new Vector3(1, -1, 0);
        floor.GetComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        pc = SceneKit.RoomPlayer();
        pc.transform.position = playerAt;
        // Yaw 270 faces -x, toward the box from (2,0,0); yaw 0 faces +z and yaw 225 faces
        // diagonally toward -x and -z.
        pc.transform.eulerAngles = new Vector3(0, yaw, 0);
        Engine.Step();
        return box;
    }

    /// <summary>
    /// Builds a Collision carrying the player's box collider and delivers it under the given
    /// message name.
    /// </summary>
    static void Touch(BoxControl box, PlayerControl pc, string message) =>
        box.gameObject.SendMessage(message, new Collision(pc.GetComponent<BoxCollider>()));

    [Fact]
    public void PushableBox_MovesTwoAwayAndFallsOffTheFloorEdge()
    {
        BoxControl box = PushBox(new Vector3(2, 0, 0), 270, out PlayerControl pc);
        // While the floor is still under the box, a collision exit leaves it kinematic.
        Touch(box, pc, "OnCollisionExit");
        Assert.True(box.GetComponent<Rigidbody>().isKinematic); // floor under it

        // One push moves the box two units along her facing, from 0 to x -2. The player stays
        // unparented and where she stood.
        Touch(box, pc, "OnCollisionEnter");
        SceneKit.Near(new Vector3(-2, 0, 0), box.transform.position);
        Assert.Null(pc.transform.parent);
        SceneKit.Near(new Vector3(2, 0, 0), pc.transform.position);

        // At x -2 the box is past the floor's edge at x -1, so the next exit makes the body
        // non-kinematic so it can fall.
        Touch(box, pc, "OnCollisionExit");
        Assert.False(box.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void PushableBox_WallOtherBodiesAndDiagonalsDoNotMoveIt_PushAlongZ()
    {
        BoxControl box = PushBox(new Vector3(0, 0, -2), 0, out PlayerControl pc);
        Touch(box, pc, "OnCollisionEnter");
        SceneKit.Near(new Vector3(0, 0, 2), box.transform.position);

        box = PushBox(new Vector3(2, 0, 0), 270, out pc);
        // A layer-9 collider placed at the box's destination blocks the push.
        GameObject wall = SceneKit.Make("Wall", null, typeof(BoxCollider));
        wall.layer = 9;
        wall.transform.position = new Vector3(-2, 0, 0);
        Touch(box, pc, "OnCollisionEnter");
        SceneKit.Near(Vector3.zero, box.transform.position);

        box = PushBox(new Vector3(2, 0, 0), 270, out pc);
        // On layer 0 the body is not treated as the player, so the box does not move.
        pc.gameObject.layer = 0;
        Touch(box, pc, "OnCollisionEnter");
        SceneKit.Near(Vector3.zero, box.transform.position);

        // From (1,0,1) at yaw 225 the push is diagonal, and the box is expected to stay put.
        box = PushBox(new Vector3(1, 0, 1), 225, out pc);
        Touch(box, pc, "OnCollisionEnter");
        SceneKit.Near(Vector3.zero, box.transform.position);
    }

    [Fact]
    public void WallFade_StoneSound_JoystickWalker()
    {
        SceneKit.Fresh();
        PlayerControl pc = SceneKit.RoomPlayer();
        PlayerSphereCast fade = pc.gameObject.AddComponent<PlayerSphereCast>();
        fade.camera = SceneKit.Make("Camera").transform;
        // The camera sits at z -30 and the wall at z -22, between the camera and the player at the
        // origin.
        fade.camera.position = new Vector3(0, 0, -30);
        GameObject wall = SceneKit.Make("Wall", null, typeof(BoxCollider), typeof(MeshRenderer));
        wall.layer = 8;
        wall.transform.position = new Vector3(0, 0, -22);
        wall.GetComponent<BoxCollider>().size = new Vector3(10, 10, 1);
        Renderer look = wall.GetComponent<Renderer>();
        look.sharedMaterial = new Material();
        Shikuai stone = SceneKit.Make("Stone", null, typeof(AudioSource), typeof(BoxCollider)).AddComponent<Shikuai>();
        stone.shikuai = new AudioClip();
        MoveControl walker = SceneKit.Make("Walker", null, typeof(Animator)).AddComponent<MoveControl>();
        Engine.Step();
        Assert.Equal(1f, look.sharedMaterial.color.a); // outside the rooms nothing fades

        pc.playerState = PlayerState.ps_internal;
        Engine.Step();
        // Once the player is internal, the wall's shared material alpha drops to 0.2 within one
        // frame.
        Assert.Equal(0.2f, look.sharedMaterial.color.a, 4);

        // A collision exit from a non-player collider leaves the stone silent.
        stone.gameObject.SendMessage("OnCollisionExit", new Collision(wall.GetComponent<BoxCollider>()));
        Assert.False(stone.music.isPlaying);
        // An exit from the player plays the stone clip at volume 0.5 and disables the stone's own
        // collider.
        stone.gameObject.SendMessage("OnCollisionExit", new Collision(pc.GetComponent<BoxCollider>()));
        Assert.Same(stone.shikuai, stone.music.clip);
        Assert.Equal(0.5f, stone.music.volume);
        Assert.True(stone.music.isPlaying);
        Assert.False(stone.GetComponent<BoxCollider>().enabled);

        // The joystick is fed every frame for 60 frames after each step.
        for (int i = 0; i < 60; i++)
        {
            Engine.Step();
            walker.OnJoystickMove(new Vector2(0.3f, 0.8f));
        }
        // The expected results follow the larger component of each input: 0.8 on y gives movement
        // along +z, and -0.9 on x turns her to -x.
        SceneKit.Near(new Vector3(0, 0, 4), walker.transform.position);
        Assert.True(walker.xiaonvhai.GetBool("isWalk"));
        walker.OnJoystickMove(new Vector2(-0.9f, 0.5f));
        SceneKit.Near(new Vector3(-1, 0, 0), walker.transform.forward);
        // Ending the joystick input must switch the animator from walking to idle.
        walker.OnJoystickMoveEnd();
        Assert.False(walker.xiaonvhai.GetBool("isWalk"));
        Assert.True(walker.xiaonvhai.GetBool("isIdle"));
    }

    /// <summary>A scene root holding A (with child A1) and B, and its ArchiveNew saving under dir on platform.</summary>
    static ArchiveNew Archive(string dir, out Transform all, out Transform a, out Transform b, RuntimePlatform platform = RuntimePlatform.Android)
    {
        SceneKit.Fresh();
        // The default platform is Android, and one test uses WindowsEditor; in both cases the file
        // is expected under dir.
        Application.platform = platform;
        Application.persistentDataPath = dir;
        all = SceneKit.Make("Scene_all").transform;
        a = SceneKit.Make("A", all).transform;
        SceneKit.Make("A1", a);
        b = SceneKit.Make("B", all).transform;
        ArchiveNew archive = SceneKit.Add<ArchiveNew>("Archive");
        archive.Scene_all = all.gameObject;
        // Both lists start empty, so nothing carries over from an earlier scene.
        archive.startAllGameObjectsList = new List<GameObject>();
        archive.archiveGameObjectsList = new List<GameObject>();
        Engine.Step();
        return archive;
    }

    /// <summary>Runs body with a fresh temp folder, removed afterwards (the stand-in makes persistentDataPath when read).</summary>
    static void InTempDir(Action<string> body)
    {
        // A Guid in the name keeps parallel or repeated runs from sharing a folder.
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RoomParts_" + Guid.NewGuid())).FullName;
        try
        {
            body(dir);
        }
        finally
        {
            // The path is cleared before the folder is deleted, so later tests do not point at a
            // removed directory.
            Application.persistentDataPath = null;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void ArchiveNew_SaveEvenWritesPosesAndReadEvenPutsThemBack() => InTempDir(dir =>
    {
        ArchiveNew archive = Archive(dir, out _, out Transform a, out Transform b);
        a.localPosition = new Vector3(1, 2, 3);
        a.localRotation = Quaternion.Euler(0, 90, 0);
        b.gameObject.SetActive(false);
        archive.SaveEven();

        // The save is a JSON file named SceneGameObject whose items array holds one entry per
        // object under the scene root.
        JsonElement items = JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, "SceneGameObject"))).RootElement.GetProperty("items");
        // The entries appear depth-first: A, then its child A1, then B.
        Assert.Equal(3, items.GetArrayLength()); // A, A1, B
        Assert.Equal(3f, items[0].GetProperty("v3sPosition").GetProperty("z").GetSingle());
        // 0.7071 is the y component of a 90-degree yaw quaternion (the sine of 45 degrees).
        Assert.Equal(0.7071f, items[0].GetProperty("qsRotation").GetProperty("y").GetSingle(), 3);
        Assert.True(items[1].GetProperty("isactive").GetBoolean());
        Assert.False(items[2].GetProperty("isactive").GetBoolean());

        // The poses and active state are scrambled first, so ReadEven must restore them from the
        // save.
        a.localPosition = Vector3.zero;
        a.localRotation = Quaternion.identity;
        b.gameObject.SetActive(true);
        archive.ReadEven();
        SceneKit.Near(new Vector3(1, 2, 3), a.localPosition);
        Assert.Equal(90f, a.localEulerAngles.y, 2);
        Assert.False(b.gameObject.activeSelf);

        // the next session builds the scene as it starts, then loads the file
        archive = Archive(dir, out _, out a, out b);
        archive.Loaddata();
        archive.ReadEven();
        SceneKit.Near(new Vector3(1, 2, 3), a.localPosition);
        Assert.Equal(90f, a.localEulerAngles.y, 2);
        Assert.False(b.gameObject.activeSelf);
    });

    [Fact]
    public void ArchiveNew_ReadEvenHidesObjectsAddedAfterTheSave() => InTempDir(dir =>
    {
        ArchiveNew archive = Archive(dir, out Transform all, out Transform a, out Transform b, RuntimePlatform.WindowsEditor);
        archive.SaveEven();
        Assert.True(File.Exists(Path.Combine(dir, "SceneGameObject")));
        // C and A2 are created after the save, and A is moved away from its saved pose.
        GameObject late = SceneKit.Make("C", all);
        GameObject lateChild = SceneKit.Make("A2", a);
        a.localPosition = new Vector3(4, 0, 0);

        // ReadEven should put A back to its saved zero pose, hide the objects that are absent from
        // the save, and leave saved objects active.
        archive.ReadEven();

        Assert.False(late.activeSelf);
        Assert.False(lateChild.activeSelf);
        SceneKit.Near(Vector3.zero, a.localPosition);
        Assert.True(a.gameObject.activeSelf && b.gameObject.activeSelf && a.Find("A1").gameObject.activeSelf);
    });

    [Fact]
    public void SiblingOrderAndStartToolsFindsCanvas()
    {
        SceneKit.Fresh();
        Transform row = SceneKit.Make("Row").transform;
        SceneKit.Make("a", row);
        GameObject g1 = SceneKit.Make("g1", row);
        SceneKit.Make("b", row);
        GameObject g2 = SceneKit.Make("g2", row);
        // The test component holds g1 and g2; only g1's new place among its siblings is checked.
        test order = SceneKit.Add<test>("Order");
        order.g1 = g1;
        order.g2 = g2;
        GameObject canvas = SceneKit.Make("Canvas");
        SceneKit.Add<StartTools>("StartTools");
        Engine.Step();

        List<string> names = Enumerable.Range(0, row.childCount).Select(i => row.GetChild(i).name).ToList();
        Assert.Equal(4, names.Count);
        // g1 must now sit before a, with a still before b; the joined names appear in the failure
        // message.
        Assert.True(names.IndexOf("g1") < names.IndexOf("a") && names.IndexOf("a") < names.IndexOf("b"), string.Join(",", names));
        // StartTools should have stored the object named Canvas in its static Canvas field.
        Assert.Same(canvas, StartTools.Canvas);
    }
}
