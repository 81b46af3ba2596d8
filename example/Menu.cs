// The splash, menu and loading scenes, as their scene files would hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    public static partial class Game
    {
        static void Splash()
        {
            GameObject canvas = Canvas("SplashCanvas");
            Label(canvas, "Title", "Planes");
            new GameObject("LevelSwitcher").Add<Helper_TimedLevelSwitcher>().Set("m_LevelName", "Mainmenuy").Set("m_Time", 2.0f);
        }

        static void Loading()
        {
            GameObject canvas = Canvas("LoadingCanvas");
            Label(canvas, "Loading", "Loading...", 0, 40);
            GameObject bar = Panel(canvas, "Bar", 0, 0, 600, 20);
            new GameObject("LoadingScreen").Add<LoadingScreen>().m_BarThing = bar.GetComponent<RectTransform>();
        }

        static UI_PlaneSwitcher.cPlaneInfo PlaneInfo(ePlanes a_Plane, string a_Save, ePlaneType a_Type, int a_Price, string a_Description,
            UI_PlaneSwitcher.cPurchasable[] a_Speed, UI_PlaneSwitcher.cPurchasable[] a_Manu, (int, string)[] a_Guns, (int, string)[] a_Bombs)
        {
            UI_PlaneSwitcher.cPlaneInfo info = new UI_PlaneSwitcher.cPlaneInfo
            {
                m_Plane = a_Plane, m_PlaneLocation = a_Plane.ToString(), m_PlaneType = a_Type, m_Price = a_Price, m_SaveDesignator = a_Save,
                m_Description = a_Description, m_Speed = new List<UI_PlaneSwitcher.cPurchasable>(a_Speed),
                m_Manu = new List<UI_PlaneSwitcher.cPurchasable>(a_Manu), m_Guns = new List<UI_PlaneSwitcher.cGunInfo>(),
                m_Bombs = new List<UI_PlaneSwitcher.cBombInfo>(), m_UpgradeTypes = eUpgradesField.Everything
            };
            foreach ((int cost, string gun) in a_Guns) info.m_Guns.Add(new UI_PlaneSwitcher.cGunInfo { m_Cost = cost, m_Designation = gun });
            foreach ((int cost, string bomb) in a_Bombs) info.m_Bombs.Add(new UI_PlaneSwitcher.cBombInfo { m_Cost = cost, m_Designation = bomb });
            return info;
        }

        static UI_PlaneSwitcher.cPurchasable Buy(float a_Modifier, int a_Cost) { return new UI_PlaneSwitcher.cPurchasable { m_Modifier = a_Modifier, m_Cost = a_Cost }; }

        static void MainMenu()
        {
            new GameObject("DataManager").Add<DataManager>();
            GameObject reporter = new GameObject("Reporter");
            reporter.Add<Reporter>();
            reporter.Add<ReporterGUI>();

            GameObject camera = new GameObject("MainCamera");
            camera.transform.position = new Vector3(0, 1, -8);
            camera.Add<Camera>();
            camera.Add<EnableCameraDepthInForward>();
            camera.Add<Fisheye>().enabled = false;
            camera.Add<ScreenSpaceAmbientOcclusion>();
            camera.Add<GlobalFog>();
            camera.Add<VignetteAndChromaticAberration>().enabled = false;
            camera.Add<DEBUG_MenuEffectsTest>();

            GameObject stand = new GameObject("Stand");
            stand.Add<Helper_Bobber>().Set("m_HalfDistance", 0.2f).Set("m_CycleTime", 3.0f);
            stand.Add<Helper_Bobtator>().m_Angle = 20;
            stand.Child("Flag", new Vector3(0, 1.5f, 0.5f)).Add<Helper_RotationStay>();
            GameObject spot = new GameObject("PlaneSpot");
            spot.transform.position = new Vector3(0, 0.5f, 0);
            spot.transform.rotation = Quaternion.Euler(0, 180, 0);
            GameObject poolSpot = new GameObject("PoolSpot");
            poolSpot.transform.position = new Vector3(0, -1, 0);
            GameObject planeCamera = new GameObject("PlaneCamera");
            planeCamera.transform.position = new Vector3(0, 1, -4);

            GameObject menu = Canvas("MenuCanvas");
            GameObject welcome = Panel(menu, "Welcome", 0, 0, 600, 300);
            welcome.Add<WelcomeMessage>();
            Label(welcome, "Message", "Welcome, pilot! Choose a plane, fit it out and take it to the islands.");
            Text footer = Label(menu, "Footer", string.Empty, 0, -320);
            Text cash = Label(menu, "Money", "0", 500, 320);
            cash.gameObject.Add<UI_MoneyUpdater>();

            GameObject planes = Panel(menu, "PlaneCanvas");
            Text planeName = Label(planes, "PlaneName", string.Empty, 0, 250);
            Text planeType = Label(planes, "PlaneType", string.Empty, 0, 210);
            GameObject planeLocked = Panel(planes, "PlaneLocked", 0, -200);
            Text planePriceDesc = Label(planeLocked, "PriceDesc", string.Empty);
            Text planePrice = Label(planeLocked, "Price", string.Empty, 0, -40);

            GameObject upgrades = Panel(menu, "UpgradeCanvas");
            Text upgradeName = Label(upgrades, "PlaneName", string.Empty, 0, 250);
            Text upgradeDesc = Label(upgrades, "Description", string.Empty, -300, 0);
            Text upgradeAbility = Label(upgrades, "Ability", string.Empty, -300, -60);
            UI_Upgrades shop = new GameObject("Shop").Add<UI_Upgrades>();
            shop.m_Speed = Panel(upgrades, "Speed", 200, 150, 400, 80);
            shop.m_Manu = Panel(upgrades, "Manuverability", 200, 50, 400, 80);
            shop.m_Guns = Panel(upgrades, "Guns", 200, -50, 400, 80);
            shop.m_Bombs = Panel(upgrades, "Bombs", 200, -150, 400, 80);
            shop.m_Special = Panel(upgrades, "Special", 200, -250, 400, 80);
            shop.m_Selection = Art("Selected");
            shop.m_Font = new Font { name = "MenuFont" };

            GameObject islands = Panel(menu, "IslandCanvas");
            Text levelName = Label(islands, "IslandName", string.Empty, 0, 250);
            GameObject levelLocked = Panel(islands, "IslandLocked", 0, -200);
            Text levelPriceDesc = Label(levelLocked, "PriceDesc", string.Empty);
            Text levelPrice = Label(levelLocked, "Price", string.Empty, 0, -40);

            GameObject credits = Panel(menu, "CreditsCanvas");
            GameObject creditsText = Label(credits, "Credits", "Made by the planes team. Thanks for flying!").gameObject;

            GameObject dev = Panel(menu, "DevScreen");
            Label(dev, "Title", "Developer");
            Label(dev, "AddMoney", "Add 1000", 0, -40);
            Label(dev, "Reset", "Reset Game", 0, -80);
            Label(dev, "Console", "Show Console", 0, -120);
            Panel(menu, "DevButton", 620, 340, 40, 40);

            GameObject popup = Panel(menu, "Popup", 0, 0, 1280, 720);
            popup.Add<CanvasRenderer>();
            popup.Add<Image>().color = new Color(0, 0, 0, 0.5f);
            UI_PopupController popups = popup.Add<UI_PopupController>();
            popups.m_Confirmation = Panel(popup, "Confirmation", 0, 0, 400, 200);
            Label(popups.m_Confirmation, "Text", "Buy this upgrade?");
            Label(popups.m_Confirmation, "Confirm", "Yes", -60, -60);
            Label(popups.m_Confirmation, "Cancel", "No", 60, -60);
            popups.m_Previous = Panel(popup, "Previous", 0, 0, 400, 200);
            Label(popups.m_Previous, "Text", "Buy the upgrade before this one first.");
            popups.m_CantAfford = Panel(popup, "CantAfford", 0, 0, 400, 200);
            Label(popups.m_CantAfford, "Text", "You can't afford this upgrade yet.");

            GameObject options = Canvas("OptionsCanvas");
            options.Add<ChangeUIRenderModeAtRuntime>();
            GameObject view = Panel(options, "Effects", 500, -200, 200, 150);
            view.Add<UnityEngine.UI.ScrollRect>();
            GameObject list = Panel(view, "List", 0, -40, 200, 150);
            list.Add<UI_Menu_ChildrenAutoCentre>();
            Label(list, "Fisheye", "Fisheye");
            Label(list, "Fog", "Fog", 0, -40);
            Label(list, "Vignette", "Vignette", 0, -80);
            new GameObject("GameStats").AddComponent(System.Array.Find(typeof(UI_InGame).Assembly.GetTypes(), t => t.Name == "GameStats"));

            UI_PlaneSwitcher switcher = new GameObject("PlaneSwitcher").Add<UI_PlaneSwitcher>();
            switcher.m_FooterTitle = footer;
            switcher.m_Cash = cash;
            switcher.m_Explosion = Prefab("MenuExplosion");
            switcher.m_PlaneTargetPosition = spot;
            switcher.m_BobTheParent = stand;
            switcher.m_KiddyPool = Prefab("KiddyPool");
            switcher.m_KiddyPoolLocation = poolSpot;
            switcher.m_PlaneCanvas = planes;
            switcher.m_PlaneName = planeName;
            switcher.m_PlaneType = planeType;
            switcher.m_PlaneUnlocked = planeLocked;
            switcher.m_PlanePriceDesc = planePriceDesc;
            switcher.m_PlanePrice = planePrice;
            switcher.m_UpgradeCanvas = upgrades;
            switcher.m_PlaneCamera = planeCamera.Add<Camera>();
            switcher.m_UpgradePlaneName = upgradeName;
            switcher.m_UpgradeDesc = upgradeDesc;
            switcher.m_UpgradeAbility = upgradeAbility;
            switcher.m_IslandCanvas = islands;
            switcher.m_LevelName = levelName;
            switcher.m_LevelUnlocked = levelLocked;
            switcher.m_LevelPriceDesc = levelPriceDesc;
            switcher.m_LevelPrice = levelPrice;
            switcher.m_CreditsCanvas = credits;
            switcher.m_CreditsObject = creditsText;
            switcher.m_DevScreen = dev;
            switcher.m_Planes = new List<UI_PlaneSwitcher.cPlaneInfo>
            {
                PlaneInfo(ePlanes.Spitfire, "Spitfire", ePlaneType.Fighter, 0, "A nimble fighter with a quick gun.",
                    new[] { Buy(-3, 150), Buy(-6, 400) }, new[] { Buy(30, 100), Buy(60, 300) },
                    new[] { (0, "MachineGun"), (400, "BurstCannon"), (1200, "RocketPod") }, new[] { (0, "Bombs"), (500, "Cluster") }),
                PlaneInfo(ePlanes.Stuka, "Stuka", ePlaneType.Bomber, 750, "A dive bomber.",
                    new[] { Buy(-2, 200) }, new[] { Buy(20, 150) },
                    new[] { (0, "MachineGun") }, new[] { (0, "Bombs"), (300, "Torpedo"), (2000, "Nuke") }),
                PlaneInfo(ePlanes.A10_Warthog, "A10", ePlaneType.Tank_Killer, 3000, string.Empty,
                    new[] { Buy(-4, 300), Buy(-8, 800) }, new[] { Buy(40, 250) },
                    new[] { (0, "BurstCannon"), (900, "RocketPod") }, new[] { (0, "Cluster"), (1500, "Nuke") })
            };
            switcher.m_Levels = new List<UI_PlaneSwitcher.cLevelInfo>
            {
                new UI_PlaneSwitcher.cLevelInfo { m_Level = Levels[0], m_LevelName = "Coral Atoll", m_LevelMiniturePrefab = Prefab("AtollMiniature"),
                    m_Price = 0, m_IsWaterLevel = true, m_SaveDesignator = "Atoll" },
                new UI_PlaneSwitcher.cLevelInfo { m_Level = Levels[1], m_LevelName = "Endless Archipelago", m_LevelMiniturePrefab = Prefab("ArchipelagoMiniature"),
                    m_Price = 1000, m_IsWaterLevel = false, m_SaveDesignator = "Endless" }
            };
            switcher.m_Guns = new List<UI_PlaneSwitcher.cGun>
            {
                new UI_PlaneSwitcher.cGun { m_Gun = "MachineGun", m_SaveDesignator = "MachineGun", m_DisplayIcon = "GunMachine" },
                new UI_PlaneSwitcher.cGun { m_Gun = "BurstCannon", m_SaveDesignator = "BurstCannon", m_DisplayIcon = "GunBurst" },
                new UI_PlaneSwitcher.cGun { m_Gun = "RocketPod", m_SaveDesignator = "RocketPod", m_DisplayIcon = "GunRocket" }
            };
            switcher.m_Bombs = new List<UI_PlaneSwitcher.cBomb>
            {
                new UI_PlaneSwitcher.cBomb { m_BombDoor = "BombDoor", m_SaveDesignator = "Bombs", m_DisplayIcon = "BombPlain" },
                new UI_PlaneSwitcher.cBomb { m_BombDoor = "ClusterDoor", m_SaveDesignator = "Cluster", m_DisplayIcon = "BombCluster" },
                new UI_PlaneSwitcher.cBomb { m_BombDoor = "TorpedoDoor", m_SaveDesignator = "Torpedo", m_DisplayIcon = "BombTorpedo" },
                new UI_PlaneSwitcher.cBomb { m_BombDoor = "NukeDoor", m_SaveDesignator = "Nuke", m_DisplayIcon = "BombNuke" }
            };
        }
    }
}
