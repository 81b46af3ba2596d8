/*
 * Drives the in-game HUD, pause and game-over panels as a three-state machine. Button press and
 * release handlers set flags, and while in the InGame state Update turns them into calls on the
 * static player controller each frame. Update also resizes the health bar when health changes.
 * Pause, unpause, restart and quit adjust Time.timeScale and mixer volumes, and TriggerGameOver
 * shows the final score and adds it to the saved money. The music mute state is read from the
 * mixer's MusicVolume, with exactly -80 treated as muted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;

public class UI_InGame : MonoBehaviour {
	public enum eUIState {
		InGame,
		Paused,
		GameOver,
	}

	public GameObject m_InGameUI;
	public GameObject m_PauseMenuUI;
	public GameObject m_GameOverUI;

	[Space]
	public RectTransform m_HealthBar;

    [Space]
	public RectTransform m_GunButton;
	public RectTransform m_BombButton;

	[Space]
	public GameObject m_MusicMutedUI;
	public GameObject m_MusicUnmutedUI;

	[Space]
	public Text m_ScoreUI;

    [Space]
    public AudioMixer m_AudioMixer;

	[ShowOnly]
	[Space]
	public bool m_IsRotatingUp;
	[ShowOnly]
	public bool m_IsRotatingDown;
	[ShowOnly]
	public bool m_IsDroppingBomb;
    [ShowOnly]
    public bool m_IsShootingGun;

	[ShowOnly]
	public eUIState m_UIState;

	private float m_HealthBarWidth;
	private float m_HealthLast;

	// Use this for initialization
	void Start () {
		if (m_InGameUI != null) {
			m_InGameUI.SetActive(true);
		}

		if (m_PauseMenuUI != null) {
			m_PauseMenuUI.SetActive(false);
		}

		if (m_GameOverUI != null) {
			m_GameOverUI.SetActive(false);
		}

		if (m_HealthBar != null) {
			// The starting width is taken as the full-health width that later sizes scale from.
			m_HealthBarWidth = m_HealthBar.sizeDelta.x;
		}

        float currentVolume;
        m_AudioMixer.GetFloat("MusicVolume", out currentVolume);

        // The mute icons follow the mixer value exactly, and any other volume shows the unmuted
        // icon.
        if (currentVolume == -80.0f) {
            if (m_MusicUnmutedUI != null) {
                m_MusicUnmutedUI.SetActive(false);
            }

            if (m_MusicMutedUI != null) {
                m_MusicMutedUI.SetActive(true);
            }
        } else {
            if (m_MusicUnmutedUI != null) {
                m_MusicUnmutedUI.SetActive(true);
            }

            if (m_MusicMutedUI != null) {
                m_MusicMutedUI.SetActive(false);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
		// Paused and GameOver do nothing here, so held flags have no effect outside InGame.
		switch (m_UIState) {
			case eUIState.InGame: {
					if (GameController.m_PlayerController != null) {
						// No input is forwarded while the player is flipping.
						if (!GameController.m_PlayerController.IsFlipping) {
							if (m_IsRotatingUp) {
								GameController.m_PlayerController.RotateDown();
							}

							if (m_IsRotatingDown) {
								GameController.m_PlayerController.RotateUp();
							}

							if (m_IsDroppingBomb) {
								GameController.m_PlayerController.DropBomb();
							}

                            if (m_IsShootingGun) {
                                GameController.m_PlayerController.ShootGun();
                            }

							// SetKeyDown is called only when the held state changes, which keeps
							// it true while either rotate button is held.
							if (GameController.m_PlayerController.IsKeyDown) {
								if (!m_IsRotatingDown && !m_IsRotatingUp) {
									GameController.m_PlayerController.SetKeyDown(false);
								}
							} else {
								if (m_IsRotatingDown || m_IsRotatingUp) {
									GameController.m_PlayerController.SetKeyDown(true);
								}
							}
						}

						// The bar is resized only when health changes; for example, 50 of 100
						// health with a 200-wide bar gives a width of 100.
						if (m_HealthLast != GameController.m_PlayerController.Health) {
							m_HealthLast = GameController.m_PlayerController.Health;

							if (m_HealthBar != null) {
								m_HealthBar.sizeDelta = new Vector2((m_HealthLast / GameController.m_PlayerController.MaxHealth) * m_HealthBarWidth, m_HealthBar.sizeDelta.y);
							}
						}
                    } else {
						// With no player controller, the bar is emptied once.
						if (m_HealthLast != 0.0f) {
							m_HealthLast = 0.0f;

							if (m_HealthBar != null) {
								m_HealthBar.sizeDelta = new Vector2(0.0f, m_HealthBar.sizeDelta.y);
							}
						}
					}
					break;
				}
			case eUIState.Paused: {
					break;
				}
			case eUIState.GameOver: {
					break;
				}
		}
	}

    /// <summary>
    /// Gun hides the bomb button and moves the gun button into the bomb's slot, Bomb hides the gun
    /// button, and GunBomb leaves both as they are.
    /// </summary>
    public void SetAttackButtons(eUIButtons a_Buttons) {
        switch (a_Buttons) {
            case eUIButtons.None: {
                    if (m_GunButton != null) {
                        m_GunButton.gameObject.SetActive(false);
                    }

                    if (m_BombButton != null) {
                        m_BombButton.gameObject.SetActive(false);
                    }

                    break;
                }
            case eUIButtons.Gun: {
                    if (m_BombButton != null) {
                        m_BombButton.gameObject.SetActive(false);

                        if (m_GunButton != null) {
                            m_GunButton.anchoredPosition = m_BombButton.anchoredPosition;
                        }
                    }

                    break;
                }
            case eUIButtons.Bomb: {
                    if (m_GunButton != null) {
                        m_GunButton.gameObject.SetActive(false);
                    }

                    break;
                }
            case eUIButtons.GunBomb: {
                    break;
                }
        }
    }

	/// <summary>
	/// These are paired pointer handlers: each ...Down sets a held flag, the matching ...Up clears
	/// it, and Update acts on the flags every frame.
	/// </summary>
	public void RotateUpUp() {
		m_IsRotatingUp = false;
	}

	public void RotateUpDown() {
		m_IsRotatingUp = true;
	}

	public void RotateDownUp() {
		m_IsRotatingDown = false;
	}

	public void RotateDownDown() {
		m_IsRotatingDown = true;
	}

	public void DropBombUp() {
		m_IsDroppingBomb = false;
	}

	public void DropBombDown() {
		m_IsDroppingBomb = true;
	}

    public void ShootGunUp() {
        m_IsShootingGun = false;
    }

    public void ShootGunDown() {
        m_IsShootingGun = true;
    }

	/// <summary>
	/// This slider callback passes the throttle value to the player controller when one exists.
	/// </summary>
	public void OnValueChanged(float val) {
        Debug.Log(val);
        if (GameController.m_PlayerController != null) {
			GameController.m_PlayerController.SetThrottle(val);
		}
	}

	public void PauseGame() {
		m_UIState = eUIState.Paused;
		// A time scale of zero halts deltaTime-based movement and physics while the pause menu is
		// up, and sound effects are silenced through the mixer.
		Time.timeScale = 0.0f;

		if (m_PauseMenuUI != null) {
			m_PauseMenuUI.SetActive(true);
		}

		if (m_InGameUI != null) {
			m_InGameUI.SetActive(false);
		}

        m_AudioMixer.SetFloat("SoundEffectsVolume", -80.0f);
	}

	public void UnpauseGame() {
		m_UIState = eUIState.InGame;
		Time.timeScale = 1.0f;


		if (m_PauseMenuUI != null) {
			m_PauseMenuUI.SetActive(false);
		}

		if (m_InGameUI != null) {
			m_InGameUI.SetActive(true);
		}

        m_AudioMixer.SetFloat("SoundEffectsVolume", 0.0f);
    }

	public void RestartGame() {
		// Time.timeScale is global and survives scene loads, so it is reset before the current
		// scene is reloaded.
		Time.timeScale = 1.0f;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

	public void ToggleMusicMute() {
        if (m_AudioMixer != null) {
            float currentVolume;
            m_AudioMixer.GetFloat("MusicVolume", out currentVolume);

            // This toggles the mixer between 0 and -80; any other stored volume counts as unmuted
            // and goes to -80.
            if (currentVolume == -80.0f) {
                m_AudioMixer.SetFloat("MusicVolume", 0.0f);

                if (m_MusicUnmutedUI != null) {
                    m_MusicUnmutedUI.SetActive(true);
                }

                if (m_MusicMutedUI != null) {
                    m_MusicMutedUI.SetActive(false);
                }
            } else {
                m_AudioMixer.SetFloat("MusicVolume", -80.0f);

                if (m_MusicUnmutedUI != null) {
                    m_MusicUnmutedUI.SetActive(false);
                }

                if (m_MusicMutedUI != null) {
                    m_MusicMutedUI.SetActive(true);
                }
            }
        }
	}

	public void TriggerGameOver(eGameOverCondition a_EndCondition) {
		if (m_InGameUI != null) {
			m_InGameUI.SetActive(false);
		}

		if (m_GameOverUI != null) {
			m_GameOverUI.SetActive(true);
		}

		m_UIState = eUIState.GameOver;

		if (GameController.Instance != null) {
			if (m_ScoreUI != null) {
				string targetNum = GameController.Instance.Score.ToString();
				string targetString = targetNum;

				// Commas are inserted from the right so earlier positions stay valid: 1234567 gets
				// a comma at 4, then at 1, giving 1,234,567.
				for (int i = targetNum.Length - 3; i > 0; i -= 3) {
					targetString = targetString.Insert(i, ",");
				}

				m_ScoreUI.text = targetString;
			}

			if (DataManager.Instance != null) {
				// The score is added to the saved money, which is written out straight away.
				DataManager.Instance.PlayerData.AddMoney((int)GameController.Instance.Score);
				DataManager.Instance.PlayerData.SavePlayerData();
			}
		}
	}

	public void QuitGame() {
		Time.timeScale = 1.0f;

        // The target level name is set in a static field before switching to the loading scene.
        LoadingScreen.m_LevelName = "Mainmenuy";
        SceneManager.LoadScene("LoadingScreen");
    }
}
