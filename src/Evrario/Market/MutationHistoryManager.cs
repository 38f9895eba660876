using Core.Utils;

namespace Evrario.Market
{
    /// <summary>
    /// Changes the player's inventory, one transaction at a time.
    /// </summary>
    public class MutationHistoryManager : MonoSingleton<MutationHistoryManager>
    {
        public void DoInventoryTransaction(string itemCode, int quantity)
        {
            MonoSingleton<InventoryItemManager>.Instance.ChangeQuantity(itemCode, quantity);
        }
    }
}
