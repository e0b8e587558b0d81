using UnityEngine;

/// <summary>
/// This script is an example of how one might implement the drag & drop item script.
/// In the case of the storage script, it will potentially hold multiple items, and so a slot index is used.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	// Get the item that this slot is supposed to show
	protected override InvGameItem observedItem
	{
		// slot indexes into storage. Shows nothing when storage is unassigned.
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	// Convenience function that picks an item from the slot and also clears its
	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the offered item is handed straight back unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
