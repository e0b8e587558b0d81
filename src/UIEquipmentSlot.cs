using UnityEngine;

/// <summary>
/// This script is an example of how one might implement the drag & drop item script.
/// In the case of the equipment script, it will potentially hold 1 item.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	// Get the item that this slot is supposed to show
	protected override InvGameItem observedItem
	{
		// Shows nothing when no equipment is assigned.
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	// Convenience function that picks an item from the slot and also clears its
	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the offered item is handed straight back, so nothing is stored.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
