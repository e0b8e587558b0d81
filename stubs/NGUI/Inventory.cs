// Small working replacement for NGUI's inventory sample classes, written from their callers in
// src/: item definitions and databases, items made from them, equipment and storage.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem {
	public enum Slot {
		None,
		Weapon,
		Shield,
		Head,
		Body
	}

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
	/// <summary>
	/// The prefab put at the attachment point of the slot while the item is equipped.
	/// </summary>
	public GameObject attachment;
}

public class InvGameItem {
	public enum Quality {
		Broken,
		Cursed,
		Damaged,
		Worn,
		Sturdy,
		Polished,
		Improved,
		Crafted,
		Superior,
		Enchanted,
		Epic,
		Legendary
	}

	public readonly int id;
	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem) {
		this.id = id;
		this.baseItem = baseItem;
	}

	public string name {
		get { return baseItem.name; }
	}
}

/// <summary>
/// Item definitions; every database of the scene is in the static list.
/// </summary>
public class InvDatabase : MonoBehaviour {
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void Awake() {
		list.Add(this);
	}

	void OnDestroy() {
		list.Remove(this);
	}

	public static InvBaseItem FindByID(int id) {
		foreach (InvDatabase database in list) {
			foreach (InvBaseItem item in database.items) {
				if (item.id == id) return item;
			}
		}
		return null;
	}
}

/// <summary>
/// One item a slot; an equipped item's prefab sits at the attachment points of its slot.
/// </summary>
public class InvEquipment : MonoBehaviour {
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) {
		return Replace(item.baseItem.slot, item);
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) {
		InvGameItem item;
		items.TryGetValue(slot, out item);
		return item;
	}

	/// <summary>
	/// Puts the item (or null) in the slot and gives back what was there.
	/// </summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
		InvGameItem previous = GetItem(slot);
		items[slot] = item;
		foreach (InvAttachmentPoint point in gameObject.GetComponentsInChildren<InvAttachmentPoint>()) {
			if (point.slot == slot) point.Attach(item != null ? item.baseItem.attachment : null);
		}
		return previous;
	}
}

public class UIItemStorage : MonoBehaviour {
	readonly List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int index) {
		return index < items.Count ? items[index] : null;
	}

	public InvGameItem Replace(int index, InvGameItem item) {
		while (items.Count <= index) items.Add(null);
		InvGameItem previous = items[index];
		items[index] = item;
		return previous;
	}
}

/// <summary>
/// A click swaps the item held in hand with the slot's; the label shows the slot's item.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour {
	public static InvGameItem heldItem;
	public UILabel label;
	InvGameItem mShown;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() {
		heldItem = Replace(heldItem);
	}

	void Update() {
		InvGameItem item = observedItem;
		if (label != null && item != mShown) {
			mShown = item;
			label.text = item != null ? item.name : string.Empty;
		}
	}
}
