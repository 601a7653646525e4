/*
 * Builds small scenes for general components and steps the host to check them: map tiling,
 * waypoint paths, moving platforms, bullets, shooters, camera zoom limits, menu navigation,
 * after-images and nav agents. MainCamera and Box are the shared setup helpers. Positions, sizes
 * and speeds are chosen so each expected number can be worked out by hand, with 60 steps to a
 * second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// The general parts that the game's scenes do not use, each in the few objects it needs.
public class LibraryTests : GameTest
{
    /// <summary>
    /// Tagged MainCamera so lookups of the main camera find it.
    /// </summary>
    static Camera MainCamera(float size = 5, float z = -10)
    {
        var cam = new GameObject("Main Camera").AddComponent<Camera>();
        cam.tag = "MainCamera";
        cam.orthographicSize = size;
        cam.transform.position = new Vector3(0, 0, z);
        return cam;
    }

    /// <summary>
    /// The layer feeds mask checks such as passengerMask and m_TargetLayer.
    /// </summary>
    static BoxCollider2D Box(string name, float x, float y, float w, float h, int layer)
    {
        var box = new GameObject(name).AddComponent<BoxCollider2D>();
        box.transform.position = new Vector3(x, y, 0);
        box.size = new Vector2(w, h);
        box.gameObject.layer = layer;
        return box;
    }

    [Fact]
    public void LoopMapTilesAroundTheOriginalAndShiftsWhenTheViewLeavesIt()
    {
        Camera cam = null;
        LoopMap map = null;
        Host.Build(() =>
        {
            cam = MainCamera(1);
            cam.transform.position = new Vector3(10, 0, -10);
            map = new GameObject("Map").AddComponent<LoopMap>();
            var tile = App.Kit.Sr("Tile", map.transform, 10, 0, App.Kit.Sprite("Tile", 200, 200));   // away from the origin
            map.m_Bounds = tile.bounds;
        });
        // The original tile and its eight neighbours make nine children; the steps of 2 below show
        // the tile is 2 units wide.
        Assert.Equal(9, map.transform.childCount);
        Host.Step(1);
        Assert.Equal(Vector3.zero, map.transform.position);
        cam.transform.position = new Vector3(12.6f, 0, -10);              // the view's right edge passes the tiled area
        Host.Step(1);
        Assert.Equal(2f, map.transform.position.x);
        cam.transform.position = new Vector3(9.4f, -2.6f, -10);
        Host.Step(1);
        // The view's left edge falls below 9 and its bottom below -3, the edges of the tiles
        // around x 10 while the map sits at 2, so it steps back 2 in x and down 2 in y.
        Assert.Equal(new Vector3(0, -2, 0), map.transform.position);

        map.m_AutoScroll = true;
        map.m_HorizontalSpeed = 6;
        Host.Step(10);
        // 6 units a second over 10 frames of 1/60 s moves the map 1 unit.
        Assert.Equal(1f, map.transform.position.x, 3);
        map.m_AutoScroll = false;
        map.m_Speed = 0.5f;
        Host.Step(1);
        float x = map.transform.position.x;
        cam.transform.position += new Vector3(0.2f, 0, 0);
        Host.Step(1);
        Assert.Equal(x + 0.1f, map.transform.position.x, 3);              // follows the camera at half speed
    }

    [Theory]
    [InlineData(WayPointType.Clamp, -1, 3)]                                 // stays on the last point
    [InlineData(WayPointType.Mirror, 2, 3)]                                 // back to the one before
    [InlineData(WayPointType.Repeat, 2, 0)]                                 // on to the first
    public void WayPointMoverLandsOnEachPointInItsOrder(WayPointType type, float x, float y)
    {
        WayPointMover mover = null;
        Host.Build(() =>
        {
            mover = new GameObject("Mover").AddComponent<WayPointMover>();
            mover.transform.position = new Vector3(1.5f, 0.4f, 0);
            mover.transform.rotation = Quaternion.Euler(0, 0, 90);          // turned: the steps stay in world space
            // From (1.5,0.4) the nearest point (2,0) is 0.64 away, about 13 frames; each later leg
            // is 3 units, 60 frames at 3 units a second, inside the 70 allowed.
            mover.m_WayPoint = new[] { new Vector3(2, 0), new Vector3(2, 3), new Vector3(-1, 3) };
            mover.m_MoveSpeed = 3;
            mover.m_Type = type;
            mover.m_AutoMove = true;
        });
        // Checks before each step for an exact landing, so the mover must end each leg on the
        // waypoint itself.
        bool Reaches(Vector3 point, int frames)
        {
            for (int i = 0; i < frames; i++, Host.Step(1))
                if (mover.transform.position == point) return true;
            return false;
        }
        Assert.True(Reaches(new Vector3(2, 0), 20));                       // the nearest point first
        Assert.True(Reaches(new Vector3(2, 3), 70));
        Assert.True(Reaches(new Vector3(-1, 3), 70));
        // Reaches returns without stepping once it lands, so this step lets the mover leave the
        // last point before the next check.
        Host.Step(1);
        // The Repeat jump back to (2,0) is 4.24 units, about 85 frames, hence 90.
        Assert.True(Reaches(new Vector3(x, y), 90));
    }

    [Fact]
    public void WayPointMoverRepeatingBackwardGoesFromTheFirstPointToTheLast()
    {
        WayPointMover mover = null;
        Host.Build(() =>
        {
            mover = new GameObject("Mover").AddComponent<WayPointMover>();
            mover.m_WayPoint = new[] { Vector3.zero, new Vector3(0, 1), new Vector3(1, 1) };
            mover.m_MoveSpeed = 3;
            mover.m_Type = WayPointType.Repeat;
            mover.m_AutoMove = true;
        });
        // At (0,0) going backward must wrap to the last point, (1,1), so 10 frames later the mover
        // is part way along the diagonal.
        mover.SetDir(-1);
        Host.Step(10);
        Vector3 p = mover.transform.position;
        Assert.True(p.x > 0 && p.x == p.y);                                 // on the first point: heads for the last
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MovingPlatformCarriesRidersAndPushesWhatItRunsIntoOnce()
    {
        MovingPlatform platform = null;
        BoxCollider2D rider = null, side = null;
        Host.Build(() =>
        {
            platform = Box("Platform", 0, 0, 2, 0.5f, 0).gameObject.AddComponent<MovingPlatform>();
            platform.passengerMask = 1 << 8;
            // The platform spans -1 to 1 and tops out at 0.25; the rider's bottom at 0.255 and the
            // side box's left edge at 1.005 leave gaps of 0.005.
            rider = Box("Rider", 0, 0.505f, 0.5f, 0.5f, 8);
            rider.gameObject.AddComponent<PlatformRigid>();
            side = Box("Side", 1.255f, 0, 0.5f, 0.5f, 8);
            side.gameObject.AddComponent<PlatformRigid>();
        });
        Host.Step(1);
        platform.Move(new Vector2(0.1f, 0));
        Assert.Equal(0.1f, platform.transform.position.x, 4);
        Assert.Equal(0.1f, rider.transform.position.x, 4);                 // carried
        // The platform's right edge moves to 1.1, pushing the side box's left edge there and its
        // centre to 1.35.
        Assert.Equal(1.35f, side.transform.position.x, 3);                  // pushed clear of the platform
        platform.Move(new Vector2(0, 0.1f));
        // Rising 0.1 lifts the top to 0.35 and sets the rider's bottom on it, centre 0.6, so the
        // 0.005 gap is gone.
        Assert.Equal(0.6f, rider.transform.position.y, 3);
        Assert.Equal(0.1f, rider.transform.position.x, 4);                 // moved once, not once per ray

        platform.m_Through = true;
        // Its left edge at 0.905 overlaps the platform's right edge at 1.1.
        side.transform.position = new Vector3(1.155f, 0.1f, 0);
        platform.Move(new Vector2(0.1f, 0));
        Assert.Equal(1.155f, side.transform.position.x, 4);                // a pass-through platform pushes nothing sideways
    }

    [Fact]
    public void BulletSweepsFromItsLastPositionAndDestroysAfterItsLifeOrOffCamera()
    {
        Bullet bullet = null;
        Host.Build(() =>
        {
            MainCamera();
            bullet = Box("Bullet", 0, 0, 0.2f, 0.2f, 0).gameObject.AddComponent<Bullet>();
            bullet.gameObject.AddComponent<SpriteRenderer>().sprite = App.Kit.Sprite("Bullet", 20, 20);
            bullet.m_TargetLayer = 1 << 9;
            bullet.m_LifeTime = 0.5f;
            Box("Target", 2, 0, 0.5f, 0.5f, 9);
            Box("Other", 2, 1, 0.5f, 0.5f, 0);
        });
        int hits = 0, destroyed = 0;
        bullet.m_HitEvent.AddListener(b => hits += b.m_Hits.Length);
        bullet.m_DestroyEvent.AddListener(() => destroyed++);
        bullet.transform.position = new Vector3(3, 0, 0);
        Assert.True(bullet.CheckCollision(Vector3.zero));
        Assert.Equal("Target", bullet.m_Hits[0].collider.name);
        bullet.transform.position = new Vector3(3, 1.5f, 0);
        // CheckCollision sweeps from the position given to the current one; at y 1.5 the box
        // spanning 1.4 to 1.6 passes above Other's 0.75 to 1.25 and above Target.
        Assert.False(bullet.CheckCollision(new Vector3(0, 1.5f, 0)));
        bullet.m_ColType = Bullet.ColType.Circle;
        bullet.transform.position = new Vector3(3, 0.3f, 0);
        Assert.True(bullet.CheckCollision(new Vector3(0, 0.3f, 0)));       // the circle's radius reaches it
        // The listener sums m_Hits for each hit event: two in total from the two successful
        // checks.
        Assert.Equal(2, hits);
        Host.Wait(0.4f);
        Assert.Equal(0, destroyed);
        Host.Wait(0.2f);
        // Waits of 0.4 and 0.2 s bracket the 0.5 s life.
        Assert.True(destroyed > 0);

        bullet.gameObject.SetActive(false);
        bullet.transform.position = Vector3.zero;
        bullet.gameObject.SetActive(true);
        bullet.m_LifeTime = 100;
        bullet.m_CamOutDestroy = true;
        destroyed = 0;
        bullet.m_DestroyEvent.AddListener(() => destroyed++);
        Host.Step(2);
        Assert.Equal(0, destroyed);
        // x 30 lies far outside the view of the size 5 camera at the origin.
        bullet.transform.position = new Vector3(30, 0, 0);
        Host.Step(1);
        Assert.True(destroyed > 0);
    }

    class TestShooter : Shooter
    {
        /// <summary>
        /// Spawns a plain object named after m_Bullet so no factory is needed; the spawn list then
        /// holds it.
        /// </summary>
        public override void CreateBullet() { AddSpawnObj(new GameObject(m_Bullet)); }
    }

    [Fact]
    public void ShooterShotsAreHeldApartByItsDelay()
    {
        TestShooter shooter = null;
        Host.Build(() =>
        {
            shooter = new GameObject("Gun").AddComponent<TestShooter>();
            shooter.m_Bullet = "Shot";
            shooter.m_Delay = 0.5f;
        });
        Host.Step(1);
        int shots = 0;
        shooter.m_ShotEvent.AddListener(() => shots++);
        Assert.True(shooter.CanShot());
        shooter.Shot();
        Assert.Equal("Shot", shooter.GetSpawnList().Single().name);
        Assert.False(shooter.CanShot());
        // The 0.5 s delay blocks a second shot at once and allows it after 0.6 s.
        Host.Wait(0.6f);
        Assert.True(shooter.CanShot());
        shooter.transform.localPosition = new Vector3(0.5f, 0, 0);
        shooter.FlipX = true;
        Assert.True(shooter.FlipX);
        // FlipX mirrors the local x offset, 0.5 to -0.5.
        Assert.Equal(-0.5f, shooter.transform.localPosition.x);
        Assert.Equal(1, shots);
    }

    [Fact]
    public void WheelZoomMovesTheCameraBetweenItsLimitsAndKeepsTheGroundViewInBounds()
    {
        Camera cam = null;
        Transform rig = null;
        Host.Build(() =>
        {
            rig = new GameObject("Rig").transform;
            rig.rotation = Quaternion.Euler(90, 0, 0);                    // looking straight down
            cam = MainCamera(5, 0);
            cam.orthographic = false;
            cam.transform.SetParent(rig, false);
            cam.transform.localPosition = new Vector3(0, 0, -10);
            var ground = new GameObject("Ground").AddComponent<ZBounds>();
            ground.m_Bounds = new Bounds(Vector3.zero, new Vector3(8, 1, 40));
            var limit = rig.gameObject.AddComponent<LimitCamPos3D>();
            limit.m_LimitBounds = ground;
            var zoom = rig.gameObject.AddComponent<Zoom3D>();
            zoom.m_Min = -5;
            // Local z is the distance from the rig: -10 at the start, -5 nearest and -20 farthest.
            zoom.m_Max = -20;
        });
        Host.Step(2);
        Assert.Equal(0f, rig.position.x);
        Input.SetAxis("Mouse ScrollWheel", -5);
        Host.Step(1);
        // A wheel value of -5 moves the camera 5 units back from -10; the values of 100 and -100
        // below clamp to -5 and -20.
        Assert.Equal(-15f, cam.transform.localPosition.z);
        float half = 15 * Mathf.Tan(30 * Mathf.Deg2Rad) * cam.aspect;
        // At 15 units with the 60 degree default field of view the half width on the ground is
        // 15·tan 30°·aspect; the ground is 8 wide, so the rig moves until the view's left edge
        // meets its edge at -4.
        Assert.Equal(half - 4, rig.position.x, 3);                         // pushed back inside the ground bounds
        Input.SetAxis("Mouse ScrollWheel", 100);
        Host.Step(1);
        Assert.Equal(-5f, cam.transform.localPosition.z);
        Input.SetAxis("Mouse ScrollWheel", -100);
        Host.Step(1);
        Assert.Equal(-20f, cam.transform.localPosition.z);
    }

    [Fact]
    public void ZMenuLinksOnScreenMenusByNearestNeighbourFromTheTopLeft()
    {
        ZMenu a = null, b = null, c = null;
        Host.Build(() =>
        {
            var canvas = App.StartSceneBuilder.Canvas(App.StartSceneBuilder.Camera());
            ZMenu Menu(string name, float x, float y)
            {
                var menu = App.Kit.Img(name, canvas, x, y, 100, 100).gameObject.AddComponent<ZMenu>();
                menu.m_Image = menu.GetComponent<Image>();
                menu.m_Type = ZMenu.ButtonType.Color;
                return menu;
            }
            c = Menu("C", -200, -400);
            b = Menu("B", 200, 400);
            // Added out of order so the order comes from position: A top left, B top right, C
            // below.
            a = Menu("A", -200, 400);
            Menu("D", 1000, 400);                                           // off the screen: not selectable
            App.Kit.Img("Cover", canvas, -200, -400, 150, 150);            // C is covered: not selectable
        });
        Host.Step(1);
        ZMenu.UpdateNavigation();
        Assert.Null(a.GetPrevMenu());
        Assert.Same(b, a.GetNextMenu());
        Assert.Null(b.GetNextMenu());
        // With C covered and D off screen, A and B make the whole chain.
        Assert.Same(a, ZMenu.GetFirstMenu());
        Assert.Same(b, ZMenu.GetLastMenu());
        a.Select();
        b.Select();
        // Selecting B after A moves the highlight, so A is back to its normal colour.
        Assert.Equal(a.m_NormalColor, a.m_Image.color);
        Assert.Equal(b.m_SelectedColor, b.m_Image.color);
        Host.FindByName("Cover").SetActive(false);
        ZMenu.UpdateNavigation();
        Assert.Same(c, b.GetNextMenu());
    }

    [Fact]
    public void AfterImagesSpawnByTimeOrDistanceFadeDriftAndReturnToThePool()
    {
        AfterImageCreator creator = null;
        Host.Build(() =>
        {
            var ghost = App.Kit.Sr("Ghost", null, 0, 0);
            var image = ghost.gameObject.AddComponent<AfterImage>();
            image.m_Duration = 0.5f;
            image.m_Velocity = new Vector3(0, 1, 0);
            image.m_Gradient = App.Kit.Gradient(Color.white, new Color(1, 1, 1, 0));
            // The factory holds the Ghost prefab that the creator spawns by the name in
            // m_AfterImage.
            new GameObject("Factory").AddComponent<ZFactory<GameObject>>().m_Objects = new[] { Host.MakePrefab(ghost.gameObject) };
            creator = App.Kit.Sr("Hero", null, 0, 0).gameObject.AddComponent<AfterImageCreator>();
            creator.m_AfterImage = "Ghost";
            creator.m_Delay = 0.1f;
            creator.m_Dist = 0.5f;
        });
        Host.Wait(0.35f);
        var ghosts = Object.FindObjectsOfType<AfterImage>();
        Assert.Equal(4, ghosts.Length);                                     // one at once, then one each 0.1 s
        Assert.True(ghosts[0].transform.position.y > 0.3f);                // drifting
        // An image about 0.35 s old has drifted 0.35 up at 1 unit a second, and fading to clear
        // over 0.5 s leaves it with alpha near 0.3, inside both ranges.
        Assert.InRange(ghosts[0].GetComponent<SpriteRenderer>().color.a, 0.1f, 0.4f);
        creator.StopState();
        Host.Wait(0.6f);
        // 0.6 s outlasts every ghost's 0.5 s life.
        Assert.Empty(Object.FindObjectsOfType<AfterImage>());              // faded out and pooled
        creator.StartState("ByDist");
        Host.Wait(1);
        // A wait of 1 s, longer than a ghost's life, lets any ghost from starting the state fade
        // before the baseline count.
        int before = Object.FindObjectsOfType<AfterImage>().Length;
        // With m_Dist 0.5, a 2 unit jump in one step fills in ghosts along the path.
        creator.transform.position = new Vector3(2, 0, 0);
        Host.Step(1);
        Assert.Equal(before + 3, Object.FindObjectsOfType<AfterImage>().Length);     // at 0.5, 1 and 1.5
    }

    [Fact]
    public void NavAgentFliperFacesTheAgentsWayAndAiUtilStopsIt()
    {
        NavMeshAgent agent = null;
        SpriteRenderer sr = null;
        Host.Build(() =>
        {
            var go = new GameObject("Walker");
            agent = go.AddComponent<NavMeshAgent>();
            agent.speed = 2;
            sr = go.AddComponent<SpriteRenderer>();
            App.Prefabs.Animator(go, sr, new[] { "Walk" }, 2, 0.1f, true);
            go.AddComponent<NavAgentFliper>();
        });
        // The target is 5 units off (3 across, 4 deep) and to the left, so the sprite flips.
        agent.SetDestination(new Vector3(-3, 0, 4));
        Host.Step(5);
        Assert.True(sr.flipX);
        // Four moving frames at speed 2 cover 2·4/60 of the 5 units.
        Assert.Equal(5f - agent.speed * 4 / 60f, AiUtil.GetRemainDist(agent), 3);   // the first frame has no time
        Assert.False(AiUtil.IsStop(agent));
        agent.SetDestination(new Vector3(3, 0, 4));
        Host.Step(2);
        Assert.False(sr.flipX);
        AiUtil.Stop(agent);
        Host.Step(1);
        Assert.True(AiUtil.IsStop(agent));
        // After Stop and one step the agent counts as stopped with zero velocity.
        Assert.Equal(Vector3.zero, agent.velocity);
    }
}
