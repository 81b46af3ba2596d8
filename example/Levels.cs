// The island level scenes, as their scene files would hold them: one level with objectives over
// the water, one endless.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Game
    {
        static void Level(bool a_Endless)
        {
            new GameObject("GameController").Add<GameController>().m_IsEndless = a_Endless;
            GameObject spawn = new GameObject("Spawn");
            spawn.tag = "Spawn";
            spawn.transform.position = new Vector3(0, 10, 0);
            spawn.transform.rotation = Quaternion.Euler(0, 180, 0);
            GameObject plane = (GameObject)Object.Instantiate(Prefab("Spitfire"), spawn.transform.position, spawn.transform.rotation);
            plane.name = "Plane";
            GameObject gun = (GameObject)Object.Instantiate(Prefab("MachineGun"));
            gun.transform.SetParent(plane.transform, false);
            gun.transform.localRotation = Quaternion.Euler(0, -90, 0);
            gun.transform.localPosition = new Vector3(-0.8f, 0, 0);

            GameObject camera = new GameObject("MainCamera");
            camera.transform.position = new Vector3(0, 10, -25);
            camera.Add<Camera>();
            camera.Add<CameraController>().m_FollowTarget = plane;
            camera.Add<Activatable_CameraShake>();
            GameObject ceiling = new GameObject("HeightLimit");
            ceiling.transform.position = new Vector3(0, 40, 0);
            ceiling.Add<PlaneHeightLimiter>();

            GameObject islands = new GameObject("Islands");
            IslandController controller = islands.Add<IslandController>();
            controller.m_Islands = new List<IslandController.cIsland>
            {
                new IslandController.cIsland { m_Island = Prefab("Atoll"), m_Chance = 2 },
                new IslandController.cIsland { m_Island = Prefab("Fortress"), m_Chance = 1 }
            };
            controller.m_IslandCount = a_Endless ? 6 : 2;
            controller.m_MinimumDistance = 10;
            controller.m_MaximumDistance = 30;
            Host.EditorPass(islands);

            GameObject water = new GameObject("Water");
            water.tag = "Water";
            water.layer = WaterLayer;
            water.transform.position = new Vector3(0, -1.5f, 0);
            Box<BoxCollider>(water, new Vector3(4000, 1, 200));
            GameObject seabed = new GameObject("Seabed");
            seabed.layer = GroundLayer;
            seabed.transform.position = new Vector3(0, -20, 0);
            Box<BoxCollider>(seabed, new Vector3(4000, 1, 200));
            GameObject abyss = new GameObject("Abyss");
            abyss.transform.position = new Vector3(0, -30, 0);
            Box<BoxCollider>(abyss, new Vector3(4000, 2, 400), true);
            abyss.Add<KillBox>();

            GameObject cloud = new GameObject("Cloud");
            cloud.transform.position = new Vector3(60, 25, 5);
            Mesh(cloud, new Vector3(8, 2, 2));
            cloud.Add<IslandShiftable>();
            GameObject ship = new GameObject("Ship");
            ship.transform.position = new Vector3(120, -1, 4);
            ship.Add<IslandShiftable>();
            ParticleSystem smoke = Particles(ship.Child("Funnel", new Vector3(0, 2, 0)), 5, true);
            smoke.SetParticles(new[] { new ParticleSystem.Particle { position = new Vector3(120, 3, 4) }, new ParticleSystem.Particle { position = new Vector3(119, 5, 4) } }, 2);

            Gadgets(a_Endless, plane, camera);
            InGameCanvas();
        }

        // The level's activators and helpers, as a designer placed them.
        static void Gadgets(bool a_Endless, GameObject a_Plane, GameObject a_Camera)
        {
            GameObject spawn = GameObject.FindGameObjectWithTag("Spawn");
            Mesh(spawn.Child("Marker"), new Vector3(1, 1, 1));
            spawn.transform.GetChild(0).gameObject.Add<BoxCollider>();
            spawn.transform.GetChild(0).gameObject.Add<Helper_HideInPlayMode>();

            GameObject drop = new GameObject("SupplyDrop");
            drop.transform.position = new Vector3(30, 20, 0);
            drop.Add<Activatable_Spawner>().Set("m_Object", Prefab("HealthPickup"));
            drop.Add<Activator_Timer>().Set("m_UseRandomTimer", true).Set("m_MinimumTime", 2.0f).Set("m_MaximumTime", 4.0f)
                .Set("m_UseRandomCount", true).Set("m_MinimumCount", 1).Set("m_MaximumCount", 4);

            GameObject door = new GameObject("HangarDoor");
            Mesh(door, new Vector3(3, 3, 0.2f));
            door.Add<Helper_Translator>().Set("m_StartLocation", new Vector3(-6, 1, 4)).Set("m_EndLocation", new Vector3(-6, 4, 4))
                .Set("m_PosTransition", new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1))).Set("m_TransitionTime", 2.0f)
                .Set("m_DeleteScriptWhenFinished", true);

            GameObject backdrop = new GameObject("Backdrop");
            backdrop.Add<ObjectAligner>().Set("m_ObjectToAlign", a_Camera).Set("m_Offset", new Vector3(0, 0, 60));
            GameObject aim = new GameObject("AimPoint");
            aim.transform.position = new Vector3(50, 5, 0);
            aim.Add<Helper_TargetCreator>().Set("m_CreateTarget", true);
            Host.EditorPass(aim);
            GameObject buoy = new GameObject("Buoy");
            buoy.transform.position = new Vector3(35, -1, 3);
            buoy.Add<IslandShiftable>();
            buoy.Add<Helper_TargetUpdater>().Set("m_Target", new GameObject("BuoyLight"));
            Host.EditorPass(buoy);

            new GameObject("DesignNotes").Add<DestroyMeAtRuntime>();
            new GameObject("RuntimeDestroyer").Add<RuntimeDestroyer>();

            GameObject hint = Canvas("HintCanvas");
            Label(hint, "Hint", "Test flight: the scene's own plane");
            hint.SetActive(false);
            GameObject range = new GameObject("TestRange");
            range.transform.position = new Vector3(5, 10, 0);
            Box<BoxCollider>(range, new Vector3(1, 6, 6), true);
            range.Add<Activatable_Toggle>().Set("m_Targets", new[] { hint });
            range.Add<Activator_Trigger>().Set("m_GameObjects", new[] { a_Plane });

            if (a_Endless) return;
            GameObject exit = new GameObject("Exit");
            exit.transform.position = new Vector3(95, 20, 0);
            Box<BoxCollider>(exit, new Vector3(2, 60, 20), true);
            exit.Add<Activatable_LevelSwitcher>().Set("m_LevelName", "Mainmenuy");
            exit.Add<Activator_Trigger>().Set("m_Tags", new[] { "Player" });
        }

        static void InGameCanvas()
        {
            GameObject canvas = Canvas("InGameCanvas");
            UI_InGame ui = canvas.Add<UI_InGame>();
            ui.m_AudioMixer = Mixer;

            GameObject hud = Panel(canvas, "HUD", 0, 0, 1280, 720);
            ui.m_InGameUI = hud;
            ui.m_HealthBar = Panel(hud, "HealthBar", -500, 320, 200, 20).GetComponent<RectTransform>();
            ui.m_GunButton = Panel(hud, "GunButton", 560, -150, 80, 80).GetComponent<RectTransform>();
            Label(ui.m_GunButton.gameObject, "Text", "Fire");
            ui.m_BombButton = Panel(hud, "BombButton", 560, -50, 80, 80).GetComponent<RectTransform>();
            Label(ui.m_BombButton.gameObject, "Text", "Bomb");
            Label(hud, "RotateUp", "Up", -560, 0);
            Label(hud, "RotateDown", "Down", -560, -80);
            Label(hud, "Throttle", "Throttle", -400, -300);
            Label(hud, "Pause", "Pause", 600, 320);
            Label(hud, "Score", "000000", 0, 320).gameObject.Add<UI_Score>();

            GameObject gunReload = Panel(hud, "GunReload", 500, -300, 20, 60);
            UI_GunReload gunBar = gunReload.Add<UI_GunReload>();
            gunBar.m_BarThing = Panel(gunReload, "Bar", 0, 0, 20, 60).GetComponent<RectTransform>();
            gunBar.m_Ammo = Label(hud, "Ammo", string.Empty, 560, -300);
            GameObject bombReload = Panel(hud, "BombReload", 440, -300, 20, 60);
            bombReload.Add<UI_BombReload>().m_BarThing = Panel(bombReload, "Bar", 0, 0, 20, 60).GetComponent<RectTransform>();

            GameObject joystick = Panel(hud, "Joystick", -500, -250, 180, 180);
            joystick.Add<VirtualJoystick>().m_Thumbstick = Picture(joystick, "Thumbstick", Art("Selected")).gameObject;

            GameObject pause = Panel(canvas, "PauseMenu");
            ui.m_PauseMenuUI = pause;
            Label(pause, "Title", "Paused", 0, 100);
            Label(pause, "Resume", "Resume", 0, 40);
            Label(pause, "Restart", "Restart", 0, 0);
            Label(pause, "Quit", "Quit", 0, -40);
            ui.m_MusicUnmutedUI = Picture(pause, "MusicOn", Art("MusicOn"), 0, -100).gameObject;
            ui.m_MusicMutedUI = Picture(pause, "MusicOff", Art("MusicOff"), 0, -100).gameObject;

            GameObject over = Panel(canvas, "GameOver");
            ui.m_GameOverUI = over;
            Label(over, "Title", "Game Over", 0, 100);
            ui.m_ScoreUI = Label(over, "FinalScore", "0");
        }
    }
}
