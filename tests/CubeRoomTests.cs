/*
 * Runs the cube-room gameplay components frame by frame through Engine and checks what they
 * visibly do. Swipes steer PlayerControl, CameraManager follows and flies the camera, face
 * triggers turn the cube, and switches, a spring, a breakable wall, an elevator and falling walls
 * move their parts. Each test starts from SceneKit.Fresh and builds its objects with helpers such
 * as MakePlayer and MakeCube. It then sends trigger or collision messages by hand and runs timed
 * frames. PlayerStateSuspended is the flag most of these components raise while they work and
 * clear when done, so many checks wait on it through RunUntil.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The cube-room levels with PlayerControl.</summary>
public class CubeRoomTests
{
    /// <summary>
    /// Each call makes a new AudioClip instance, so Assert.Same can tell which field's clip a
    /// component put on an audio source.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>The room player as the scene has it: named Player, layer 13, sound, body, animator, hint.</summary>
    static PlayerControl MakePlayer(Transform parent, Vector3 local)
    {
        PlayerControl pc = SceneKit.RoomPlayer(parent);
        pc.transform.localPosition = local;
        SceneKit.Make("RotateAround_Pos", pc.transform).transform.localPosition = new Vector3(0, -0.5f, 0);
        // Every sound field gets its own clip, so a clip comparison such as pc.music.clip against
        // pc.move1Music picks out exactly one sound.
        pc.rotateMusic = Clip("rotate");
        pc.caijiguanMusic = Clip("caijiguan");
        pc.moveMusic = Clip("move");
        pc.move1Music = Clip("move1");
        pc.elevator_00Music = Clip("elevator_00");
        pc.elevator_01Music = Clip("elevator_01");
        pc.shikuaiboomMusic = Clip("shikuaiboom");
        // The tests read Tuowei.activeSelf: it goes off while a cube turn runs and comes back on
        // when the turn ends.
        pc.Tuowei = SceneKit.Make("Tuowei");
        return pc;
    }

    /// <summary>The cube the player stands on, with its (off) shake.</summary>
    static Transform MakeCube()
    {
        GameObject cube = SceneKit.Make("Cube");
        // ShakeCamera starts disabled. The switch tests read its enabled flag as the sign that a
        // shake is running, and a cube localPosition of exactly zero as the sign that it has
        // ended.
        cube.AddComponent<ShakeCamera>().enabled = false;
        return cube.transform;
    }

    static void Same(Quaternion a, Quaternion b)
    {
        // Unit quaternions q and -q are the same rotation, so the absolute dot product is
        // compared. A dot of 0.9999 is cos(θ/2), which lets the two rotations differ by about 1.6
        // degrees.
        Assert.True(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f, $"want {a.eulerAngles}, got {b.eulerAngles}");
    }

    /// <summary>Runs frames until done holds, at most maxSeconds; returns done.</summary>
    static bool RunUntil(Func<bool> done, float maxSeconds)
    {
        // The budget is 60 steps per second of maxSeconds: with 10 it is at most 600 Engine.Step
        // calls. The loop stops as soon as done holds, and done is read once more on return, so a
        // condition still false after the budget fails the caller's Assert.True.
        for (int i = 0; i < maxSeconds * 60 && !done(); i++)
        {
            Engine.Step();
        }
        return done();
    }

    [Fact]
    public void PlayerControl_SwipeWalksUnlessSuspendedAndDeathReturnsToCheckpoint()
    {
        SceneKit.Fresh("CubeLv1");
        PlayerControl pc = MakePlayer(MakeCube(), Vector3.zero);
        Collider body = pc.GetComponent<BoxCollider>();
        Animator animator = pc.GetComponent<Animator>();
        GameObject checkpoint = SceneKit.Add<ResurrectionPoints>("Checkpoint").gameObject;
        GameObject trap = SceneKit.Add<DieTrigger>("Trap").gameObject;
        Engine.Step();

        // A 100 px horizontal drag sets direction to right in the same call, before any frame
        // runs. One second of walking then ends at x 4.
        SceneKit.Swipe(new Vector2(100, 500), new Vector2(200, 500));
        Assert.Equal(Direction.right, pc.direction);
        Engine.Run(1);
        SceneKit.Near(new Vector3(4, 0, 0), pc.transform.position, 0.01f);
        Assert.True(animator.GetBool("isWalk"));
        // Leaving the checkpoint at x 4 sets the spot that the trap sends the player back to
        // further down.
        checkpoint.SendMessage("OnTriggerExit", body);

        // A drag of 3 px or less keeps the way; a suspended player stands.
        SceneKit.Swipe(new Vector2(100, 500), new Vector2(100, 503));
        Assert.Equal(Direction.right, pc.direction);
        pc.PlayerStateSuspended = true;
        Engine.Run(1);
        SceneKit.Near(new Vector3(4, 0, 0), pc.transform.position, 0.01f);
        Assert.False(animator.GetBool("isWalk"));

        pc.PlayerStateSuspended = false;
        // A 100 px upward drag maps to top. Half a second moves z from 0 to 2, the same 4 units a
        // second seen along x in the first walk.
        SceneKit.Swipe(new Vector2(100, 500), new Vector2(100, 600));
        Assert.Equal(Direction.top, pc.direction);
        Engine.Run(0.5f);
        SceneKit.Near(new Vector3(4, 0, 2), pc.transform.position, 0.01f);
        Assert.Equal(Direction.top, pc.lastDirection);

        // The trap acts inside the message call itself: no frame runs before the player is back at
        // the checkpoint (4,0,0) with direction none. The following half second leaves her
        // standing, not walking.
        trap.SendMessage("OnTriggerEnter", body);
        SceneKit.Near(new Vector3(4, 0, 0), pc.transform.position, 0.01f);
        Assert.Equal(Direction.none, pc.direction);
        Engine.Run(0.5f);
        SceneKit.Near(new Vector3(4, 0, 0), pc.transform.position, 0.01f);
        Assert.False(animator.GetBool("isWalk"));
    }

    [Fact]
    public void CameraManager_FollowsBothStatesFliesToOverviewAndBackStartsTopDoorOnceAndStaresAtModel()
    {
        SceneKit.Fresh("CubeLv3");
        // With no parent, the local position (2,0,-3) is also the player's world position, and the
        // camera offsets below are measured from it.
        PlayerControl pc = MakePlayer(null, new Vector3(2, 0, -3));
        GameObject camera = SceneKit.Make("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(-8.741f, 25.14f, -22.2f); // follow offsets y +10, z -10
        CameraManager cm = camera.AddComponent<CameraManager>();
        cm._target = pc.gameObject;
        cm.switchOnSpeed = 3;
        Terminus_Fall topDoor = SceneKit.Add<Terminus_Fall>("TopDoor");
        topDoor.enabled = false;
        cm.boorGrea = topDoor.transform;
        Engine.Run(3);
        // Three seconds of following bring the camera to the player's (2,0,-3) plus (0,10,-10).
        SceneKit.Near(new Vector3(2, 10, -13), camera.transform.position, 0.05f);

        pc.playerState = PlayerState.ps_internal;
        Engine.Run(3);
        // Inside the rooms the follow offset is (0,5,-5), which gives (2,5,-8).
        SceneKit.Near(new Vector3(2, 5, -8), camera.transform.position, 0.05f);
        // While DeclineState is set, the player moves to x 6 but the camera keeps (2,5,-8); the
        // sink further down relies on this hold.
        pc.DeclineState = true;
        pc.transform.position = new Vector3(6, 0, -3);
        Engine.Run(1);
        SceneKit.Near(new Vector3(2, 5, -8), camera.transform.position, 0.05f);

        pc.DeclineState = false;
        pc.playerState = PlayerState.ps_external;
        pc.PlayerStateSuspended = true;
        pc.CameraMoveAll = true;
        pc.IST1 = true;
        pc.IST2 = true;
        // One frame after the overview flight is asked for, IST1_00 is raised and IST2_00 is not.
        // IST2_00 is only set once the camera rests exactly at (0,60,-45), five seconds later.
        Engine.Step();
        Assert.True(pc.IST1_00);
        Assert.False(pc.IST2_00);
        Engine.Run(5);
        Assert.Equal(new Vector3(0, 60, -45), camera.transform.position);
        Assert.True(pc.IST2_00);

        pc.CameraMoveAll = false;
        pc.CameraMoveAllReturn = true;
        // CameraMoveAllReturn clears itself when the flight back ends, and the player is freed at
        // that point too. The camera then follows the player at x 6 with the outside offset:
        // (6,10,-13), within 0.15.
        Assert.True(RunUntil(() => !pc.CameraMoveAllReturn, 10));
        Assert.False(pc.PlayerStateSuspended);
        SceneKit.Near(new Vector3(6, 10, -13), camera.transform.position, 0.15f);

        pc.CameraMoveTerminue_top = true;
        // CameraMoveTerminue_top sets topDoor.IsTerminus within one frame. After the flag is
        // cleared by hand, a further frame leaves it false, so the door is started only once.
        Engine.Step();
        Assert.True(topDoor.IsTerminus);
        topDoor.IsTerminus = false;
        Engine.Step();
        Assert.False(topDoor.IsTerminus);

        // The sink holds the follow, so StareModel's tweens carry the camera.
        pc.playerState = PlayerState.ps_internal;
        pc.DeclineState = true;
        Transform model = SceneKit.Make("Model").transform;
        model.position = new Vector3(10, 0, 0);
        model.rotation = Quaternion.Euler(0, 90, 0);
        // With the model at (10,0,0) turned 90 degrees, its forward is +x. The local offset
        // (0,3,-5) therefore lands at (10-5, 3, 0) = (5,3,0) once the tweens end, inside 2.1
        // seconds.
        cm.StareModel(model, 0, 3, -5);
        Engine.Run(2.1f);
        SceneKit.Near(new Vector3(5, 3, 0), camera.transform.position, 0.01f);
        // The camera looks from (5,3,0) at the model: (10,0,0)-(5,3,0) = (5,-3,0), whose length is
        // √34.
        SceneKit.Near(new Vector3(5, -3, 0) / (float)Math.Sqrt(34), camera.transform.forward, 0.01f);
    }

    [Theory]
    [InlineData("DownTigger", 0, 180, 180)]
    [InlineData("FrontTigger", 90, 0, -90)]
    public void TiggerRotate_PlayerOnFaceTriggerTurnsCubeWithSoundOnceThenShowsHint(string face, float x, float y, float z)
    {
        SceneKit.Fresh("CubeLv3");
        Transform cube = MakeCube();
        PlayerControl pc = MakePlayer(cube, new Vector3(14.5f, 15.5f, -10));
        Collider body = pc.GetComponent<BoxCollider>();
        TiggerRotate trigger = SceneKit.Add<TiggerRotate>(face);
        Engine.Step();

        // Only a player outside the rooms arms the turn.
        pc.playerState = PlayerState.ps_internal;
        trigger.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.False(trigger.isQ);
        pc.playerState = PlayerState.ps_external;
        trigger.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.True(trigger.isQ);
        // A direction set while the turn is armed is cleared on the next frame. On that same frame
        // the rotate sound starts on pc.music and Tuowei is hidden.
        pc.direction = Direction.right;
        Engine.Step();
        Assert.Same(pc.rotateMusic, pc.music.clip);
        Assert.True(pc.music.isPlaying);
        Assert.False(pc.Tuowei.activeSelf);
        Assert.Equal(Direction.none, pc.direction);

        // The turn runs until isQ clears, within 30 seconds. The cube then matches the InlineData
        // angles, for example Euler(0,180,180) for DownTigger, the sound has stopped, Tuowei is
        // back and the player's gravity is on.
        Assert.True(RunUntil(() => !trigger.isQ, 30));
        Quaternion turned = Quaternion.Euler(x, y, z);
        Same(turned, cube.rotation);
        Assert.False(pc.music.isPlaying);
        Assert.True(pc.Tuowei.activeSelf);
        Assert.True(pc.GetComponent<Rigidbody>().useGravity);

        // The same face does not turn again while the player stays, nor when she comes back to it.
        Quaternion standing = pc.transform.rotation;
        trigger.gameObject.SendMessage("OnTriggerEnter", body);
        Engine.Run(1);
        trigger.gameObject.SendMessage("OnTriggerExit", body);
        trigger.gameObject.SendMessage("OnTriggerEnter", body);
        Engine.Run(1);
        Same(turned, cube.rotation);
        // Neither re-entering while staying nor leaving and coming back turns the cube or the
        // player any further.
        Same(standing, pc.transform.rotation);
        Assert.True(pc.Tuowei.activeSelf);
    }

    [Fact]
    public void TiggerRotate_External_TurnsCubeToFaceHoldingPlayerAndSkipsFaceAlreadyShown()
    {
        SceneKit.Fresh("CubeLv4");
        Transform cube = MakeCube();
        PlayerControl pc = MakePlayer(cube, new Vector3(10, 0, 0));
        Collider body = pc.GetComponent<BoxCollider>();
        TiggerRotate_External right = SceneKit.Add<TiggerRotate_External>("RightTrigger_External");
        TiggerRotate_External front = SceneKit.Add<TiggerRotate_External>("ForwardTigger_External");
        Engine.Step();

        // Entering the front trigger has no effect here: isQ stays false and the player stays
        // free. By the test name, this is the face already shown.
        front.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.False(front.isQ);
        Assert.False(pc.PlayerStateSuspended);

        pc.direction = Direction.left;
        // The right trigger acts within the message call: it suspends the player, clears direction
        // and starts the rotate sound. Tuowei only goes off after the next frame.
        right.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.True(pc.PlayerStateSuspended);
        Assert.Equal(Direction.none, pc.direction);
        Assert.Same(pc.rotateMusic, pc.music.clip);
        Assert.True(pc.music.isPlaying);
        Engine.Step();
        Assert.False(pc.Tuowei.activeSelf);

        right.gameObject.SendMessage("OnTriggerExit", SceneKit.Make("Box", null, typeof(BoxCollider)).GetComponent<BoxCollider>()); // mid-turn
        // The exit by an unrelated box mid-turn does not stop the turn. Within ten seconds the
        // cube reaches yaw 90, the player is freed, the sound stops and Tuowei is shown again.
        Assert.True(RunUntil(() => !right.isQ, 10));
        Same(Quaternion.Euler(0, 90, 0), cube.rotation);
        Assert.False(pc.PlayerStateSuspended);
        Assert.False(pc.music.isPlaying);
        Assert.True(pc.Tuowei.activeSelf);
    }

    static SwitchOnExternal MakeSwitch(string name, PlayerControl pc)
    {
        // Both colliders start as triggers. Pressing is expected to swap the mesh to sw.ya and
        // make the mesh collider solid, and the chosenEffect clone appears as the switch's first
        // child.
        GameObject go = SceneKit.Make(name, null, typeof(MeshFilter), typeof(MeshCollider), typeof(BoxCollider));
        go.GetComponent<MeshCollider>().isTrigger = true;
        go.GetComponent<BoxCollider>().isTrigger = true;
        SwitchOnExternal sw = go.AddComponent<SwitchOnExternal>();
        sw.player = pc.transform;
        sw.yaGo = SceneKit.Make("ya", null, typeof(MeshFilter));
        sw.chosenEffect = SceneKit.Make("Ring");
        sw.JumpTrigger = SceneKit.Make("JumpTrigger");
        return sw;
    }

    [Fact]
    public void SwitchOnExternal_EachFloorSwitchShakesThenMovesItsPartsWithSoundAndFreesPlayer()
    {
        // The name list holds SwitchOn_hou_2 twice so that both start angles of hou_2 are covered.
        // The && short-circuits, so hou2Runs only counts hou_2 runs: first 0 > 0 is false and
        // gives +90, then 1 > 0 is true and gives -90. Both runs must end at identity.
        int hou2Runs = 0;
        // Every run rebuilds the scene from Fresh, so no state carries between switch names except
        // hou2Runs.
        foreach (string name in new[] { "SwitchOn_qian", "SwitchOn_qian (2)", "SwitchOn_hou_1", "SwitchOn_hou_2", "SwitchOn_hou_2", "SwitchOn_zuo_1" })
        {
            SceneKit.Fresh("CubeLv6");
            Transform cube = MakeCube();
            ShakeCamera shake = cube.GetComponent<ShakeCamera>();
            PlayerControl pc = MakePlayer(cube, Vector3.zero);
            Collider body = pc.GetComponent<BoxCollider>();
            SwitchOnExternal sw = MakeSwitch(name, pc);
            // JumpTrigger starts active only for the plain qian switch. At the end it is expected
            // off for that switch and on for SwitchOn_qian (2).
            sw.JumpTrigger.SetActive(name == "SwitchOn_qian");
            sw.qian_1 = SceneKit.Make("qian_1").transform;
            sw.qian_2 = SceneKit.Make("qian_2").transform;
            sw.qian_2.position = new Vector3(0, 5, 0);
            sw.hou_go_1 = SceneKit.Make("hou_1").transform;
            sw.hou_go_2 = SceneKit.Make("hou_2").transform;
            // the second hou_2 turns back to 0 from below it
            sw.hou_go_2.rotation = Quaternion.Euler(0, 0, name == "SwitchOn_hou_2" && hou2Runs++ > 0 ? -90 : 90);
            Transform left = SceneKit.Make("Left").transform;
            // zuo_1 sits at local x 2.41 under Left, the position the zuo case expects it to come
            // back to.
            sw.zuo_go_1 = SceneKit.Make("zuo_1", left).transform;
            sw.zuo_go_1.localPosition = new Vector3(2.41f, 0, 0);
            // zuo_2 starts kinematic and tagged Box. The zuo switch is expected to make it
            // non-kinematic and untag it before it falls.
            sw.zuo_go_2 = SceneKit.Make("zuo_2", left, typeof(Rigidbody)).transform;
            sw.zuo_go_2.GetComponent<Rigidbody>().isKinematic = true;
            sw.zuo_go_2.tag = "Box";
            Engine.Step();

            // Within the message call the press plays the collect sound, enables the shake,
            // suspends the player, swaps both meshes to ya, makes the mesh collider solid and adds
            // a Ring clone as child 0.
            sw.gameObject.SendMessage("OnTriggerEnter", body);
            Assert.Same(pc.caijiguanMusic, pc.music.clip);
            Assert.True(pc.music.isPlaying);
            Assert.True(shake.enabled);
            Assert.True(pc.PlayerStateSuspended);
            Assert.Same(sw.ya, sw.GetComponent<MeshFilter>().sharedMesh);
            Assert.Same(sw.ya, sw.GetComponent<MeshCollider>().sharedMesh);
            Assert.False(sw.GetComponent<MeshCollider>().isTrigger);
            Assert.Equal("Ring(Clone)", sw.transform.GetChild(0).name);

            // After one second the shake still runs and has moved the cube. Within one more second
            // it stops with the cube back at exactly zero, and a move sound plays: move1Music for
            // hou switches, moveMusic for the rest.
            Engine.Run(1);
            Assert.True(shake.enabled, name);
            Assert.NotEqual(Vector3.zero, cube.localPosition);
            Assert.True(RunUntil(() => !shake.enabled, 1));
            Assert.Equal(Vector3.zero, cube.localPosition);
            Assert.Same(name.Contains("hou") ? pc.move1Music : pc.moveMusic, pc.music.clip);
            Assert.True(pc.music.isPlaying);
            Assert.True(pc.PlayerStateSuspended);

            if (name == "SwitchOn_zuo_1")
            {
                // zuo_1 slides out and lets zuo_2 fall; it slides back once zuo_2 is below -20.
                Assert.True(RunUntil(() => !sw.zuo_go_2.GetComponent<Rigidbody>().isKinematic, 10));
                // The slide-out adds 2.9 to the start position: 2.41 + 2.9 = 5.31.
                Assert.Equal(5.31f, sw.zuo_go_1.localPosition.x);
                Assert.Equal("Untagged", sw.zuo_go_2.tag);
                Engine.Run(1);
                Assert.True(pc.PlayerStateSuspended);
                // Local y -21 is past the -20 mark, which lets zuo_1 slide back to 2.41 and the
                // player go free.
                sw.zuo_go_2.localPosition = new Vector3(0, -21, 0);
            }
            // Every switch must free the player within 15 seconds, and its move sound must have
            // stopped by then.
            Assert.True(RunUntil(() => !pc.PlayerStateSuspended, 15), name);
            Assert.False(pc.music.isPlaying);
            switch (name)
            {
                case "SwitchOn_qian":
                case "SwitchOn_qian (2)":
                    // The plain qian switch brings qian_1 to y -3.75 and qian_2 from 5 down to
                    // 0.14. The (2) switch ends lower, at -13.75 and -9.85.
                    bool up = name == "SwitchOn_qian";
                    Assert.Equal(up ? -3.75f : -13.75f, sw.qian_1.position.y);
                    Assert.Equal(up ? 0.14f : -9.85f, sw.qian_2.position.y);
                    Assert.Equal(!up, sw.JumpTrigger.activeSelf);
                    break;
                case "SwitchOn_hou_1":
                    Same(Quaternion.Euler(0, 0, -90), sw.hou_go_1.rotation);
                    break;
                case "SwitchOn_hou_2":
                    Same(Quaternion.identity, sw.hou_go_2.rotation);
                    break;
                default:
                    Assert.Equal(2.41f, sw.zuo_go_1.localPosition.x);
                    break;
            }

            // Leaving the switch by collision removes the Ring clone. Unity's Destroy takes effect
            // at the end of the frame, hence the Step before the child count.
            sw.gameObject.SendMessage("OnCollisionExit", new Collision(body));
            Engine.Step();
            Assert.Equal(0, sw.transform.childCount);
        }
    }

    [Fact]
    public void SpringSwitch_LaunchesPlayerOnTempParentAndPlayerSpringJumpEndFreesIt()
    {
        SceneKit.Fresh("CubeLv6");
        Transform cube = MakeCube();
        PlayerControl pc = MakePlayer(cube, Vector3.zero);
        Collider body = pc.GetComponent<BoxCollider>();
        SwitchOnExternal sw = MakeSwitch("SwitchOn_qian_spring", pc);
        // The ride is a child of the cube and carries an Animator, whose isPlayerSpringJump flag
        // the test watches.
        PlayerTempParent ride = SceneKit.Make("PlayerTempParent", cube, typeof(Animator)).AddComponent<PlayerTempParent>();
        ride.transform.position = new Vector3(0, 5, 0);
        sw.playerTempParent = ride.gameObject;
        GameObject manager = SceneKit.Make("JumpTrigger_Management_External");
        sw.JumpTrigger_Management_External = manager;
        Animator rideAnimator = ride.GetComponent<Animator>();
        Engine.Step();

        sw.PlayerTrigger(); // not pressed yet: no launch
        Assert.Same(cube, pc.transform.parent);

        sw.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.True(pc.PlayerStateSuspended);
        // The press makes the switch's box collider solid and suspends the player; the next frame
        // clears any direction.
        Assert.False(sw.GetComponent<BoxCollider>().isTrigger);
        pc.direction = Direction.left;
        Engine.Step();
        Assert.Equal(Direction.none, pc.direction);

        // Once pressed, PlayerTrigger puts the player on the ride at its origin, turns her gravity
        // off and raises isPlayerSpringJump. The manager object reads null one frame later through
        // Unity's == for destroyed objects.
        sw.PlayerTrigger();
        Assert.Same(ride.transform, pc.transform.parent);
        Assert.Equal(Vector3.zero, pc.transform.localPosition);
        Assert.False(pc.GetComponent<Rigidbody>().useGravity);
        Assert.True(rideAnimator.GetBool("isPlayerSpringJump"));
        Engine.Step();
        Assert.True(manager == null);

        ride.transform.position = new Vector3(3, 9, 0);
        // With the ride moved to (3,9,0), PlayerSpringJumpEnd lowers the animator flag and returns
        // the player to the cube at that world position. It also restores gravity, frees her and
        // detaches the ride from the cube.
        ride.PlayerSpringJumpEnd();
        Assert.False(rideAnimator.GetBool("isPlayerSpringJump"));
        Assert.Same(cube, pc.transform.parent);
        SceneKit.Near(new Vector3(3, 9, 0), pc.transform.position, 0.01f);
        Assert.True(pc.GetComponent<Rigidbody>().useGravity);
        Assert.False(pc.PlayerStateSuspended);
        Assert.Null(ride.transform.parent);
    }

    [Fact]
    public void WallSwitch_ShakesTwoSecondsThenWallShattersPiecesFadeAndGoAndPlayerIsFreed()
    {
        SceneKit.Fresh("CubeLv7");
        Transform cube = MakeCube();
        ShakeCamera shake = cube.GetComponent<ShakeCamera>();
        PlayerControl pc = MakePlayer(cube, Vector3.zero);
        GameObject wall = SceneKit.Make("wall_down");
        GameObject fractured = SceneKit.Make("wall_fractured");
        Boom boom = fractured.AddComponent<Boom>();
        boom.target = SceneKit.Make("BoomCentre").transform;
        Material stone = new Material { name = "stone" };
        GameObject[] pieces = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            pieces[i] = SceneKit.Make("Piece" + i, fractured.transform, typeof(Rigidbody), typeof(MeshRenderer));
            pieces[i].transform.position = new Vector3(i + 1, 0, 0);
            pieces[i].GetComponent<MeshRenderer>().sharedMaterial = stone;
        }
        boom.GetWuTi(); // the editor's menu fills the list the scene keeps
        // The fractured wall starts hidden; the switch shows it and hides wall_down when the shake
        // ends.
        fractured.SetActive(false);
        GameObject swGo = SceneKit.Make("SwitchOn", null, typeof(MeshFilter), typeof(MeshCollider), typeof(AudioSource));
        swGo.GetComponent<MeshCollider>().isTrigger = true;
        SwitchOn sw = swGo.AddComponent<SwitchOn>();
        sw.player = pc.transform;
        sw.FracturedObject = fractured;
        sw.wall_down = wall;
        sw.chosenEffect = SceneKit.Make("Ring");
        sw.C2Go = SceneKit.Make("C2", null, typeof(MeshFilter));
        // The shatter sound plays on the switch's own source, while the press sound plays on
        // pc.music.
        sw.music = swGo.GetComponent<AudioSource>();
        Engine.Step();

        // Within the message call the press suspends the player, shakes the cube, plays the
        // collect sound and swaps the mesh to C2. The single child is the Ring clone.
        swGo.SendMessage("OnTriggerEnter", pc.GetComponent<BoxCollider>());
        Assert.True(pc.PlayerStateSuspended);
        Assert.True(shake.enabled);
        Assert.Same(pc.caijiguanMusic, pc.music.clip);
        Assert.True(pc.music.isPlaying);
        Assert.Same(sw.C2, swGo.GetComponent<MeshFilter>().sharedMesh);
        Assert.False(swGo.GetComponent<MeshCollider>().isTrigger);
        Assert.Equal(1, swGo.transform.childCount);

        // The shake lasts about two seconds: at 1.9 s the wall is still up and the player still
        // held. By 2.1 s the wall has shattered, the shake is off with the cube at zero, and
        // shikuaiboomMusic is playing.
        Engine.Run(1.9f);
        Assert.True(wall.activeSelf);
        Assert.True(pc.PlayerStateSuspended);
        Assert.NotEqual(Vector3.zero, cube.localPosition);
        Engine.Run(0.2f);
        Assert.False(wall.activeSelf);
        Assert.True(fractured.activeSelf);
        Assert.False(pc.PlayerStateSuspended);
        Assert.False(shake.enabled);
        Assert.Equal(Vector3.zero, cube.localPosition);
        Assert.Same(pc.shikuaiboomMusic, sw.music.clip);
        Assert.True(sw.music.isPlaying);

        // 2.5 s after the break each piece is part faded and moving toward +x. stone keeps alpha
        // 1, so each piece fades a material of its own rather than the shared one.
        Engine.Run(2.5f);
        foreach (GameObject piece in pieces)
        {
            float alpha = piece.GetComponent<MeshRenderer>().sharedMaterial.color.a;
            Assert.InRange(alpha, 0.01f, 0.99f);
            Assert.True(piece.GetComponent<Rigidbody>().velocity.x > 0);
        }
        Assert.Equal(1f, stone.color.a);
        // One second later the pieces and the Boom component are destroyed, while the fractured
        // parent object remains.
        Engine.Run(1);
        Assert.All(pieces, piece => Assert.True(piece == null));
        Assert.True(fractured.GetComponent<Boom>() == null);
        Assert.False(fractured == null);
    }

    [Fact]
    public void Elevator_ClosesRisesTo6_15OpensHandsPlayerOnAndReturnsTo_7_6WhenLeft()
    {
        SceneKit.Fresh("CubeLv8");
        Transform room = SceneKit.Make("Room").transform;
        Transform shaft = SceneKit.Make("Shaft", room).transform;
        GameObject car = SceneKit.Make("Elevator", shaft, typeof(AudioSource));
        // The car starts at local y -7.6 in the shaft and is expected back there after the player
        // leaves.
        car.transform.localPosition = new Vector3(0, -7.6f, 0);
        Transform[] doors = { SceneKit.Make("DoorL", car.transform).transform, SceneKit.Make("DoorR", car.transform).transform };
        doors[0].localPosition = new Vector3(-1, 0, 0.04f);
        doors[1].localPosition = new Vector3(1, 0, 0.04f);
        Elevator_External elevator = car.AddComponent<Elevator_External>();
        elevator.moveSpeed = 3;
        PlayerControl pc = MakePlayer(room, new Vector3(0, -7.6f, 0.5f)); // in from the door side
        elevator.player = pc.transform;
        AudioSource music = car.GetComponent<AudioSource>();
        // The same Collision is used for both enter and exit, so both messages name the player's
        // box collider.
        Collision contact = new Collision(pc.GetComponent<BoxCollider>());
        Engine.Step();

        pc.direction = Direction.right;
        // Contact reparents the player onto the car, suspends her, clears direction and starts
        // elevator_00. All of this happens before any frame runs.
        car.SendMessage("OnCollisionEnter", contact);
        Assert.Same(car.transform, pc.transform.parent);
        Assert.True(pc.PlayerStateSuspended);
        Assert.Equal(Direction.none, pc.direction);
        Assert.Same(pc.elevator_00Music, music.clip);
        Assert.True(music.isPlaying);

        // elevator_00 gives way to elevator_01 once both doors have shut at local z 0.2, while the
        // car is still below -6.
        Assert.True(RunUntil(() => music.clip == pc.elevator_01Music, 5));
        Assert.All(doors, door => Assert.Equal(0.2f, door.localPosition.z));
        Assert.True(car.transform.localPosition.y < -6);

        // The climb from -7.6 to 6.15 covers 13.75 units. At the top the doors open back to z
        // 0.04, the player returns to room at about y 6.15, the sound stops and she is freed.
        Assert.True(RunUntil(() => !pc.PlayerStateSuspended, 10));
        Assert.Equal(6.15f, car.transform.localPosition.y);
        Assert.All(doors, door => Assert.Equal(0.04f, door.localPosition.z));
        Assert.Same(room, pc.transform.parent);
        Assert.False(music.isPlaying);
        Assert.InRange(pc.transform.position.y, 6.14f, 6.16f);
        Assert.Equal(0.5f, pc.transform.position.z, 3); // the doors open round her

        // Leaving starts elevator_01 again while the car goes back down to -7.6. The player is no
        // longer its child, so she stays at y 6.15.
        car.SendMessage("OnCollisionExit", contact);
        Assert.Same(pc.elevator_01Music, music.clip);
        Assert.True(music.isPlaying);
        Assert.True(RunUntil(() => !music.isPlaying, 10));
        Assert.Equal(-7.6f, car.transform.localPosition.y);
        Assert.InRange(pc.transform.position.y, 6.14f, 6.16f);
    }

    [Fact]
    public void FallingExternal_WallsFallCameraFliesAndTurnsThenMainCameraBackAndPlayerFree()
    {
        SceneKit.Fresh("CubeLv9");
        PlayerControl pc = MakePlayer(null, Vector3.zero);
        // The player starts suspended; FallingExternal is expected to free her when the camera
        // hand-back ends.
        pc.PlayerStateSuspended = true;
        GameObject main = SceneKit.Make("Main Camera", null, typeof(Camera));
        main.tag = "MainCamera";
        main.transform.position = new Vector3(0, 20, -20);
        // The main camera starts off while FallCamera shows the fall, and it must be on again at
        // the end.
        main.SetActive(false);
        GameObject fly = SceneKit.Make("FallCamera", null, typeof(Camera));
        fly.transform.position = new Vector3(0, 5, -5);
        fly.transform.rotation = Quaternion.Euler(0, -10, -5); // yaw and roll come back up to 0
        FallingExternal falling = SceneKit.Add<FallingExternal>("Falling");
        Transform[] groups = new Transform[4];
        for (int g = 0; g < 4; g++)
        {
            groups[g] = SceneKit.Make("Walls" + g).transform;
            for (int i = 0; i < 2; i++)
            {
                Rigidbody wallBody = SceneKit.Make("Wall", groups[g], typeof(Rigidbody)).GetComponent<Rigidbody>();
                wallBody.isKinematic = true;
                wallBody.useGravity = false;
            }
        }
        falling._qian = groups[0];
        falling._hou = groups[1];
        falling._zuo = groups[2];
        falling._you = groups[3];
        falling.Camera = fly.transform;
        falling.MainCamera = main.transform;
        falling.player = pc.transform;
        // All three flags are set together, so falling, moving and turning run in the same frames.
        falling.IsFallingExternal = falling.IsMove = falling.IsRotate = true;

        // After one second every wall in all four groups has become a dynamic body with gravity.
        // The main camera is still off and the player is still held.
        Engine.Run(1);
        foreach (Transform group in groups)
        {
            foreach (Rigidbody wallBody in new[] { group.GetChild(0).GetComponent<Rigidbody>(), group.GetChild(1).GetComponent<Rigidbody>() })
            {
                Assert.False(wallBody.isKinematic);
                Assert.True(wallBody.useGravity);
            }
        }
        Assert.False(main.activeSelf);
        Assert.True(pc.PlayerStateSuspended);

        // By four seconds in total, FallCamera has reached the main camera's position and
        // Euler(45,0,0), handed over and gone inactive, and the player is free.
        Engine.Run(3);
        Assert.True(main.activeSelf);
        Assert.False(fly.activeSelf);
        Assert.False(pc.PlayerStateSuspended);
        SceneKit.Near(main.transform.position, fly.transform.position, 0.01f);
        Same(Quaternion.Euler(45, 0, 0), fly.transform.rotation);
    }
}
