/*
 * Configures one player-model inventory cell and handles presses on it. Config treats the item as
 * unlocked when the player owns at least one, or when its accessor is flagged as default. It then
 * shows the normal image or a locked image. An item that is not unlocked and belongs to the
 * retention giveaway group shows a silhouette and a free badge instead. OnPressed reuses the item
 * and accessor stored by Config, so Config must run first.
 */
using UnityEngine;
using UnityEngine.Events;using UnityEngine.UI;
using Core.Audio;
using EvrarioObjects;
using Core.Utils;
using Core.Events;
using UI;
using UI.Popups;

public class PlankInventoryItemCell : InventoryItemCellBase
{


    private PlayerModelAccessor m_accessor;

    [SerializeField]
    private Image m_lockedImage;

    [SerializeField]
    private Image m_freeCellSilouhetteImage;

    [SerializeField]
    private GameObject m_freeForRetentionObject;

    private bool m_unLocked;

    private InventoryItem m_invItem;


    public override void Config(InventoryItem item, bool watchVideoToEquip = false){
        m_invItem = item;
        m_accessor = MonoSingleton<InventoryItemThemeManager>.Instance.GetItemInformation(item.clientID) as PlayerModelAccessor;
        m_unLocked = MonoSingleton<InventoryItemManager>.Instance.GetPlayerInventoryQuantityOfInventoryItem(item) >= 1;

        // The badge is cleared first, so it only shows when the retention check below passes.
        m_freeForRetentionObject.SetActive(false);


        // if the item is not unlocked, but it was one of those first 3 characters
        // in legacy, (pre cms), we should default unlock it, because that's how
        // users think the game works
        if (!m_unLocked && m_accessor.isDefault)
        {
            m_unLocked = true;
        }


        base.Config(item, watchVideoToEquip);
        // The locked image takes the accessor's display sprite. m_image and m_lockedImage are
        // toggled opposite each other by m_unLocked.
        m_lockedImage.sprite = m_accessor.displayImage;
        m_image.gameObject.SetActive(m_unLocked);
        m_lockedImage.gameObject.SetActive(!m_unLocked);


        m_freeCellSilouhetteImage.sprite = m_accessor.displayImage;
        m_freeCellSilouhetteImage.gameObject.SetActive(false);

        if(!m_unLocked){
            var gameSettings = PlankGameSettingsManager.Instance.GetGameSettings();

           
            // For example, an item whose groupId equals retentionGiveAwayGroupName and whose owned
            // quantity is 0 replaces the locked image with the silhouette and the free badge.
            if(item.groupId == gameSettings.customisationSettings.retentionGiveAwayGroupName && MonoSingleton<InventoryItemManager>.Instance.GetPlayerInventoryQuantityOfInventoryItem(item) == 0){
                m_freeForRetentionObject.SetActive(true);
                m_lockedImage.gameObject.SetActive(false);
                m_freeCellSilouhetteImage.gameObject.SetActive(true);
            }

        }

    }


    public void OnPressed(){
        // Presses are ignored while the customise screen is transitioning.
        if(!MonoCategoryCustomiseScreen.s_isTransitioning){

            OnCellPressed();
            MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.INVENTORY_ITEM_SELECTED, (int)AudioBus.VO);
            // The second argument tells listeners that the item is locked. Only an unlocked item
            // also raises the equipped event.
            GameEvents.SendSelectedItemEvent(m_accessor, !m_unLocked);
            if(m_unLocked)
                UIEvents.SendItemEquipped();

            var gameSettings = PlankGameSettingsManager.Instance.GetGameSettings();

           
            // This check uses the real owned quantity, not m_unLocked. A default-unlocked item in
            // the retention group with zero quantity therefore still opens the popup.
            if(m_invItem.groupId == gameSettings.customisationSettings.retentionGiveAwayGroupName && MonoSingleton<InventoryItemManager>.Instance.GetPlayerInventoryQuantityOfInventoryItem(m_invItem) == 0){
                PopupBase.ShowPopup<PopupRetentionItemLocked>("Prefabs/Popups/RetentionItemLockedPopup").Init(m_invItem);
            }
        }

    }
}
