/*
 * Drives the example's level scenes as a player would, through Play's key, hold, drag, wait and
 * call commands, and checks the plane, weapons, HUD, enemies, islands and menus. Level is the
 * entry for most tests: it resets the engine, writes the chosen plane, gun, bomb, speed and
 * manoeuvre into GameController's static fields, loads the scene with a seed through Play.Again
 * and lets 0.05 seconds pass. Plane, Pivot, Count and BunkerX read the live scene each time they
 * are called, and GadgetTests leans on Level and Count too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The levels, typed at the example's level scenes.
    public class LevelTests
    {
        /// <summary>A level loaded with the plane and fittings that the menu's Play hands on.</summary>
        public static Play Level(string a_Scene, string a_Plane = null, string a_Gun = null, string a_Bomb = null, float a_Speed = 0, float a_Manu = 0, int a_Seed = 1)
        {
            // Fresh nulls m_PlayerShip, so the choices below must be written after it and before
            // Play.Again loads the scene that uses them.
            Engine.Fresh();
            GameController.m_PlayerShip = a_Plane;
            GameController.m_PlayerGun = a_Gun;
            GameController.m_PlayerBomb = a_Bomb;
            GameController.m_PlayerSpeed = a_Speed;
            GameController.m_PlayerManu = a_Manu;
            Play play = Play.Again(a_Scene, a_Seed);
            // A short wait lets the scene spawn the plane before callers read Plane or Pivot.
            play.Do("wait 0.05");
            return play;
        }

        /// <summary>
        /// Read afresh on each use; once the plane is destroyed, tests compare it with == null,
        /// which Unity's equality makes true.
        /// </summary>
        public static PlayerController Plane { get { return GameController.m_PlayerController; } }
        public static Vector3 Pivot { get { return Plane.Pivot.transform.position; } }

        /// <summary>
        /// Exact names, so spawned copies need their "(Clone)" suffix.
        /// </summary>
        public static int Count(string a_Name) { return Host.SceneObjects().Count(g => g.name == a_Name); }

        /// <summary>The x of the N-th bunker from the left, less a_Lead: where a bomb dropped at the start height lands on it.</summary>
        static float BunkerX(int a_N, float a_Lead)
        {
            // Sorts every Bunker's x ascending and takes the a_N-th counting from zero; bunkers at
            // 40 and 70 with a_N 1 and a_Lead 3.6 give 66.4. ElementAt throws if there are fewer
            // than a_N + 1 bunkers.
            return Host.SceneObjects().Where(g => g.name == "Bunker").Select(g => g.transform.position.x).OrderBy(x => x).ElementAt(a_N) - a_Lead;
        }

        [Fact]
        public void TheChosenPlaneStartsAtTheSpawnWithItsFittings()
        {
            // The Stuka must spawn near x 0 at height 10 with MaxSpeed -18 and RotationSpeed 200,
            // the cannon at local (-0.8, 0, 0), and no gun or bomb-door locators or wheels left
            // under it. The camera follows it, the scene's own Plane is off, and both weapon
            // buttons show.
            Level("WaterIsland", "Stuka", "BurstCannon", "TorpedoDoor", -2, 20);
            Assert.Equal("Stuka(Clone)", Plane.name);
            Assert.InRange(Pivot.x, 0, 0.5f);
            Assert.Equal(10, Pivot.y, 3);
            Assert.Equal(-18, Plane.MaxSpeed);
            Assert.Equal(200, Plane.RotationSpeed);
            Gun gun = Plane.GetComponentInChildren<Gun>();
            Assert.Equal("BurstCannon(Clone)", gun.name);
            Assert.Equal(new Vector3(-0.8f, 0, 0), gun.transform.localPosition);
            Assert.Equal("TorpedoDoor(Clone)", Plane.GetComponentInChildren<BombDoor>().name);
            Assert.Empty(Plane.GetComponentsInChildren<GunLocator>());
            Assert.Empty(Plane.GetComponentsInChildren<BombDoorLocator>());
            Assert.Empty(Plane.GetComponentsInChildren<PlaneWheel>());
            Assert.Same(Plane.gameObject, UnityEngine.Object.FindObjectOfType<CameraController>().m_FollowTarget);
            Assert.False(Play.Active("Plane"));
            Assert.True(Play.Active("InGameCanvas/HUD/GunButton") && Play.Active("InGameCanvas/HUD/BombButton"));

            // Without a bomb the bomb button is hidden and the gun button is placed at (560, -50).
            Level("WaterIsland", "Spitfire", "MachineGun");
            Assert.False(Play.Active("InGameCanvas/HUD/BombButton"));
            Assert.Equal(new Vector2(560, -50), Play.Find<RectTransform>("InGameCanvas/HUD/GunButton").anchoredPosition);

            // With no plane chosen, the scene's own Plane is used with one weapon, and the camera
            // still follows it.
            Level("WaterIsland");
            Assert.Equal("Plane", Plane.name);
            Assert.Single((System.Collections.IEnumerable)Plane.Get("m_Weapons"));
            Assert.Empty(Plane.GetComponentsInChildren<PlaneWheel>());
            Assert.Same(Plane.gameObject, UnityEngine.Object.FindObjectOfType<CameraController>().m_FollowTarget);
        }

        [Fact]
        public void ThePlaneFliesTurnsAndKeepsToItsLimits()
        {
            Play play = Level("WaterIsland", "Spitfire");
            // Holding W for a second takes the throttle to 1 and engine pitch to 1.3; half a
            // second then moves the pivot 9.5 to 10.5 units, about 20 a second. Holding S halves
            // the throttle, and the slider call sets it straight to 0.25 and echoes the value.
            play.Do("hold W 1");
            Assert.Equal(1, Plane.m_EngineThrottle, 3);
            Assert.Equal(1.3f, Plane.GetComponent<AudioSource>().pitch, 3);
            float x = Pivot.x;
            play.Do("wait 0.5");
            Assert.InRange(Pivot.x - x, 9.5f, 10.5f);
            play.Do("hold S 0.5");
            Assert.Equal(0.5f, Plane.m_EngineThrottle, 1);
            Assert.Contains("0.25", play.Do("call UI_InGame.OnValueChanged 0.25"));
            Assert.Equal(0.25f, Plane.m_EngineThrottle);

            // Holding A turns the nose to 90 degrees, straight up: vertical speed above 7,
            // horizontal under 0.1. Three seconds at full throttle climb to 36 to 40 with upward
            // speed still under 10, and the camera has rotated.
            play.Do("hold A 0.5", "wait 0.2");
            Assert.Equal(90, (float)Plane.Get("m_CurrentRotation"), 0);
            Assert.True(Plane.Velocity.y > 7 && Math.Abs(Plane.Velocity.x) < 0.1f);
            Assert.Equal(90, Quaternion.Angle(Plane.transform.localRotation, Quaternion.identity), 1);
            play.Do("call UI_InGame.OnValueChanged 1", "wait 3");
            Assert.InRange(Pivot.y, 36, 40);
            Assert.True(Plane.Velocity.y < 10);
            Assert.True(UnityEngine.Object.FindObjectOfType<CameraController>().m_CurrentRotation > 0);

            // Dragging the joystick left and down turns the plane to 180; after 8 seconds it is
            // back at x -10 to -9, turned 170 to 180 degrees from identity.
            play.Do("drag InGameCanvas/HUD/Joystick -590 -250", "wait 8");
            Assert.Equal(180, (float)Plane.Get("m_CurrentRotation"), 0);
            Assert.InRange(Quaternion.Angle(Plane.transform.localRotation, Quaternion.identity), 170, 180);
            Assert.InRange(Pivot.x, -10, -9);

            play.Do("key K");
            Assert.True(Plane == null);
        }

        [Fact]
        public void GunsFireReloadBurstAndShowOnTheHud()
        {
            Play play = Level("WaterIsland", "Spitfire", "MachineGun");
            Text ammo = Play.Find<Text>("InGameCanvas/HUD/Ammo");
            // About 0.55 seconds of fire leaves 14 or 15 rounds, as the HUD shows, with bullets at
            // 43 to 45 along x. Another 1.5 seconds empties the clip with the reload bar
            // part-filled, 1 to 59 high; 1.5 seconds later the clip is back to 20 and the bar is
            // hidden.
            play.Do("hold Space 0.55", "wait 0.02");
            Gun gun = Plane.GetComponentInChildren<Gun>();
            Assert.Equal(gun.ClipAmmo.ToString(), ammo.text);
            Assert.InRange(gun.ClipAmmo, 14, 15);
            Projectile bullet = Play.Find<Projectile>("Bullet(Clone)");
            Assert.InRange(bullet.GetComponent<Rigidbody>().velocity.x, 43, 45);
            play.Do("hold Space 1.5");
            Assert.Equal("0", ammo.text);
            Assert.True(Play.Active("InGameCanvas/HUD/GunReload"));
            float bar = Play.Find<RectTransform>("InGameCanvas/HUD/GunReload/Bar").sizeDelta.y;
            Assert.InRange(bar, 1, 59);
            play.Do("wait 1.5");
            Assert.Equal("20", ammo.text);
            Assert.False(Play.Active("InGameCanvas/HUD/GunReload"));

            // The burst cannon's first barrel recoils only along local z. After 0.65 seconds held
            // the clip is at 9, the next barrel index at 1 and casings thrown; after a 0.2 second
            // gap and 0.6 more it is at 6 and the barrel is back at rest.
            play = Level("WaterIsland", "Spitfire", "BurstCannon");
            Gun cannon = Plane.GetComponentInChildren<Gun>();
            GunBarrel top = cannon.GetComponentsInChildren<GunBarrel>()[0];
            Vector3 rest = top.transform.localPosition;
            play.Do("hold Space 0.05");
            Vector3 kick = top.transform.localPosition - rest;
            Assert.True(kick.z < -0.01f && Mathf.Abs(kick.x) < 1e-4f && Mathf.Abs(kick.y) < 1e-4f);
            play.Do("hold Space 0.6");
            Assert.Equal(9, cannon.ClipAmmo);
            Assert.Equal(1, cannon.Get("m_NextBarrel"));
            Assert.True(Count("Casing(Clone)") >= 1);
            play.Do("wait 0.2", "hold Space 0.6");
            Assert.Equal(6, cannon.ClipAmmo);
            Assert.Equal(rest, top.transform.localPosition);

            play = Level("WaterIsland", "Spitfire", "RocketPod");
            // With the rocket pod and no key pressed, two rockets are out after a second and the
            // ammo text is blank.
            play.Do("wait 1");
            Assert.Equal(2, Count("Rocket(Clone)"));
            Assert.Equal(string.Empty, Play.Find<Text>("InGameCanvas/HUD/Ammo").text);
            Projectile rocket = Play.Find<Projectile>("Rocket(Clone)");
            play.Until(() => rocket.Get("m_CurrentlyTracking") != null);
            Quaternion last = rocket.transform.rotation;
            float turn = 0;
            // Keeps the largest turn between consecutive frames until an explosion appears; the
            // null check stops sampling once the rocket is destroyed.
            play.Until(() =>
            {
                if (rocket != null)
                {
                    turn = Math.Max(turn, Quaternion.Angle(last, rocket.transform.rotation));
                    last = rocket.transform.rotation;
                }
                return Count("Explosion(Clone)") > 0;
            });
            // The rocket turns toward its target at 500 degrees a second, 10 a physics step.
            Assert.InRange(turn, 1, 10.01f);
        }

        [Fact]
        public void BombsDropInBurstsReloadAndBlowUpWhatTheyHit()
        {
            // Dropping 5.2 units short of the leftmost bunker, 0.85 seconds yields a burst of
            // three bombs and the reload gauge; a press during reload drops nothing. The bunker is
            // then destroyed, the bombs gone and a big explosion out; 2 seconds later every
            // explosion has cleared and the gauge is hidden.
            Play play = Level("WaterIsland", "Spitfire", null, "BombDoor");
            Entity bunker = Play.Find<Entity>("Atoll(Clone)/Bunker");
            float first = BunkerX(0, 5.2f);
            play.Until(() => Pivot.x >= first);
            play.Do("key LeftControl", "wait 0.85");
            Assert.Equal(3, Count("Bomb(Clone)"));
            Assert.True(Play.Active("InGameCanvas/HUD/BombReload"));
            play.Do("key LeftControl");
            Assert.Equal(3, Count("Bomb(Clone)"));
            play.Do("wait 1.5");
            Assert.True(bunker == null);
            Assert.Equal(0, Count("Bomb(Clone)"));
            Assert.True(Count("BigExplosion(Clone)") >= 1);
            play.Do("wait 2");
            Assert.Equal(0, Count("BigExplosion(Clone)") + Count("Explosion(Clone)"));
            Assert.False(Play.Active("InGameCanvas/HUD/BombReload"));
        }

        [Fact]
        public void EntitiesAreHurtHealedAndKilledAndScore()
        {
            // A lead of only 2.0 leaves the first bunker alive at 1 to 20 health with its first
            // child shown. The plane grows past 1.2 scale while FlashAndGrowNotJustForTheShow is
            // on it and is back at scale one once that component is gone.
            Play play = Level("WaterIsland", "Spitfire", null, "BombDoor");
            Entity bunker = Play.Find<Entity>("Atoll(Clone)/Bunker#1");
            float first = BunkerX(0, 2.0f), second = BunkerX(1, 3.6f);
            play.Until(() => Pivot.x >= first);
            play.Do("key LeftControl");
            play.Until(() => Plane.transform.localScale.x > 1.2f);
            play.Until(() => Plane.GetComponent<FlashAndGrowNotJustForTheShow>() == null);
            Assert.Equal(Vector3.one, Plane.transform.localScale);
            play.Do("wait 1.5");
            Assert.InRange(bunker.Health, 1, 20);
            Assert.True(bunker.transform.GetChild(0).gameObject.activeSelf);

            // Past x 20 the plane has lost at least 10 health; the Health pickup appearing must
            // raise it again.
            play.Until(() => Pivot.x > 20);
            Assert.True(Plane.Health <= 90);
            float hurt = Plane.Health;
            play.Until(() => Count("Health") == 1);
            Assert.True(Plane.Health > hurt);

            // The drop at lead 3.6 destroys the second bunker, so the one still named Bunker is
            // the hurt one and one objective remains; the score reads 150 or 160 padded to six
            // digits.
            play.Until(() => Pivot.x >= second);
            play.Do("key LeftControl", "wait 2");
            Assert.True(Play.Find<Entity>("Atoll(Clone)/Bunker") == bunker);
            Assert.Equal(1, GameController.ObjectivesRemaining);
            Assert.Matches("^0001[56]0$", Play.Find<Text>("InGameCanvas/HUD/Score").text);

            // Turning with D at full throttle for 2 seconds ends with the plane destroyed.
            play.Do("hold D 0.5", "call UI_InGame.OnValueChanged 1", "wait 2");
            Assert.True(Plane == null);
        }

        [Fact]
        public void TurretsTakeTheirTargetFireAndDropItWhenItLeaves()
        {
            // Within 1.5 seconds the turret targets the plane, faces it to a dot above 0.99, fires
            // and hurts it; the health bar is 2 units wide per point, so 90 health gives 180. The
            // target is dropped once the plane is 25 units past.
            Play play = Level("WaterIsland", "Spitfire", "MachineGun");
            Turret turret = Play.Find<Turret>("Atoll(Clone)/Turret#1");
            play.Do("wait 1.5");
            Assert.Same(Plane, turret.Get("m_Target"));
            Vector3 toPlane = (Plane.transform.position - turret.transform.position).normalized;
            Assert.True(Vector3.Dot(turret.transform.forward, toPlane) > 0.99f);
            Assert.True(Count("TurretBullet(Clone)") > 0);
            Assert.True(Plane.Health < 100);
            Assert.Equal(Plane.Health * 2, Play.Find<RectTransform>("InGameCanvas/HUD/HealthBar").sizeDelta.x, 1);

            play.Do("call UI_InGame.OnValueChanged 1");
            play.Until(() => Pivot.x > turret.transform.position.x + 25);
            Assert.Null(turret.Get("m_Target"));
        }

        [Fact]
        public void IslandsAreLaidOutAndShiftedBackWithTheWorld()
        {
            // The first island kind's chance shows as 66.67 percent. Six islands are laid out: the
            // first starts at x 0 (position plus m_Neg), and each gap from one's right edge
            // (position plus m_Pos) to the next one's left edge is 10 to 30. The Props randomizer
            // has removed itself, leaving one to six props, each under an Island.
            Play play = Level("EndlessIsland", "Spitfire");
            IslandController islands = IslandController.Instance;
            Assert.Equal(66.67f, islands.m_Islands[0].m_PercentChance, 2);
            var level = (System.Collections.Generic.List<Island>)islands.Get("m_Level");
            Assert.Equal(6, level.Count);
            Assert.Equal(0, level[0].transform.position.x + level[0].m_Neg, 3);
            for (int i = 1; i < level.Count; i++)
            {
                float gap = level[i].transform.position.x + level[i].m_Neg - (level[i - 1].transform.position.x + level[i - 1].m_Pos);
                Assert.InRange(gap, 10, 30);
            }
            Assert.Equal(0, Count("Props"));
            GameObject[] props = Host.SceneObjects().Where(g => g.name == "Palm(Clone)" || g.name == "Crate(Clone)").ToArray();
            Assert.InRange(props.Length, 1, level.Count);
            Assert.All(props, p => Assert.NotNull(p.transform.parent.GetComponent<Island>()));

            // Past x 99 the world shifts back by the first island's total width: that island is
            // destroyed, a new sixth is laid 10 to 30 past the fifth, the pivot lands within 3
            // units ahead of x - width, and the cloud at 60 and the first smoke particle at 120
            // move by the same width.
            Island first = level[0];
            float width = first.GetTotalWidth();
            Transform cloud = Play.Find("Cloud").transform;
            ParticleSystem smoke = Play.Find<ParticleSystem>("Ship/Funnel");
            play.Do("call UI_InGame.OnValueChanged 1");
            play.Until(() => Pivot.x > 99);
            float x = Pivot.x;
            play.Do("wait 0.1");
            Assert.True(first == null);
            Assert.Equal(6, level.Count);
            Assert.InRange(level[5].transform.position.x + level[5].m_Neg - (level[4].transform.position.x + level[4].m_Pos), 10, 30);
            Assert.InRange(Pivot.x, x - width, x - width + 3);
            Assert.Equal(60 - width, cloud.position.x, 2);
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[2];
            smoke.GetParticles(particles);
            Assert.Equal(120 - width, particles[0].position.x, 2);

            // With every weight at zero nothing is picked, and the randomizer still goes.
            Engine.Fresh();
            // With the only weight at 0, 0.1 seconds must log no errors and the randomizer must
            // still remove itself.
            IslandItemRandomizer randomizer = null;
            Engine.Scene(() =>
            {
                GameObject palm = new GameObject("Palm");
                randomizer = new GameObject("Props").Add<IslandItemRandomizer>();
                randomizer.m_Items = new List<IslandItemRandomizer.cItem> { new IslandItemRandomizer.cItem { m_Item = palm, m_Chance = 0 } };
                new GameObject("Islands").Add<IslandController>().m_Islands = new List<IslandController.cIsland> { new IslandController.cIsland { m_Island = palm, m_Chance = 0 } };
            });
            Engine.Run(0.1f);
            Assert.Empty(Host.Errors);
            Assert.True(randomizer == null);
        }

        [Fact]
        public void ClearingTheLevelEndsTheGameAndBanksTheScore()
        {
            // From the menu, three Space presses after 3 seconds enter a level with no choices
            // made.
            Play play = Play.Start();
            play.Do("wait 3", "key Space", "key Space", "key Space", "wait 0.1");
            float first = BunkerX(0, 5.2f), second = BunkerX(1, 3.6f);
            play.Until(() => Pivot.x >= first);
            play.Do("key LeftControl");
            play.Until(() => Pivot.x >= second);
            // The HUD score is the game's score zero-padded to six digits.
            Assert.Equal(((int)GameController.Instance.Score).ToString("D6"), Play.Find<Text>("InGameCanvas/HUD/Score").text);
            Assert.Equal(1, GameController.ObjectivesRemaining);
            // Destroying the second bunker clears the last objective: game over shows, the HUD
            // hides, and the unpadded score is printed, equals the saved money and leads the save
            // file as "Money:<score>|".
            play.Do("key LeftControl", "wait 2.5");

            Assert.Equal(0, GameController.ObjectivesRemaining);
            Assert.True(Play.Active("InGameCanvas/GameOver"));
            Assert.False(Play.Active("InGameCanvas/HUD"));
            int score = (int)GameController.Instance.Score;
            Assert.True(score >= 300);
            Assert.Equal(score.ToString(), Play.Find<Text>("InGameCanvas/GameOver/FinalScore").text);
            Assert.Equal(score, DataManager.Instance.PlayerData.Money);
            Assert.StartsWith("Money:" + score + "|", Play.SaveFile);

            // Losing the plane with K also brings up game over.
            play = Level("WaterIsland", "Spitfire");
            play.Do("key K", "wait 0.1");
            Assert.True(Play.Active("InGameCanvas/GameOver"));
        }

        [Fact]
        public void ThePauseMenuStopsAndRestartsTheGameAndMutesTheMusic()
        {
            Play play = Level("WaterIsland", "Spitfire");
            float x = Pivot.x;
            // Pausing sets timeScale to 0, so the pivot stays put for a second, the pause menu
            // replaces the HUD and sound effects drop to -80 dB.
            play.Do("call UI_InGame.PauseGame", "wait 1");
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(x, Pivot.x, 2);
            Assert.True(Play.Active("InGameCanvas/PauseMenu") && !Play.Active("InGameCanvas/HUD"));
            Game.Mixer.GetFloat("SoundEffectsVolume", out float effects);
            Assert.Equal(-80, effects);

            // Each mute call swaps the MusicOn and MusicOff icons; the first also puts the music
            // volume at -80 dB.
            play.Do("call UI_InGame.ToggleMusicMute");
            Game.Mixer.GetFloat("MusicVolume", out float music);
            Assert.Equal(-80, music);
            Assert.True(Play.Active("InGameCanvas/PauseMenu/MusicOff") && !Play.Active("InGameCanvas/PauseMenu/MusicOn"));
            play.Do("call UI_InGame.ToggleMusicMute");
            Assert.True(Play.Active("InGameCanvas/PauseMenu/MusicOn") && !Play.Active("InGameCanvas/PauseMenu/MusicOff"));

            // Unpausing restores timeScale 1 and effects at 0 dB, and the plane moves again.
            play.Do("call UI_InGame.UnpauseGame", "wait 0.5");
            Assert.Equal(1, Time.timeScale);
            Game.Mixer.GetFloat("SoundEffectsVolume", out effects);
            Assert.Equal(0, effects);
            Assert.True(Pivot.x > x + 1);

            // Restart reloads WaterIsland and Quit goes through LoadingScreen to Mainmenuy, both
            // called while paused, and each leaves timeScale at 1.
            play.Do("call UI_InGame.PauseGame");
            Assert.Contains("scene: WaterIsland", play.Do("call UI_InGame.RestartGame"));
            Assert.Equal(1, Time.timeScale);
            string output = play.Do("call UI_InGame.PauseGame", "call UI_InGame.QuitGame", "wait 0.2");
            Assert.Contains("scene: LoadingScreen", output);
            Assert.Contains("scene: Mainmenuy", output);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void TheRotateButtonsTurnThePlaneWhileHeld()
        {
            Play play = Level("WaterIsland", "Spitfire");
            // A quarter second on the up button raises the nose 40 to 55 degrees and climbing;
            // after release the angle holds.
            play.Do("call UI_InGame.RotateUpDown", "wait 0.25", "call UI_InGame.RotateUpUp", "wait 0.3");
            float up = (float)Plane.Get("m_CurrentRotation");
            Assert.InRange(up, 40, 55);
            Assert.True(Plane.Velocity.y > 0);
            play.Do("wait 0.3");
            Assert.Equal(up, (float)Plane.Get("m_CurrentRotation"));

            // Half a second on the down button ends at 310 to 350, 10 to 50 degrees below level in
            // the 0 to 360 range, and descending.
            play.Do("call UI_InGame.RotateDownDown", "wait 0.5", "call UI_InGame.RotateDownUp", "wait 0.5");
            float down = (float)Plane.Get("m_CurrentRotation");
            Assert.InRange(down, 310, 350);
            Assert.True(Plane.Velocity.y < 0);
            play.Do("wait 0.3");
            Assert.Equal(down, (float)Plane.Get("m_CurrentRotation"));
        }
    }
}
