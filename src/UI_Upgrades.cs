/*
 * Builds the per-plane upgrade shop at runtime and reacts to clicks on it. AddItem creates each
 * entry under its category group: a background image carrying a UI_UpgradeItem, a hidden selection
 * frame and, while the entry still has a price, a dark band with the price text. It then records
 * the entry in that category's list. A click checks DataManager's player data for the
 * prerequisite, then selects the entry, opens the purchase confirmation with ProcessAction as its
 * callback, or opens a refusal popup. Selecting or buying calls DeselectOthers, so one entry per
 * category shows as selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UI_UpgradeItem : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Price passed to CanAfford and UnlockUpgrade; AddItem copies it from its value argument.
    /// </summary>
    public int      m_UpgradeCost;
    public UI_Upgrades.eItemType  m_UpgradeType;
    public Image    m_Background;
    public Sprite   m_Unlocked;
    public Sprite   m_Locked;
    /// <summary>
    /// Child frame whose active state marks this entry as selected; clicks on an entry whose frame
    /// is active are ignored.
    /// </summary>
    public GameObject m_Selection;
    public string   m_UpgradeID = string.Empty;
    /// <summary>
    /// ID that must already be unlocked before this entry can be selected or bought; the base
    /// entries use their own ID here, so they pass exactly when they themselves are unlocked.
    /// </summary>
    public string   m_PreviousUpgradeID = string.Empty;

    // these are controlled by the Upgrades class, so dont worry about these guys
    public GameObject   m_Overlay;
    /// <summary>
    /// Both exist only when AddItem gave the entry a price; otherwise they stay null.
    /// </summary>
    public GameObject   m_Text;
    
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // if the object is already selected, dont bother dopoing anything
        if(m_Selection.activeSelf)
        {
            return;
        }

        // Speed, Manu, Gun and Bomb share one purchase path; Special entries reach their own case
        // and do nothing.
        switch(m_UpgradeType)
        {
            case UI_Upgrades.eItemType.Speed:
            case UI_Upgrades.eItemType.Manu:
            case UI_Upgrades.eItemType.Gun:
            case UI_Upgrades.eItemType.Bomb:
            {
                //  work out which upgrade it is
                cPlayerData.eUpgradeType subType = cPlayerData.eUpgradeType.Speed;
                // Speed is the default, so only the other three need a case; for example, Manu
                // maps to Manuverability.
                switch(m_UpgradeType)
                {
                    case UI_Upgrades.eItemType.Manu:
                        subType = cPlayerData.eUpgradeType.Manuverability;
                        break;
                    case UI_Upgrades.eItemType.Gun:
                        subType = cPlayerData.eUpgradeType.Gun;
                        break;
                    case UI_Upgrades.eItemType.Bomb:
                        subType = cPlayerData.eUpgradeType.Bomb;
                        break;
                }

                // check if the previous upgrade is unlocked
                if(DataManager.Instance.PlayerData.IsUpgradeUnlocked(subType, UI_Upgrades.m_PlaneID, m_PreviousUpgradeID))
                {
                    // check if this upgrade is already unlocked
                    if(DataManager.Instance.PlayerData.IsUpgradeUnlocked(subType, UI_Upgrades.m_PlaneID, m_UpgradeID))
                    {
                        // The entry is already owned: store the choice in player data first, then
                        // show this frame and hide the other frames in the category.
                        DataManager.Instance.PlayerData.SelectUpgrade(subType, UI_Upgrades.m_PlaneID, m_UpgradeID);
                        m_Selection.SetActive(true);
                        UI_Upgrades.Instance.DeselectOthers(m_UpgradeType, m_UpgradeID);
                    }
                    // check if the player has enough points to unlock it
                    else if(DataManager.Instance.PlayerData.CanAfford(m_UpgradeCost))
                    {
                        // pop up the confirmation menu
                        UI_PopupController.Instance.SetCallback(ProcessAction);
                        // The callback is stored before the dialog opens so that a later
                        // RunCallback on the popup controller runs this entry's ProcessAction.
                        UI_PopupController.Instance.OpenPopup((int)UI_PopupController.ePopupType.Confirmation);
                    }
                    else
                    {
                        // pop up the no money up
                        UI_PopupController.Instance.OpenPopup((int)UI_PopupController.ePopupType.CantAfford);
                    }
                }
                else
                {
                    // pop up the cant do this popup
                    UI_PopupController.Instance.OpenPopup((int)UI_PopupController.ePopupType.Previous);
                }
                break;
            }

            case UI_Upgrades.eItemType.Special:
                // this currently does nothing
                break;
        }
    }

    /// <summary>
    /// Runs as the confirmation callback; the popup closes first, so it closes whether or not the
    /// purchase then succeeds.
    /// </summary>
    void ProcessAction()
    {
        // close the popup window
        UI_PopupController.Instance.ClosePopup();

        // work out which upgrade it is
        cPlayerData.eUpgradeType subType = cPlayerData.eUpgradeType.Speed;
        // This is the same category mapping as in OnPointerClick, and the two must stay in step.
        switch(m_UpgradeType)
        {
            case UI_Upgrades.eItemType.Manu:
                subType = cPlayerData.eUpgradeType.Manuverability;
                break;
            case UI_Upgrades.eItemType.Gun:
                subType = cPlayerData.eUpgradeType.Gun;
                break;
            case UI_Upgrades.eItemType.Bomb:
                subType = cPlayerData.eUpgradeType.Bomb;
                break;
        }

        // try to unlock this upgrade
        if(DataManager.Instance.PlayerData.UnlockUpgrade(subType, UI_Upgrades.m_PlaneID, m_UpgradeID, m_UpgradeCost))
        {
            // auto select the upgrade after unlocking it
            DataManager.Instance.PlayerData.SelectUpgrade(subType, UI_Upgrades.m_PlaneID, m_UpgradeID);

            // update this object
            m_Background.sprite = m_Unlocked;
            // Reached only when UnlockUpgrade reports success; otherwise the entry keeps its
            // locked look.
            m_Overlay.SetActive(false);
            m_Text.SetActive(false);
            m_Selection.SetActive(true);

            // deselect all other upgrades of same type
            UI_Upgrades.Instance.DeselectOthers(m_UpgradeType, m_UpgradeID);
        }
    }

    public void Deselect()
    {
        m_Selection.SetActive(false);
    }
}

public class UI_Upgrades : MonoBehaviour
{
    public enum eItemType
    {
        Speed = 0,
        Manu,
        Gun,
        Bomb,
        Special
    };

    /// <summary>
    /// Parent objects for each category's entries; Start stretches each one over its parent and
    /// gives it a transparent image.
    /// </summary>
    [Header("Menu Groups")]
    public GameObject m_Speed;
    public GameObject m_Manu;
    public GameObject m_Guns;
    public GameObject m_Bombs;
    public GameObject m_Special;

    [Header("Assets")]
    public Font m_Font;
    public Sprite m_Selection;

    /// <summary>
    /// Per-category records of the entries built by AddItem, read only by DeselectOthers to find
    /// sibling entries.
    /// </summary>
    private List<UI_UpgradeItem> m_SpeedItems;
    private List<UI_UpgradeItem> m_ManuItems;
    private List<UI_UpgradeItem> m_GunItems;
    private List<UI_UpgradeItem> m_BombItems;
    private List<UI_UpgradeItem> m_SpecialItems;

    public static UI_Upgrades Instance;
    /// <summary>
    /// The plane whose upgrades the shop shows; every player-data query here and in UI_UpgradeItem
    /// is keyed by it, so it should hold the current plane before entries are built or clicked.
    /// OnDestroy resets it to empty.
    /// </summary>
    public static string m_PlaneID = string.Empty;

    /// <summary>
    /// The lists are created here, so ResetUpgradesScreen or AddItem run before this Start would
    /// hit null lists.
    /// </summary>
    void Start()
    {
        Instance = this;

        // create the lists
        m_SpeedItems = new List<UI_UpgradeItem>();
        m_ManuItems = new List<UI_UpgradeItem>();
        m_GunItems = new List<UI_UpgradeItem>();
        m_BombItems = new List<UI_UpgradeItem>();
        m_SpecialItems = new List<UI_UpgradeItem>();

        // Each group gets a transparent Image at full size, which is a raycast target by default,
        // so pointer events over empty space in a group land on the group.
        AddRaycastTarget(m_Speed);
        AddRaycastTarget(m_Manu);
        AddRaycastTarget(m_Guns);
        AddRaycastTarget(m_Bombs);
        AddRaycastTarget(m_Special);
    }
	
    void OnDestroy()
    {
        m_PlaneID = string.Empty;
        Instance = null;
    }

    /// <summary>
    /// Tears down and rebuilds the four purchasable categories with only their base entry. Base
    /// entries have value 0, so they never get a price band or a locked sprite. The Special group
    /// and its list are not touched here.
    /// </summary>
    public void ResetUpgradesScreen()
    {
        // clear the lists
        m_SpeedItems.Clear();
        m_ManuItems.Clear();
        m_GunItems.Clear();
        m_BombItems.Clear();

        // clear all the objects
        for(int i = 0; i < m_Speed.transform.childCount; ++i)
        {
            // Destroy is deferred to the end of the frame, so childCount and the indices stay
            // stable while this loop runs.
            Destroy(m_Speed.transform.GetChild(i).gameObject);
        }
        for(int i = 0; i < m_Manu.transform.childCount; ++i)
        {
            Destroy(m_Manu.transform.GetChild(i).gameObject);
        }
        for(int i = 0; i < m_Guns.transform.childCount; ++i)
        {
            Destroy(m_Guns.transform.GetChild(i).gameObject);
        }
        for(int i = 0; i < m_Bombs.transform.childCount; ++i)
        {
            Destroy(m_Bombs.transform.GetChild(i).gameObject);
        }

        // add in the first upgrade
        AddItem(eItemType.Speed, "0", "0", "Speed1", 0, false);
        AddItem(eItemType.Manu, "0", "0", "Manuvuer1", 0, false);
        AddItem(eItemType.Gun, "None", "None", "NilGun", 0, false);
        AddItem(eItemType.Bomb, "None", "None", "NilBomb", 0, false);
    }

    /// <summary>
    /// Adds the image and stretches the rect over its parent: anchors at 0 and 1 with zero offsets
    /// give exactly the parent's bounds.
    /// </summary>
    void AddRaycastTarget(GameObject a_Object)
    {
        Image i = a_Object.AddComponent<Image>();
        i.color = Color.clear;

        RectTransform rt = a_Object.GetComponent<RectTransform>();
        rt.anchoredPosition3D = Vector3.zero;
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
    }

    /// <summary>
    /// a_Value is the price shown and charged, and it is ignored for entries already unlocked.
    /// a_IsSpecial only moves the price band and text toward the bottom of the entry.
    /// </summary>
    public void AddItem(eItemType a_ItemType, string a_UpgradeID, string a_PreviousUpgradeID, string a_Background, int a_Value = 0, bool a_IsSpecial = false)
    {
        // create the container object
        GameObject go = new GameObject("Item Container", typeof(RectTransform));
        // The container is parented with worldPositionStays false, so it keeps its local values
        // under the group.
        switch(a_ItemType)
        {
            case eItemType.Speed:
            {
                go.transform.SetParent(m_Speed.transform, false);
                break;
            }
            case eItemType.Manu:
            {
                go.transform.SetParent(m_Manu.transform, false);
                break;
            }
            case eItemType.Gun:
            {
                go.transform.SetParent(m_Guns.transform, false);
                break;
            }
            case eItemType.Bomb:
            {
                go.transform.SetParent(m_Bombs.transform, false);
                break;
            }
            case eItemType.Special:
            {
                go.transform.SetParent(m_Special.transform, false);
                break;
            }
        }
        
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // add in the background image
        GameObject bgImage = new GameObject("Background Image", typeof(RectTransform));
        // This SetParent keeps the world transform, so the local scale, rotation and position are
        // reset right after it.
        bgImage.transform.SetParent(go.transform);
        bgImage.transform.localScale = Vector3.one;
        bgImage.transform.localRotation = Quaternion.identity;
        bgImage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        bgImage.AddComponent<CanvasRenderer>();
        UnityEngine.UI.Image image = bgImage.AddComponent<UnityEngine.UI.Image>();
        // The click handler sits on the same object as the background Image, which is the object
        // that receives the pointer click.
        UI_UpgradeItem item = bgImage.AddComponent<UI_UpgradeItem>();
        item.m_UpgradeID = a_UpgradeID;
        item.m_PreviousUpgradeID = a_PreviousUpgradeID;
        item.m_UpgradeCost = a_Value;
        item.m_Background = image;
        // Sprites come from Resources under UI/, and the locked one adds a Grey suffix, so Speed1
        // loads UI/Speed1 and UI/Speed1Grey; Resources.Load returns null when no such asset
        // exists.
        item.m_Unlocked = Resources.Load<Sprite>("UI/" + a_Background);
        item.m_Locked = Resources.Load<Sprite>("UI/" + a_Background + "Grey");

        // add in the selection indicator
        GameObject selection = new GameObject("Selection", typeof(RectTransform));
        selection.transform.SetParent(bgImage.transform);
        selection.transform.localScale = Vector3.one;
        selection.transform.localRotation = Quaternion.identity;
        RectTransform selRect = selection.GetComponent<RectTransform>();
        selRect.anchoredPosition3D = Vector3.zero;
        selRect.anchorMin = Vector2.zero;
        selRect.anchorMax = Vector2.one;
        selRect.offsetMin = Vector3.zero;
        selRect.offsetMax = Vector3.zero;
        selection.AddComponent<CanvasRenderer>();
        UnityEngine.UI.Image selImage = selection.AddComponent<UnityEngine.UI.Image>();
        selImage.sprite = m_Selection;
        item.m_Selection = selection;
        selection.SetActive(false);

        // add this upgrade to it's type list
        switch(a_ItemType)
        {
            // Setting m_UpgradeType here tells the entry's click handling which category it
            // belongs to.
            case eItemType.Speed:
            {
                item.m_UpgradeType = eItemType.Speed;
                m_SpeedItems.Add(item);
                break;
            }
            case eItemType.Manu:
            {
                item.m_UpgradeType = eItemType.Manu;
                m_ManuItems.Add(item);
                break;
            }
            case eItemType.Gun:
            {
                item.m_UpgradeType = eItemType.Gun;
                m_GunItems.Add(item);
                break;
            }
            case eItemType.Bomb:
            {
                item.m_UpgradeType = eItemType.Bomb;
                m_BombItems.Add(item);
                break;
            }
            case eItemType.Special:
            {
                item.m_UpgradeType = eItemType.Special;
                m_SpecialItems.Add(item);
                break;
            }
        }

        // check if its unlocked already
        if(a_ItemType != eItemType.Special)
        {
            //  work out which upgrade it is
            cPlayerData.eUpgradeType subType = cPlayerData.eUpgradeType.Speed;
            switch(a_ItemType)
            {
                case eItemType.Manu:
                    subType = cPlayerData.eUpgradeType.Manuverability;
                    break;
                case eItemType.Gun:
                    subType = cPlayerData.eUpgradeType.Gun;
                    break;
                case eItemType.Bomb:
                    subType = cPlayerData.eUpgradeType.Bomb;
                    break;
            }

            // An owned entry has its price zeroed, so it gets no locked sprite and no price band,
            // and it shows its frame if player data has it selected. Example: a price of 500 not
            // yet owned gives the grey sprite and a 500 label, while owned gives neither.
            if(DataManager.Instance.PlayerData.IsUpgradeUnlocked(subType, m_PlaneID, a_UpgradeID))
            {
                a_Value = 0;
                
                if(DataManager.Instance.PlayerData.IsUpgradeSelected(subType, m_PlaneID, a_UpgradeID))
                {
                    item.m_Selection.SetActive(true);
                }
            }
            if(a_Value > 0)
            {
                item.m_Background.sprite = item.m_Locked;
            }
            else
            {
                item.m_Background.sprite = item.m_Unlocked;
            }
        }
        else
        {
            // Special entries skip player data and always use the unlocked sprite.
            item.m_Background.sprite = item.m_Unlocked;
        }

        // only add the overlay and cost as if the value is set
        if(a_Value > 0f)
        {
            // create an overlay sprite for the background
            GameObject overlaySprite = new GameObject("Overlay", typeof(RectTransform));
            // Dark band behind the price: black at 160/255 alpha across 35% to 65% of the height,
            // or the bottom 30% for special entries; it ignores raycasts so clicks reach the
            // background.
            overlaySprite.transform.SetParent(bgImage.transform);
            overlaySprite.transform.localScale = Vector3.one;
            overlaySprite.transform.localRotation = Quaternion.identity;
            item.m_Overlay = overlaySprite;
            selRect = overlaySprite.GetComponent<RectTransform>();
            selRect.anchoredPosition3D = Vector3.zero;
            selRect.anchorMin = a_IsSpecial ? new Vector2(0.0f, 0.0f) :  new Vector2(0.0f, 0.35f);
            selRect.anchorMax = a_IsSpecial ? new Vector2(1.0f, 0.3f) :  new Vector2(1.0f, 0.65f);
            selRect.offsetMin = Vector3.zero;
            selRect.offsetMax = Vector3.zero;
            overlaySprite.AddComponent<CanvasRenderer>();
            selImage = overlaySprite.AddComponent<UnityEngine.UI.Image>();
            selImage.raycastTarget = false;
            selImage.color = new Color(0.0f, 0.0f, 0.0f, 160.0f / 255.0f);

            // add in the text box for the price
            GameObject text = new GameObject("Text", typeof(RectTransform));
            // Price label; special entries anchor it at 15% of the height inside their bottom
            // band, and the overflow modes let the number run past the rect instead of wrapping or
            // clipping.
            text.transform.SetParent(bgImage.transform);
            text.transform.localScale = Vector3.one;
            text.transform.localRotation = Quaternion.identity;
            item.m_Text = text;
            selRect = text.GetComponent<RectTransform>();
            if(a_IsSpecial)
            {
                selRect.anchorMin = new Vector2(0.5f, 0.15f);
                selRect.anchorMax = new Vector2(0.5f, 0.15f);
            }
            selRect.anchoredPosition3D = Vector3.zero;
            text.AddComponent<CanvasRenderer>();
            Text textComp = text.AddComponent<Text>();
            textComp.raycastTarget = false;
            textComp.fontSize = 25;
            textComp.horizontalOverflow = HorizontalWrapMode.Overflow;
            textComp.verticalOverflow = VerticalWrapMode.Overflow;
            textComp.alignment = TextAnchor.MiddleCenter;
            textComp.text = a_Value.ToString();
            if(m_Font != null)
            {
                textComp.font = m_Font;
            }
        }
    }

    public void DeselectOthers(eItemType a_ItemType, string a_CurrentUpgradeID)
    {
        // Chooses the list by category, and any value past Bomb falls through to the Special list.
        // Entries are compared by ID string, so an entry that shares the current ID keeps its
        // frame. Example: selecting Gun "2" hides the frames of every other Gun entry.
        foreach(UI_UpgradeItem item in (a_ItemType == eItemType.Speed ? m_SpeedItems : (a_ItemType == eItemType.Manu ? m_ManuItems : (a_ItemType == eItemType.Gun ? m_GunItems : (a_ItemType == eItemType.Bomb ? m_BombItems : m_SpecialItems)))))
        {
            if(item.m_UpgradeID != a_CurrentUpgradeID)
            {
                item.Deselect();
            }
        }
    }
}
