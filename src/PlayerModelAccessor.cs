/*
 * Inventory asset describing a playable character: the model prefab to spawn, whether it flies,
 * and the sound pools used for turning and falling.
 */
using Core.Audio;
using UnityEngine;

[CreateAssetMenu(menuName = "Inventory/PlayerModel")]
public class PlayerModelAccessor : InventoryItemAccessor {
	#region Member Variables

	//Set in inspector
	public PlayerModel playerModel;
	public bool isFlyer;

	public AudioClipReference[] nonVocalTurningSounds;
	public AudioClipReference[] turningSounds;
	public AudioClipReference[] fallingSounds;

	#endregion
}
