/*
 * Exercises the example's activators, reactions and helper components, either in the real level
 * scenes loaded through LevelTests.Level and Play.Start, or in small scenes built in code with
 * Engine.Fresh and Engine.Scene. Each test advances game time with Play.Do or Engine.Run, then
 * checks active flags, positions, private fields read with Get, and counts of scene objects by
 * name. Both loading paths reset the host first and set a known seed, which is what lets the tests
 * assert exact counts.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Tests
{
    // The activators, reactions and helpers in the example's scenes, then the filters and counts
    // they rest on.
    public class GadgetTests
    {
        /// <summary>
        /// Names must match exactly, so spawned copies are asked for with their "(Clone)" suffix.
        /// </summary>
        static int Count(string a_Name) { return LevelTests.Count(a_Name); }

        [Fact]
        public void ActivatorsSetOffTheirReactions()
        {
            // WaterIsland with the default seed 1: after a second the lights are off and one gate
            // and the hint canvas are up; 0.8 seconds later one of the two barrels is gone,
            // leaving an explosion.
            Play play = LevelTests.Level("WaterIsland");
            GameObject lights = Play.Find("Atoll(Clone)/Lights#1");
            play.Do("wait 1");
            Assert.False(lights.activeSelf);
            Assert.Equal(1, Count("Gate"));
            Assert.True(Play.Active("HintCanvas"));
            Assert.Equal(2, Count("Barrels"));
            play.Do("wait 0.8");
            Assert.Equal(1, Count("Barrels"));
            Assert.Equal(1, Count("Explosion(Clone)"));

            // The supply drop's count is read after loading and must lie in 1 to 3; 14 seconds on,
            // the timer has fired exactly that many times, one HealthPickup clone each.
            Activator_Timer drop = Play.Find<Activator_Timer>("SupplyDrop");
            int times = (int)drop.Get("m_TimesToActivate");
            Assert.InRange(times, 1, 3);
            play.Do("wait 14");
            Assert.Equal(times, (int)drop.Get("m_TimesActivated"));
            Assert.Equal(times, Count("HealthPickup(Clone)"));

            Transform camera = Play.Find("MainCamera").transform;
            // K destroys the player's plane (see LevelTests); the camera's local x moves off zero,
            // then is back at exactly 0 half a second later.
            play.Do("key K", "wait 0.1");
            Assert.NotEqual(0, camera.localPosition.x);
            play.Do("wait 0.5");
            Assert.Equal(0, camera.localPosition.x);

            // Seed 3 gives the EndlessIsland layout that the Fortress lookups here and in the next
            // test rely on.
            play = LevelTests.Level("EndlessIsland", a_Seed: 3);
            Animator hangar = Play.Find<Animator>("Fortress(Clone)/Hangar");
            play.Until(() => hangar.m_Triggers.Count > 0);
            Assert.Equal("Open", hangar.m_Triggers[0]);
            Assert.True(hangar.m_Bools["Alarm"]);
            play.Do("wait 1");
            Assert.Contains("Close", hangar.m_Triggers);

            // With a plane chosen the hint canvas stays hidden; full throttle with no steering
            // then runs until the game is back in the main menu scene.
            play = LevelTests.Level("WaterIsland", "Spitfire");
            Assert.False(Play.Active("HintCanvas"));
            play.Do("call UI_InGame.OnValueChanged 1");
            play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Mainmenuy");
        }

        [Fact]
        public void HelpersAndEffectsDoTheirWork()
        {
            // The stand is sampled at 2.5 seconds and again 0.3 seconds later: it must have moved
            // and turned while its child flag keeps the same world rotation.
            Play play = Play.Start();
            play.Do("wait 2.5");
            Transform stand = Play.Find("Stand").transform, flag = Play.Find("Stand/Flag").transform;
            Vector3 at = stand.position;
            Quaternion turn = stand.rotation, flagTurn = flag.rotation;
            play.Do("wait 0.3");
            Assert.NotEqual(at, stand.position);
            Assert.NotEqual(turn, stand.rotation);
            Assert.Equal(flagTurn, flag.rotation);
            Assert.Equal(DepthTextureMode.Depth, Play.Find<Camera>("MainCamera").depthTextureMode);
            // After the debug effect switches, the options canvas must be screen-space-camera with
            // its ChangeUIRenderModeAtRuntime removed, and the effects scroll rect off with its
            // list at the origin.
            play.Do("call DEBUG_MenuEffectsTest.ChangeFisheye true", "call DEBUG_MenuEffectsTest.ChangeGlobalFog false");
            Assert.True(Play.Find<Fisheye>("MainCamera").enabled);
            Assert.False(Play.Find<GlobalFog>("MainCamera").enabled);
            Assert.Equal(RenderMode.ScreenSpaceCamera, Play.Find<Canvas>("OptionsCanvas").renderMode);
            Assert.Null(Play.Find<ChangeUIRenderModeAtRuntime>("OptionsCanvas"));
            Assert.False(Play.Find<ScrollRect>("OptionsCanvas/Effects").enabled);
            Assert.Equal(Vector2.zero, Play.Find<RectTransform>("OptionsCanvas/Effects/List").anchoredPosition);
            Assert.Matches(@"gui: \d+\.\d{4}", play.Do("screen"));

            // Load-time helpers have already acted: design notes and the RuntimeDestroyer are
            // gone, the target is hidden at (50, 5, 0), the buoy light sits on the buoy, and the
            // spawn marker is neither drawn nor solid.
            play = LevelTests.Level("EndlessIsland", "Spitfire", null, "BombDoor", a_Seed: 3);
            Assert.Equal(0, Count("DesignNotes"));
            Assert.Null(Play.Find<RuntimeDestroyer>("RuntimeDestroyer"));
            GameObject target = Play.Find("Target");
            Assert.False(target.GetComponent<Renderer>().enabled);
            Assert.Equal(new Vector3(50, 5, 0), target.transform.position);
            Assert.Equal(Play.Find("Buoy").transform.position, Play.Find("BuoyLight").transform.position);
            GameObject marker = Play.Find("Spawn/Marker");
            Assert.False(marker.GetComponent<Renderer>().enabled || marker.GetComponent<Collider>().enabled);
            Transform dish = Play.Find("Fortress(Clone)/Radar/Dish").transform, beacon = Play.Find("Beacon").transform;
            Quaternion dishTurn = dish.rotation;
            float beaconTurn = beacon.eulerAngles.y;
            // In 0.5 seconds the dish turns 45 degrees and the beacon 50 about y, 90 and 100 a
            // second; Mathf.Repeat wraps the expected yaw, so a start of 340 expects 30.
            play.Do("wait 0.5");
            Assert.Equal(45, Quaternion.Angle(dishTurn, dish.rotation), 0);
            Assert.Equal(Mathf.Repeat(beaconTurn + 50, 360), beacon.eulerAngles.y, 0);
            play.Do("wait 1.5");
            Assert.Equal(new Vector3(-6, 4, 4), Play.Find("HangarDoor").transform.position);
            Assert.Null(Play.Find<Helper_Translator>("HangarDoor"));
            Vector3 behind = Play.Find("Backdrop").transform.position - Play.Find("MainCamera").transform.position;
            Assert.InRange((behind - new Vector3(0, 0, 60)).magnitude, 0, 0.2f);

            // The radar is set to 1 health so one bomb kills it, dropped 5.2 units short, the same
            // lead BunkerX uses for bunkers.
            float radar = Play.Find("Fortress(Clone)/Radar").transform.position.x - 5.2f;
            Play.Find<Entity>("Fortress(Clone)/Radar").Set("m_StartingHealth", 1.0f).ResetHealth();
            play.Until(() => LevelTests.Pivot.x >= radar);
            play.Do("key LeftControl");
            play.Until(() => Count("Debris(Clone)") == 1);
            Rigidbody debris = Play.Find<Rigidbody>("Debris(Clone)");
            play.Do("wait 0.05");
            // The debris must have its centre of mass at (0, -0.1, 0) and be thrown upward; its
            // Helper_ExplosionForce is gone 0.3 seconds later, having left sideways speed above
            // 2.5.
            Assert.Equal(new Vector3(0, -0.1f, 0), debris.centerOfMass);
            Assert.True(debris.velocity.y > 3);
            Assert.NotNull(debris.GetComponent<Helper_ExplosionForce>());
            play.Do("wait 0.3");
            Assert.Null(debris.GetComponent<Helper_ExplosionForce>());
            Assert.True(debris.velocity.x > 2.5f);
            AudioSource boom = Play.Find<AudioSource>("BigExplosion(Clone)");
            // Single throws unless exactly one clip was played.
            Assert.StartsWith("Boom", boom.m_Played.Single().name);
        }

        /// <summary>
        /// Builds a trigger box at (a_X, 0, 0) whose Activatable_Toggle targets a new lamp, handed
        /// back through a_Lamp. The lamp starts active, so a firing shows as the lamp being off;
        /// the caller adds the activator and its filter.
        /// </summary>
        static GameObject Trigger(string a_Name, float a_X, out GameObject a_Lamp)
        {
            GameObject trigger = new GameObject(a_Name);
            trigger.transform.position = new Vector3(a_X, 0, 0);
            trigger.Add<BoxCollider>().isTrigger = true;
            a_Lamp = new GameObject(a_Name + "Lamp");
            trigger.Add<Activatable_Toggle>().Set("m_Targets", new[] { a_Lamp });
            return trigger;
        }

        [Fact]
        public void TriggersPassWhatAnyOfTheirFiltersAccept()
        {
            // The mover starts at the origin at 10 units a second along x with gravity off,
            // reaching 30 in 3 seconds and passing every trigger from 3 to 24. A tag list passes
            // if any entry matches, and mask 1 << 9 (512) covers layer 9; the wrong tag, wrong
            // layer and other object leave their lamps on.
            Engine.Fresh();
            GameObject mover = null, free = null, tag = null, wrongTag = null, layer = null, wrongLayer = null, same = null, other = null, once = null;
            GameObject onceTrigger = null;
            Engine.Scene(() =>
            {
                mover = new GameObject("Mover");
                mover.tag = "Player";
                mover.layer = 9;
                mover.Add<BoxCollider>();
                Rigidbody body = mover.Add<Rigidbody>();
                body.useGravity = false;
                body.velocity = new Vector3(10, 0, 0);
                Trigger("Free", 3, out free).Add<Activator_Trigger>();
                Trigger("Tag", 6, out tag).Add<Activator_Trigger>().Set("m_Tags", new[] { "Enemy", "Player" });
                Trigger("WrongTag", 9, out wrongTag).Add<Activator_Trigger>().Set("m_Tags", new[] { "Enemy" });
                Trigger("Layer", 12, out layer).Add<Activator_Trigger>().Set("m_UseLayerMask", true).Set("m_LayerMask", (LayerMask)(1 << 9));
                Trigger("WrongLayer", 15, out wrongLayer).Add<Activator_Trigger>().Set("m_UseLayerMask", true).Set("m_LayerMask", (LayerMask)(1 << 8));
                Trigger("Same", 18, out same).Add<Activator_Trigger>().Set("m_GameObjects", new[] { mover });
                Trigger("Other", 21, out other).Add<Activator_Trigger>().Set("m_GameObjects", new[] { new GameObject("Someone") });
                // The do-once trigger must destroy its own object after firing; Unity's == makes
                // the destroyed object equal null.
                onceTrigger = Trigger("Once", 24, out once);
                onceTrigger.Add<Activator_Trigger>().Set("m_DoOnce", true);
            });

            Engine.Run(3);

            Assert.False(free.activeSelf || tag.activeSelf || layer.activeSelf || same.activeSelf || once.activeSelf);
            Assert.True(wrongTag.activeSelf && wrongLayer.activeSelf && other.activeSelf);
            Assert.True(onceTrigger == null);
        }

        [Fact]
        public void TimersFireTheirCountAndDelaysWaitTheirTime()
        {
            // Three spawner timers fire every 0.5 seconds: Twice is capped at 2, Endless has 0,
            // and Random draws its count from 2 to 3, which seed 1 makes 2.
            Engine.Fresh();
            Activator_Timer twice = null, endless = null, random = null;
            Activatable_Delay delay = null;
            GameObject lamp = null;
            Engine.Scene(() =>
            {
                GameObject spark = Host.Prefab("Spark", g => { });
                foreach (string name in new[] { "Twice", "Endless", "Random" })
                {
                    GameObject timer = new GameObject(name);
                    timer.Add<Activatable_Spawner>().Set("m_Object", spark);
                    Activator_Timer activator = timer.Add<Activator_Timer>().Set("m_ActivateTime", 0.5f)
                        .Set("m_TimesToActivate", name == "Twice" ? 2 : 0).Set("m_UseRandomCount", name == "Random")
                        .Set("m_MinimumCount", 2).Set("m_MaximumCount", 3);
                    if (name == "Twice") twice = activator;
                    else if (name == "Endless") endless = activator;
                    else random = activator;
                }
                lamp = new GameObject("Lamp");
                GameObject fuse = new GameObject("Fuse");
                delay = fuse.Add<Activatable_Delay>().Set("m_Delay", 1.0f).Set("m_Targets", new Activatable[] { fuse.Add<Activatable_Toggle>().Set("m_Targets", new[] { lamp }) });
            });

            // Activations at 0 and 0.5 seconds through the 1 second delay: the lamp is still on at
            // 0.9, off at 1.1 and on again at 1.6, so the second activation does not cancel the
            // first.
            delay.Activate(new cActivatableArgs(null, null));
            Engine.Run(0.5f);
            delay.Activate(new cActivatableArgs(null, null));
            Engine.Run(0.4f);
            Assert.True(lamp.activeSelf);
            Engine.Run(0.2f);
            Assert.False(lamp.activeSelf);
            Engine.Run(0.5f);
            Assert.True(lamp.activeSelf);

            // 3.0 seconds have passed in all; Endless has fired 5 times, so sparks total 2 + 2 + 5
            // = 9.
            Engine.Run(1.4f);
            Assert.Equal(2, twice.Get("m_TimesActivated"));
            Assert.Equal(2, random.Get("m_TimesToActivate"));
            Assert.Equal(2, random.Get("m_TimesActivated"));
            Assert.Equal(5, endless.Get("m_TimesActivated"));
            Assert.Equal(9, Host.SceneObjects().Count(g => g.name == "Spark(Clone)"));
        }
    }
}
