/*
 * Runs a main-menu flow that moves from choosing a plane, to choosing that plane's upgrades, to
 * choosing an island, and then starts the game through a loading scene. Start restores the last
 * plane and island from DataManager's player data by matching save designators. After that, Update
 * maps the A, D, Space and Escape keys to actions that depend on m_CurrentState. The SwitchTo_
 * methods swap the active canvas and set the state. SwitchPlane and SwitchIsland destroy the
 * shared preview object at m_PlaneTargetPosition, spawn a new one and write the selection back to
 * player data. PlayGame copies the chosen plane and upgrade values into static fields on
 * GameController and LoadingScreen before loading the scene named LoadingScreen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_PlaneSwitcher : MonoBehaviour
{
    /// <summary>
    /// One tier of a speed or manoeuvrability upgrade. The selected upgrade index is one-based, so
    /// list element 0 is tier 1 and index 0 means no upgrade.
    /// </summary>
    [System.Serializable]
    public class cPurchasable
    {
        /// <summary>
        /// GetSpeed and GetManu return this value, and PlayGame stores it in GameController.
        /// </summary>
        public float m_Modifier = 0;
        /// <summary>
        /// Used both as the price shown by UI_Upgrades.AddItem and as the price UpgradeSpeed
        /// charges when unlocking the tier.
        /// </summary>
        public int m_Cost = 0;
    }

    /// <summary>
    /// Inspector entry for one selectable island. m_Levels keeps these entries in the order that
    /// PreviousIsland and NextIsland cycle through.
    /// </summary>
    [System.Serializable]
    public class cLevelInfo
    {
        /// <summary>
        /// Scene name handed to LoadingScreen.m_LevelName by PlayGame.
        /// </summary>
        public string m_Level;
        public string m_LevelName;
        /// <summary>
        /// Optional object spawned as the island preview; when it is null, no preview appears.
        /// </summary>
        public GameObject m_LevelMiniturePrefab = null;
        /// <summary>
        /// A price of 0 makes SwitchIsland show the island as unlocked without asking player data.
        /// </summary>
        public int m_Price = 0;
        /// <summary>
        /// Water levels keep a spawned kiddy pool in the scene; non-water levels remove it.
        /// </summary>
        public bool m_IsWaterLevel = true;

        public bool m_Expanded = true;
        /// <summary>
        /// Key for unlocks and the saved selection in player data. Start also matches it against
        /// SelectedLevel to restore m_CurrentLevel.
        /// </summary>
        public string m_SaveDesignator = string.Empty;
    }

    /// <summary>
    /// Inspector entry for one selectable plane, indexed by m_CurrentPlane.
    /// </summary>
    [System.Serializable]
    public class cPlaneInfo
    {
        /// <summary>
        /// Its enum name, with underscores turned into spaces, is the displayed plane name.
        /// </summary>
        public ePlanes m_Plane;
        /// <summary>
        /// Path under Resources/Planes used to spawn the preview, also passed to
        /// GameController.m_PlayerShip.
        /// </summary>
        public string m_PlaneLocation = string.Empty;
        public ePlaneType m_PlaneType = ePlaneType.Fighter_Bomber;
        public eUpgradesField m_UpgradeTypes;
        /// <summary>
        /// A price of 0 makes SwitchPlane show the plane as unlocked regardless of saved unlocks.
        /// </summary>
        public int m_Price = 0;
        public float m_SpawnHeight = 2;
        public float m_CameraDistance = 6;

        /// <summary>
        /// Ordered speed tiers; the i-th entry is listed on the upgrade screen as tier i+1.
        /// </summary>
        public List<cPurchasable> m_Speed = null;
        public List<cPurchasable> m_Manu = null;
        /// <summary>
        /// Ordered gun entries. If the first entry costs 0, SwitchPlane registers it as a free base
        /// upgrade, and each later entry names the one before it when added to the upgrade screen.
        /// </summary>
        public List<cGunInfo> m_Guns = null;
        public List<cBombInfo> m_Bombs = null;

        public bool m_Expanded = true;
        /// <summary>
        /// Key passed to every player-data call for this plane and compared against SelectedPlane
        /// in Start.
        /// </summary>
        public string m_SaveDesignator = string.Empty;
        /// <summary>
        /// An empty description or ability text is shown as a placeholder string on the upgrade
        /// screen.
        /// </summary>
        public string m_Description = string.Empty;
        public string m_AbilityDesc = string.Empty;
    }

    /// <summary>
    /// Per-plane gun entry; m_Designation is matched against cGun.m_SaveDesignator to find its
    /// icon.
    /// </summary>
    [System.Serializable]
    public class cGunInfo
    {
        public int m_Cost = 0;
        public string m_Designation = string.Empty;
    }

    /// <summary>
    /// Per-plane bomb entry, matched against cBomb.m_SaveDesignator in the same way as guns.
    /// </summary>
    [System.Serializable]
    public class cBombInfo
    {
        public int m_Cost = 0;
        public string m_Designation = string.Empty;
    }

    /// <summary>
    /// Gun catalogue entry shared by all planes. GetGun returns m_Gun for the first entry selected
    /// for the current plane.
    /// </summary>
    [System.Serializable]
    public class cGun
    {
        public string m_Gun;

        public string m_SaveDesignator = string.Empty;
        public string m_DisplayIcon = string.Empty;
    }

    /// <summary>
    /// Bomb catalogue entry shared by all planes. GetBomb returns m_BombDoor for the first entry
    /// selected for the current plane.
    /// </summary>
    [System.Serializable]
    public class cBomb
    {
        public string m_BombDoor;

        public string m_SaveDesignator = string.Empty;
        public string m_DisplayIcon = string.Empty;
    }

    [System.Serializable]
    public class cSpecial
    {
        public string m_SpecialBombDoor;
        public int m_Cost = 0;

        public string m_SaveDesignator = string.Empty;
        public string m_DisplayIcon = string.Empty;
    }

    [ShowOnly] public eMenuState m_MenuState;
    /// <summary>
    /// The state read by Update and by the SwitchTo_ methods. Those methods compare the previous
    /// value before overwriting it, so the point in each method where it is assigned matters.
    /// </summary>
    private eMenuState m_CurrentState;

    public Text m_FooterTitle;
    public Text m_Cash;

    public GameObject m_Explosion;
    /// <summary>
    /// Position and rotation used for every preview and explosion. It is dereferenced without a
    /// null check, so it must be assigned.
    /// </summary>
    public GameObject m_PlaneTargetPosition;
    /// <summary>
    /// When set, the spawned plane is reparented under this object with its local rotation reset.
    /// </summary>
    public GameObject m_BobTheParent;

    public GameObject m_KiddyPool;
    /// <summary>
    /// Spawn point for the kiddy pool instance created for water levels.
    /// </summary>
    public GameObject m_KiddyPoolLocation;

    public GameObject m_PlaneCanvas;
    public Text m_PlaneName;
    public Text m_PlaneType;
    public GameObject m_PlaneUnlocked;
    public Text m_PlanePriceDesc;
    public Text m_PlanePrice;

    public GameObject m_UpgradeCanvas;
    /// <summary>
    /// Enabled only while the upgrade screen is active.
    /// </summary>
    public Camera m_PlaneCamera;
    public Text m_UpgradePlaneName;
    public Text m_UpgradeDesc;
    public Text m_UpgradeAbility;

    public GameObject m_IslandCanvas;
    public Text m_LevelName;
    public GameObject m_LevelUnlocked;
    public Text m_LevelPriceDesc;
    public Text m_LevelPrice;

    public GameObject m_CreditsCanvas;
    public GameObject m_CreditsObject;

    public List<cPlaneInfo> m_Planes;
    public bool m_PlanesShown = false;
    /// <summary>
    /// Index into m_Planes; it wraps in both directions and is restored from save data in Start.
    /// </summary>
    private int m_CurrentPlane = 0;

    public List<cLevelInfo> m_Levels;
    public bool m_LevelsShown = false;
    private int m_CurrentLevel = 0;

    public List<cGun> m_Guns;
    public bool m_GunsShown = false;

    public List<cBomb> m_Bombs;
    public bool m_BombsShown = false;

    public List<cSpecial> m_Specials;
    public bool m_SpecialsShown = false;

    /// <summary>
    /// Holds either the plane preview or the island miniature, since both views share one slot.
    /// Every switch destroys the previous object first.
    /// </summary>
    private GameObject m_SpawnedPlane = null;
    /// <summary>
    /// Instance of m_KiddyPool, kept across consecutive water levels and destroyed when leaving the
    /// island view.
    /// </summary>
    private GameObject m_SpawnedPool = null;

    public GameObject m_DevScreen;
    /// <summary>
    /// Seconds the dev button has been held; it is reset by DevStopHold.
    /// </summary>
    private float m_DevTimer;
    private float m_DevOpenTime = 5.0f;
    private bool m_DevIsHolding;

    private void Start()
    {
        // If the saved designator is empty or matches no plane, m_CurrentPlane stays 0.
        string selectedPlane = DataManager.Instance.PlayerData.SelectedPlane;
        if (selectedPlane != string.Empty)
        {
            for (int i = 0; i < m_Planes.Count; i++)
            {
                if (selectedPlane == m_Planes[i].m_SaveDesignator)
                {
                    m_CurrentPlane = i;
                    break;
                }
            }
        }

        string selectedLevel = DataManager.Instance.PlayerData.SelectedLevel;
        if (selectedLevel != string.Empty)
        {
            for (int j = 0; j < m_Levels.Count; j++)
            {
                if (selectedLevel == m_Levels[j].m_SaveDesignator)
                {
                    m_CurrentLevel = j;
                    break;
                }
            }
        }

        if (m_DevScreen != null)
        {
            m_DevScreen.SetActive(false);
        }

        // Shows the plane canvas and, through SwitchPlane, spawns the first preview.
        SwitchTo_PlaneSelection();

        // Clears the values PlayGame hands to the game, so nothing from an earlier session remains
        // until PlayGame sets them again.
        GameController.m_PlayerShip = null;
        GameController.m_PlayerSpeed = 0.0f;
        GameController.m_PlayerManu = 0.0f;
        GameController.m_PlayerGun = null;
        GameController.m_PlayerBomb = null;
        GameController.m_PlayerSpecial = null;
    }

    private void Update()
    {
        // The timer only advances while held. OpenDevMode calls DevStopHold, which clears the flag
        // and the timer, so the dev screen opens once per hold.
        if (m_DevIsHolding)
        {
            m_DevTimer += Time.deltaTime;

            if (m_DevTimer >= m_DevOpenTime)
            {
                OpenDevMode();
            }
        }

        // Plane Selection
        if (m_CurrentState == eMenuState.PlaneSelection)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                PreviousPlane();
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                NextPlane();
            }

            // Space advances from plane selection straight to the upgrade screen.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                SwitchTo_PlaneUpgrades();
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }

        // Plane Upgrades
        else if (m_CurrentState == eMenuState.PlaneUpgrades)
        {
            // Space on the upgrade screen moves on to island selection; Escape goes back to plane
            // selection.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                SwitchTo_LevelSelection();
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SwitchTo_PlaneSelection();
            }
        }

        // Level Selection
        else if (m_CurrentState == eMenuState.LevelSelection)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                PreviousIsland();
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                NextIsland();
            }

            // Space on the island screen calls PlayGame directly.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                PlayGame();
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SwitchTo_PlaneUpgrades();
            }
        }
    }

    /// <summary>
    /// The saved selection is a one-based tier index: 0 or less returns no bonus, and n returns
    /// m_Speed[n-1]. For example, a selected index of 2 returns m_Speed[1].m_Modifier.
    /// </summary>
    private float GetSpeed()
    {
        int selectedIndex = DataManager.Instance.PlayerData.GetSelectedUpgrade(cPlayerData.eUpgradeType.Speed, m_Planes[m_CurrentPlane].m_SaveDesignator);

        if (selectedIndex <= 0)
        {
            return 0.0f;
        }
        else
        {
            return m_Planes[m_CurrentPlane].m_Speed[selectedIndex - 1].m_Modifier;
        }
    }

    /// <summary>
    /// Same mapping as GetSpeed, applied to the manoeuvrability tiers in m_Manu.
    /// </summary>
    private float GetManu()
    {
        int selectedIndex = DataManager.Instance.PlayerData.GetSelectedUpgrade(cPlayerData.eUpgradeType.Manuverability, m_Planes[m_CurrentPlane].m_SaveDesignator);

        if (selectedIndex <= 0)
        {
            return 0.0f;
        }
        else
        {
            return m_Planes[m_CurrentPlane].m_Manu[selectedIndex - 1].m_Modifier;
        }
    }

    /// <summary>
    /// Walks the shared gun catalogue and returns the first gun the player data marks as selected
    /// for this plane. It returns null when none is selected.
    /// </summary>
    private string GetGun()
    {
        foreach (cGun item in m_Guns)
        {
            if (DataManager.Instance.PlayerData.IsUpgradeSelected(cPlayerData.eUpgradeType.Gun, m_Planes[m_CurrentPlane].m_SaveDesignator, item.m_SaveDesignator) == true)
            {
                return item.m_Gun;
            }
        }

        return null;
    }

    /// <summary>
    /// Bomb counterpart of GetGun, returning the bomb door of the first selected catalogue bomb, or
    /// null.
    /// </summary>
    private string GetBomb()
    {
        foreach (cBomb item in m_Bombs)
        {
            if (DataManager.Instance.PlayerData.IsUpgradeSelected(cPlayerData.eUpgradeType.Bomb, m_Planes[m_CurrentPlane].m_SaveDesignator, item.m_SaveDesignator) == true)
            {
                return item.m_BombDoor;
            }
        }

        return null;
    }

    private string GetSpecial()
    {
        return null;
    }

    /// <summary>
    /// Writes the chosen plane path and upgrade values into GameController's static fields and the
    /// level scene name into LoadingScreen. It then loads the scene named LoadingScreen.
    /// </summary>
    public void PlayGame()
    {
        GameController.m_PlayerShip = m_Planes[m_CurrentPlane].m_PlaneLocation;
        GameController.m_PlayerSpeed = GetSpeed();
        GameController.m_PlayerManu = GetManu();
        GameController.m_PlayerGun = GetGun();
        GameController.m_PlayerBomb = GetBomb();
        GameController.m_PlayerSpecial = GetSpecial();

        LoadingScreen.m_LevelName = m_Levels[m_CurrentLevel].m_Level;
        SceneManager.LoadScene("LoadingScreen");
    }

    public void SwitchTo_PlaneSelection()
    {
        if (m_CreditsCanvas != null)
        {
            m_CreditsCanvas.SetActive(false);
        }

        if (m_IslandCanvas != null)
        {
            m_IslandCanvas.SetActive(false);
        }

        if (m_UpgradeCanvas != null)
        {
            m_UpgradeCanvas.SetActive(false);
        }

        if (m_PlaneCanvas != null)
        {
            m_PlaneCanvas.SetActive(true);
        }

        // The pool belongs to the island view, so leaving that view removes it.
        if (m_SpawnedPool != null)
        {
            Destroy(m_SpawnedPool);
            m_SpawnedPool = null;
        }

        // Returning from upgrades keeps the plane already on display. Any other previous state,
        // including the first call from Start, respawns it.
        if (m_CurrentState != eMenuState.PlaneUpgrades)
        {
            SwitchPlane();
        }

        m_CurrentState = eMenuState.PlaneSelection;

        if (m_FooterTitle != null)
        {
            m_FooterTitle.text = "Plane Selection";
        }

        if (m_PlaneCamera != null)
        {
            m_PlaneCamera.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A locked plane triggers a purchase attempt instead of moving on. After a successful purchase
    /// the screen stays on plane selection, and a second press continues.
    /// </summary>
    public void PlaneContinue()
    {
        if (DataManager.Instance.PlayerData.IsPlaneUnlocked(m_Planes[m_CurrentPlane].m_SaveDesignator) == true)
        {
            SwitchTo_PlaneUpgrades();
        }
        else
        {
            PurchasePlane();
        }
    }

    /// <summary>
    /// Does nothing when the player cannot afford the plane. Otherwise it deducts the price,
    /// unlocks the plane, saves, and hides the lock overlay.
    /// </summary>
    public void PurchasePlane()
    {
        if (DataManager.Instance.PlayerData.CanAfford(m_Planes[m_CurrentPlane].m_Price) == true)
        {
            DataManager.Instance.PlayerData.Purchase(m_Planes[m_CurrentPlane].m_Price);
            DataManager.Instance.PlayerData.UnlockPlane(m_Planes[m_CurrentPlane].m_SaveDesignator);
            DataManager.Instance.PlayerData.SavePlayerData();

            if (m_PlaneUnlocked != null)
            {
                m_PlaneUnlocked.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Wraps from the first plane to the last. With 4 planes, index 0 becomes 3.
    /// </summary>
    public void PreviousPlane()
    {
        m_CurrentPlane--;

        if (m_CurrentPlane < 0)
        {
            m_CurrentPlane = m_Planes.Count - 1;
        }

        SwitchPlane();
    }

    /// <summary>
    /// Wraps from the last plane to the first. With 4 planes, index 3 becomes 0.
    /// </summary>
    public void NextPlane()
    {
        m_CurrentPlane++;

        if (m_CurrentPlane >= m_Planes.Count)
        {
            m_CurrentPlane = 0;
        }

        SwitchPlane();
    }

    /// <summary>
    /// Rebuilds the plane preview. It plays an explosion, destroys the old preview, updates the
    /// lock overlay, stores the selection and seeds default upgrades, then spawns the plane prefab
    /// with its gameplay parts removed.
    /// </summary>
    private void SwitchPlane()
    {
        if (m_Explosion != null)
        {
            Instantiate(m_Explosion, m_PlaneTargetPosition.transform.position, m_Explosion.transform.rotation);
        }

        if (m_SpawnedPlane != null)
        {
            Destroy(m_SpawnedPlane);
        }

        if (m_Planes[m_CurrentPlane].m_Price == 0 || DataManager.Instance.PlayerData.IsPlaneUnlocked(m_Planes[m_CurrentPlane].m_SaveDesignator) == true)
        {
            if (m_PlaneUnlocked != null)
            {
                m_PlaneUnlocked.SetActive(false);
            }
        }
        else
        {
            if (m_PlaneUnlocked != null)
            {
                m_PlaneUnlocked.SetActive(true);
            }

            if (m_PlanePrice != null)
            {
                m_PlanePrice.text = m_Planes[m_CurrentPlane].m_Price.ToString();
            }

            if (m_PlanePriceDesc != null)
            {
                // Chooses the prompt text depending on whether the player can currently afford the
                // plane.
                if (DataManager.Instance.PlayerData.CanAfford(m_Planes[m_CurrentPlane].m_Price) == true)
                {
                    m_PlanePriceDesc.text = "Purchase Plane For:";
                }
                else
                {
                    m_PlanePriceDesc.text = "Required Before Purchase:";
                }
            }
        }

        // Records the browsed plane as the selected one even if it is still locked.
        DataManager.Instance.PlayerData.SetSelectedPlane(m_Planes[m_CurrentPlane].m_SaveDesignator);

        // Seeds default upgrade data the first time a plane is shown and saves it right away.
        if (DataManager.Instance.PlayerData.PlaneHasDefaults(m_Planes[m_CurrentPlane].m_SaveDesignator) == false)
        {
            DataManager.Instance.PlayerData.AddPlaneDefaults(m_Planes[m_CurrentPlane].m_SaveDesignator);
            DataManager.Instance.PlayerData.SavePlayerData();
        }

        // If it has a gun and the cost is 0 and it isn't in the base upgrade list, add it to the base upgrade list
        if (m_Planes[m_CurrentPlane].m_Guns.Count > 0 && m_Planes[m_CurrentPlane].m_Guns[0].m_Cost == 0)
        {
            // Only the first gun entry is considered. Its designation fills the gun slot and
            // "None" fills the bomb slot; the bomb block below mirrors this.
            if (DataManager.Instance.PlayerData.PlaneHasBaseUpgrade(m_Planes[m_CurrentPlane].m_SaveDesignator, eUpgradesField.Gun, m_Planes[m_CurrentPlane].m_Guns[0].m_Designation, "None") == false)
            {
                DataManager.Instance.PlayerData.AddPlaneBaseUpgrade(m_Planes[m_CurrentPlane].m_SaveDesignator, eUpgradesField.Gun, m_Planes[m_CurrentPlane].m_Guns[0].m_Designation, "None");
                DataManager.Instance.PlayerData.SavePlayerData();
            }
        }

        if (m_Planes[m_CurrentPlane].m_Bombs.Count > 0 && m_Planes[m_CurrentPlane].m_Bombs[0].m_Cost == 0)
        {
            if (DataManager.Instance.PlayerData.PlaneHasBaseUpgrade(m_Planes[m_CurrentPlane].m_SaveDesignator, eUpgradesField.Bomb, "None", m_Planes[m_CurrentPlane].m_Bombs[0].m_Designation) == false)
            {
                DataManager.Instance.PlayerData.AddPlaneBaseUpgrade(m_Planes[m_CurrentPlane].m_SaveDesignator, eUpgradesField.Bomb, "None", m_Planes[m_CurrentPlane].m_Bombs[0].m_Designation);
                DataManager.Instance.PlayerData.SavePlayerData();
            }
        }

        // Loads the prefab from Resources/Planes/ plus m_PlaneLocation and spawns it at the target
        // position and rotation.
        m_SpawnedPlane = Instantiate(Resources.Load("Planes/" + m_Planes[m_CurrentPlane].m_PlaneLocation), m_PlaneTargetPosition.transform.position, m_PlaneTargetPosition.transform.rotation) as GameObject;

        // These components are destroyed below, which leaves the preview without its
        // PlayerController and AudioSource.
        PlayerController plane = m_SpawnedPlane.GetComponent<PlayerController>();
        AudioSource engine = m_SpawnedPlane.GetComponent<AudioSource>();

        if (m_BobTheParent != null)
        {
            plane.transform.parent = m_BobTheParent.transform;
            plane.transform.localRotation = Quaternion.identity;
        }

        if (plane != null)
        {
            Destroy(plane);
        }

        if (engine != null)
        {
            Destroy(engine);
        }

        Rigidbody rigid = m_SpawnedPlane.GetComponent<Rigidbody>();
        if (rigid != null)
        {
            // A kinematic rigidbody stops physics from moving the preview.
            rigid.isKinematic = true;
        }

        // Every particle system on the preview and its children is destroyed.
        ParticleSystem[] particles = m_SpawnedPlane.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem item in particles)
        {
            Destroy(item);
        }

        string name = m_Planes[m_CurrentPlane].m_Plane.ToString();
        string type = m_Planes[m_CurrentPlane].m_PlaneType.ToString();

        // Turns enum names into display text, so a value written as Word_Word is shown as Word
        // Word.
        name = name.Replace('_', ' ');
        type = type.Replace('_', ' ');

        if (m_PlaneName != null)
        {
            m_PlaneName.text = name;
        }

        if (m_PlaneType != null)
        {
            m_PlaneType.text = type;
        }
    }

    public void SwitchTo_PlaneUpgrades()
    {
        if (m_CreditsCanvas != null)
        {
            m_CreditsCanvas.SetActive(false);
        }

        if (m_IslandCanvas != null)
        {
            m_IslandCanvas.SetActive(false);
        }

        if (m_PlaneCanvas != null)
        {
            m_PlaneCanvas.SetActive(false);
        }

        if (m_UpgradeCanvas != null)
        {
            m_UpgradeCanvas.SetActive(true);
        }

        if (m_SpawnedPool != null)
        {
            Destroy(m_SpawnedPool);
            m_SpawnedPool = null;
        }

        // Coming from island selection, the preview slot holds an island miniature, so the plane
        // is spawned again.
        if (m_CurrentState == eMenuState.LevelSelection)
        {
            SwitchPlane();
        }

        if (m_CurrentState == eMenuState.PlaneSelection)
        {
            // The upgrade list is rebuilt only when the plane differs from the one UI_Upgrades
            // last showed, so going back and forth on the same plane keeps the existing items.
            if (UI_Upgrades.m_PlaneID != m_Planes[m_CurrentPlane].m_SaveDesignator)
            {
                UI_Upgrades.m_PlaneID = m_Planes[m_CurrentPlane].m_SaveDesignator;

                UI_Upgrades.Instance.ResetUpgradesScreen();

                for (int i = 0; i < m_Planes[m_CurrentPlane].m_Speed.Count; i++)
                {
                    // Passes (i+1) and i as strings and an icon named Speed plus (i+2). For i=0
                    // these are "1", "0" and "Speed2". The second string sits in the position
                    // where gun entries pass the previous entry's designation.
                    UI_Upgrades.Instance.AddItem(UI_Upgrades.eItemType.Speed, (i + 1).ToString(), i.ToString(), "Speed" + (i + 2), m_Planes[m_CurrentPlane].m_Speed[i].m_Cost, false);
                }

                for (int i = 0; i < m_Planes[m_CurrentPlane].m_Manu.Count; i++)
                {
                    UI_Upgrades.Instance.AddItem(UI_Upgrades.eItemType.Manu, (i + 1).ToString(), i.ToString(), "Manuvuer" + (i + 2), m_Planes[m_CurrentPlane].m_Manu[i].m_Cost, false);
                }

                // Each gun entry passes the previous entry's designation, or "None" for the first.
                // Its icon comes from the catalogue entry with the same designator, or stays empty
                // if there is none.
                int counter = 0;
                foreach (cGunInfo item in m_Planes[m_CurrentPlane].m_Guns)
                {
                    string icon = string.Empty;

                    foreach (cGun gun in m_Guns)
                    {
                        if (item.m_Designation == gun.m_SaveDesignator)
                        {
                            icon = gun.m_DisplayIcon;
                            break;
                        }
                    }

                    UI_Upgrades.Instance.AddItem(UI_Upgrades.eItemType.Gun, item.m_Designation, (counter == 0) ? "None" : m_Planes[m_CurrentPlane].m_Guns[counter - 1].m_Designation, icon, item.m_Cost, false);
                    counter++;
                }

                counter = 0;
                foreach (cBombInfo item in m_Planes[m_CurrentPlane].m_Bombs)
                {
                    string icon = string.Empty;

                    foreach (cBomb bomb in m_Bombs)
                    {
                        if (item.m_Designation == bomb.m_SaveDesignator)
                        {
                            icon = bomb.m_DisplayIcon;
                            break;
                        }
                    }

                    UI_Upgrades.Instance.AddItem(UI_Upgrades.eItemType.Bomb, item.m_Designation, (counter == 0) ? "None" : m_Planes[m_CurrentPlane].m_Bombs[counter - 1].m_Designation, icon, item.m_Cost, false);
                    counter++;
                }
            }
        }

        // Assigned only after the previous state has been checked above, since those checks choose
        // whether to respawn and rebuild.
        m_CurrentState = eMenuState.PlaneUpgrades;

        if (m_FooterTitle != null)
        {
            m_FooterTitle.text = "Plane Upgrades";
        }

        if (m_PlaneCamera != null)
        {
            // The plane camera is visible only on this screen; the other SwitchTo_ methods turn it
            // off.
            m_PlaneCamera.gameObject.SetActive(true);
        }

        string name = m_Planes[m_CurrentPlane].m_Plane.ToString();
        name = name.Replace('_', ' ');

        if (m_UpgradePlaneName != null)
        {
            m_UpgradePlaneName.text = name;
        }

        if (m_UpgradeDesc != null)
        {
            m_UpgradeDesc.text = m_Planes[m_CurrentPlane].m_Description;

            if (m_UpgradeDesc.text == string.Empty)
            {
                m_UpgradeDesc.text = "Not Avaliable";
            }
        }

        if (m_UpgradeAbility != null)
        {
            m_UpgradeAbility.text = m_Planes[m_CurrentPlane].m_AbilityDesc;

            if (m_UpgradeAbility.text == string.Empty)
            {
                m_UpgradeAbility.text = "Not Avaliable";
            }
        }
    }

    /// <summary>
    /// Level 0 selects the base speed at no cost. An already unlocked tier is just selected.
    /// Otherwise the tier is bought for m_Speed[a_Level-1].m_Cost and selected only if
    /// UnlockUpgrade returns true. For example, a_Level 2 costs m_Speed[1].m_Cost.
    /// </summary>
    public void UpgradeSpeed(int a_Level)
    {
        if (a_Level == 0)
        {
            DataManager.Instance.PlayerData.SelectUpgrade(cPlayerData.eUpgradeType.Speed, m_Planes[m_CurrentPlane].m_SaveDesignator, 0.ToString());
            return;
        }

        if (DataManager.Instance.PlayerData.IsUpgradeUnlocked(cPlayerData.eUpgradeType.Speed, m_Planes[m_CurrentPlane].m_SaveDesignator, a_Level.ToString()) == true)
        {
            DataManager.Instance.PlayerData.SelectUpgrade(cPlayerData.eUpgradeType.Speed, m_Planes[m_CurrentPlane].m_SaveDesignator, a_Level.ToString());
        }
        else
        {
            int price = m_Planes[m_CurrentPlane].m_Speed[a_Level - 1].m_Cost;

            if (DataManager.Instance.PlayerData.UnlockUpgrade(cPlayerData.eUpgradeType.Speed, m_Planes[m_CurrentPlane].m_SaveDesignator, a_Level.ToString(), price) == true)
            {
                DataManager.Instance.PlayerData.SelectUpgrade(cPlayerData.eUpgradeType.Speed, m_Planes[m_CurrentPlane].m_SaveDesignator, a_Level.ToString());
            }
        }
    }

    public void SwitchTo_LevelSelection()
    {
        if (m_CreditsCanvas != null)
        {
            m_CreditsCanvas.SetActive(false);
        }

        if (m_PlaneCanvas != null)
        {
            m_PlaneCanvas.SetActive(false);
        }

        if (m_UpgradeCanvas != null)
        {
            m_UpgradeCanvas.SetActive(false);
        }

        if (m_IslandCanvas != null)
        {
            m_IslandCanvas.SetActive(true);
        }

        m_CurrentState = eMenuState.LevelSelection;

        if (m_FooterTitle != null)
        {
            m_FooterTitle.text = "Island Selection";
        }

        // SwitchIsland replaces the plane preview with the island miniature and handles the kiddy
        // pool.
        SwitchIsland();

        if (m_PlaneCamera != null)
        {
            m_PlaneCamera.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays an unlocked island. For a locked island it attempts a purchase, and a further press
    /// then plays.
    /// </summary>
    public void LevelContinue()
    {
        if (DataManager.Instance.PlayerData.IsLevelUnlocked(m_Levels[m_CurrentLevel].m_SaveDesignator) == true)
        {
            PlayGame();
        }
        else
        {
            PurchaseIsland();
        }
    }

    /// <summary>
    /// Same sequence as PurchasePlane: check the price, deduct it, unlock, save, and hide the lock
    /// overlay.
    /// </summary>
    public void PurchaseIsland()
    {
        if (DataManager.Instance.PlayerData.CanAfford(m_Levels[m_CurrentLevel].m_Price) == true)
        {
            DataManager.Instance.PlayerData.Purchase(m_Levels[m_CurrentLevel].m_Price);
            DataManager.Instance.PlayerData.UnlockLevel(m_Levels[m_CurrentLevel].m_SaveDesignator);
            DataManager.Instance.PlayerData.SavePlayerData();

            if (m_LevelUnlocked != null)
            {
                m_LevelUnlocked.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Wraps to the last island when stepping back from index 0.
    /// </summary>
    public void PreviousIsland()
    {
        m_CurrentLevel--;

        if (m_CurrentLevel < 0)
        {
            m_CurrentLevel = m_Levels.Count - 1;
        }

        SwitchIsland();
    }

    /// <summary>
    /// Wraps to the first island after the last one.
    /// </summary>
    public void NextIsland()
    {
        m_CurrentLevel++;

        if (m_CurrentLevel >= m_Levels.Count)
        {
            m_CurrentLevel = 0;
        }

        SwitchIsland();
    }

    /// <summary>
    /// Rebuilds the island preview. It plays an explosion, destroys the old preview, adds or
    /// removes the kiddy pool, updates the lock overlay, stores the selection and spawns the
    /// miniature.
    /// </summary>
    private void SwitchIsland()
    {
        if (m_Explosion != null)
        {
            Instantiate(m_Explosion, m_PlaneTargetPosition.transform.position, m_Explosion.transform.rotation);
        }

        if (m_SpawnedPlane != null)
        {
            Destroy(m_SpawnedPlane);
        }

        if (m_KiddyPool != null)
        {
            if (m_Levels[m_CurrentLevel].m_IsWaterLevel == true)
            {
                // The pool is spawned only if it is missing, so moving between water levels keeps
                // the same instance.
                if (m_SpawnedPool == null)
                {
                    m_SpawnedPool = Instantiate(m_KiddyPool, m_KiddyPoolLocation.transform.position, m_KiddyPoolLocation.transform.rotation) as GameObject;
                }
            }
            else
            {
                if (m_SpawnedPool != null)
                {
                    Destroy(m_SpawnedPool);
                    m_SpawnedPool = null;
                }
            }
        }

        // A price of 0 counts as unlocked for the overlay, matching SwitchPlane.
        if (m_Levels[m_CurrentLevel].m_Price == 0 || DataManager.Instance.PlayerData.IsLevelUnlocked(m_Levels[m_CurrentLevel].m_SaveDesignator) == true)
        {
            if (m_LevelUnlocked != null)
            {
                m_LevelUnlocked.SetActive(false);
            }
        }
        else
        {
            if (m_LevelUnlocked != null)
            {
                m_LevelUnlocked.SetActive(true);
            }

            if (m_LevelPrice != null)
            {
                m_LevelPrice.text = m_Levels[m_CurrentLevel].m_Price.ToString();
            }

            if (m_LevelPriceDesc != null)
            {
                if (DataManager.Instance.PlayerData.CanAfford(m_Levels[m_CurrentLevel].m_Price) == true)
                {
                    m_LevelPriceDesc.text = "Purchase Level For:";
                }
                else
                {
                    m_LevelPriceDesc.text = "Required Before Purchase:";
                }
            }
        }

        DataManager.Instance.PlayerData.SetSelectedLevel(m_Levels[m_CurrentLevel].m_SaveDesignator);

        if (m_Levels[m_CurrentLevel].m_LevelMiniturePrefab != null)
        {
            // The miniature spawns one unit above the target with gravity enabled, so its
            // rigidbody drops it into place.
            m_SpawnedPlane = Instantiate(m_Levels[m_CurrentLevel].m_LevelMiniturePrefab, m_PlaneTargetPosition.transform.position + (Vector3.up * 1.0f), m_PlaneTargetPosition.transform.rotation) as GameObject;

            Rigidbody rigid = m_SpawnedPlane.GetComponent<Rigidbody>();

            if (rigid != null)
            {
                rigid.useGravity = true;
            }
        }

        if (m_LevelName != null)
        {
            m_LevelName.text = m_Levels[m_CurrentLevel].m_LevelName;
        }
    }

    /// <summary>
    /// Shows the credits canvas, hiding the plane and island canvases, and sets the state to
    /// Credits. Update has no key handling for that state.
    /// </summary>
    public void SwitchTo_Credits()
    {
        if (m_PlaneCanvas != null)
        {
            m_PlaneCanvas.SetActive(false);
        }

        if (m_IslandCanvas != null)
        {
            m_IslandCanvas.SetActive(false);
        }

        if (m_CreditsCanvas != null)
        {
            m_CreditsCanvas.SetActive(true);
        }

        m_CurrentState = eMenuState.Credits;
        SwitchCredits();
    }

    private void SwitchCredits()
    {

    }

    /// <summary>
    /// Starts the hold that Update times; holding for m_DevOpenTime seconds (5 by default) opens
    /// the dev screen.
    /// </summary>
    public void DevStartHold()
    {
        m_DevIsHolding = true;
    }

    /// <summary>
    /// Releasing before the time is up resets the timer, so the next hold starts again from zero.
    /// </summary>
    public void DevStopHold()
    {
        m_DevIsHolding = false;
        m_DevTimer = 0.0f;
    }

    private void OpenDevMode()
    {
        DevStopHold();

        if (m_DevScreen != null)
        {
            m_DevScreen.SetActive(true);
        }
    }

    public void CloseDevMode()
    {
        if (m_DevScreen != null)
        {
            m_DevScreen.SetActive(false);
        }
    }

    /// <summary>
    /// Passes the amount straight to player data without saving here.
    /// </summary>
    public void AddMoney(int a_Amount)
    {
        DataManager.Instance.PlayerData.AddMoney(a_Amount);
    }

	/// <summary>
	/// Resets player data and reloads the active scene by build index, which runs Start again
	/// against the reset data.
	/// </summary>
	public void ResetGame()
	{
        DataManager.Instance.PlayerData.Reset();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

    /// <summary>
    /// Finds a Reporter in the scene and shows it only if it is hidden. Without one, the call does
    /// nothing.
    /// </summary>
    public void ShowConsole()
    {
        Reporter reporter = FindObjectOfType<Reporter>();

        if (reporter != null)
        {
            if (reporter.IsShown == false)
            {
                reporter.doShow();
            }
        }
    }
}
