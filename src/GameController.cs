/*
 * Sets up the player plane at scene start and tracks objectives, score and game over. Static
 * fields hold the chosen ship, upgrades and weapon names across scene loads. Start either builds
 * that loadout from Resources at the Spawn point or adopts a PlayerController already in the
 * scene. Entities register Main objectives through the static AddObjective and report deaths
 * through KilledEntity. FixedUpdate ends the game once, when the player is gone or no objectives
 * remain, and OnDestroy clears the per-level statics.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Null means no ship was chosen, so Start keeps the scene's own player. Otherwise this is a
    /// path under Resources/Planes.
    /// </summary>
    public static string m_PlayerShip;
    public static float m_PlayerSpeed;
    public static float m_PlayerManu;

    public static string m_PlayerGun;
    public static string m_PlayerBomb;
    public static string m_PlayerSpecial;

    /// <summary>
    /// FixedUpdate treats this being null as player death, including when it refers to a destroyed
    /// player object.
    /// </summary>
    public static PlayerController m_PlayerController;

    public static GameController Instance = null;
    /// <summary>
    /// Static so that AddObjective works without an instance. Only Main objectives change these
    /// counts.
    /// </summary>
    private static int m_ObjectivesTotal;
    private static int m_ObjectivesRemaining;

    private bool m_TriggeredGameOver;

	/// <summary>
	/// Inspector copies of the static counters, refreshed every Update.
	/// </summary>
	[ShowOnly]
	public int m_DEBUGObjectivesTotal;
	[ShowOnly]
	public int m_DEBUGObjectivesRemaining;

	public bool m_IsEndless;
	[ShowOnly]
    public float m_Score;
    private UI_InGame m_GameUI;

	// Use this for initialization
	void Start ()
    {
        Instance = this;
        GameObject spawn = GameObject.FindGameObjectWithTag("Spawn");
        m_GameUI = FindObjectOfType<UI_InGame>();

        // Falls back to this controller's own transform when no object is tagged Spawn.
        if (spawn == null)
            spawn = gameObject;

        if (m_PlayerShip != null)
        {
            PlayerController currentPlayer = FindObjectOfType<PlayerController>();

            if (currentPlayer)
            {
                // Removes the player already in the scene so only the loaded ship remains. Destroy
                // takes effect at the end of the frame.
                Destroy(currentPlayer.gameObject);
            }

            GameObject newPlayer = Instantiate(Resources.Load("Planes/" + m_PlayerShip), spawn.transform.position, spawn.transform.rotation) as GameObject;

            PlaneWheel[] wheels = newPlayer.GetComponentsInChildren<PlaneWheel>();

            foreach (PlaneWheel wheel in wheels)
            {
                // Wheels are stripped from the player plane in both branches of Start.
                Destroy(wheel.gameObject);
            }

            CameraController camera = FindObjectOfType<CameraController>();

            if (camera != null)
            {
                camera.m_FollowTarget = newPlayer;
            }

            PlayerController controllingPlayer = newPlayer.GetComponent<PlayerController>();

            if (controllingPlayer != null)
            {
                m_PlayerController = controllingPlayer;
            }

            // Upgrades are applied before weapons are attached, and UpdateSettings runs last, once
            // the whole loadout is in place.
            controllingPlayer.AddSpeedUpgrade(m_PlayerSpeed);
            controllingPlayer.AddManuUpgrade(m_PlayerManu);

            if (!string.IsNullOrEmpty(m_PlayerGun))
            {
                Object gunObject = Resources.Load("Guns/" + m_PlayerGun);

                if (gunObject != null)
                {
                    // Each locator is replaced by a gun instance, parented to the locator's parent
                    // with the locator's local position and rotation; the locator is then
                    // destroyed. An empty name or a missing resource leaves the locators in place.
                    GunLocator[] gunLocators = m_PlayerController.GetComponentsInChildren<GunLocator>();

                    foreach (GunLocator locator in gunLocators)
                    {
                        GameObject gun = Instantiate(gunObject) as GameObject;
                        gun.transform.parent = locator.transform.parent;
                        gun.transform.localPosition = locator.transform.localPosition;
                        gun.transform.localRotation = locator.transform.localRotation;

                        Destroy(locator.gameObject);
                    }
                }
            }

            // Bombs and specials use the same locator swap, loading from Resources/Bombs and
            // Resources/Specials.
            if (!string.IsNullOrEmpty(m_PlayerBomb))
            {
                Object bombObject = Resources.Load("Bombs/" + m_PlayerBomb);

                if (bombObject != null)
                {
                    BombDoorLocator[] bombDoorLocators = m_PlayerController.GetComponentsInChildren<BombDoorLocator>();

                    foreach (BombDoorLocator locator in bombDoorLocators)
                    {
                        GameObject bomb = Instantiate(bombObject) as GameObject;
                        bomb.transform.parent = locator.transform.parent;
                        bomb.transform.localPosition = locator.transform.localPosition;
                       bomb.transform.localRotation = locator.transform.localRotation;

                        Destroy(locator.gameObject);
                    }
                }
            }

            if (!string.IsNullOrEmpty(m_PlayerSpecial))
            {
                Object specialObject = Resources.Load("Specials/" + m_PlayerSpecial);

                if (specialObject != null)
                {
                    SpecialLocator[] specialLocators = m_PlayerController.GetComponentsInChildren<SpecialLocator>();

                    foreach (SpecialLocator locator in specialLocators)
                    {
                        GameObject special = Instantiate(specialObject) as GameObject;
                        special.transform.parent = locator.transform.parent;
                        special.transform.localPosition = locator.transform.localPosition;
                        special.transform.localRotation = locator.transform.localRotation;

                        Destroy(locator.gameObject);
                    }
                }
            }

            m_PlayerController.UpdateSettings();
        }
        else
        {
            PlayerController currentPlayer = FindObjectOfType<PlayerController>();

            if (currentPlayer != null)
            {
                m_PlayerController = currentPlayer;
                m_PlayerController.UpdateSettings();

                CameraController camera = FindObjectOfType<CameraController>();

                if (camera != null)
                {
                    camera.m_FollowTarget = currentPlayer.gameObject;
                }

                PlaneWheel[] wheels = m_PlayerController.gameObject.GetComponentsInChildren<PlaneWheel>();

                foreach (PlaneWheel wheel in wheels)
                {
                    Destroy(wheel.gameObject);
                }
            }
        }
	}

    void OnDestroy()
    {
        // Resets per-level state so the next GameController counts from zero. The loadout statics
        // are kept.
        m_PlayerController = null;
        m_ObjectivesRemaining = 0;
        m_ObjectivesTotal = 0;
        Instance = null;
    }

    void Update()
    {
        m_DEBUGObjectivesTotal = m_ObjectivesTotal;
        m_DEBUGObjectivesRemaining = m_ObjectivesRemaining;
    }

    void FixedUpdate()
    {
        // m_TriggeredGameOver makes game over fire only once. Nothing is triggered when there is
        // no in-game UI.
        if (!m_TriggeredGameOver && m_GameUI != null)
        {
            if (m_PlayerController == null)
            {
                m_TriggeredGameOver = true;
                m_GameUI.TriggerGameOver(eGameOverCondition.PlayerDeath);
                return;
            }

            // A level with no Main entities starts at zero remaining, so it completes on the first
            // fixed step unless it is endless.
            if (m_ObjectivesRemaining == 0 && !m_IsEndless)
            {
                m_TriggeredGameOver = true;
                m_GameUI.TriggerGameOver(eGameOverCondition.LevelComplete);
                return;
            }
        }
    }

    public void KilledEntity(eObjectiveType a_ObjectiveType)
    {
        // Deaths of non-Main entities leave the counters unchanged; they only add score through
        // AddScore.
        if (a_ObjectiveType == eObjectiveType.Main)
        {
            m_ObjectivesRemaining--;
        }
    }

    public void AddScore(float a_Score)
    {
        m_Score += a_Score;
    }

    public static void AddObjective(eObjectiveType a_ObjectiveType)
    {
        if (a_ObjectiveType == eObjectiveType.Main)
        {
            m_ObjectivesTotal++;
            m_ObjectivesRemaining++;
        }
    }

    public float Score { get { return m_Score; } }
    public static int ObjectivesTotal { get { return m_ObjectivesTotal; } }
    public static int ObjectivesRemaining { get { return m_ObjectivesRemaining; } }
}
