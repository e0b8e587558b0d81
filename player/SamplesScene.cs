// The host's part for NGUI's sample components: builds a small scene in code, runs a few frames,
// clicks each clickable once and prints what each step did.
using System;
using System.Linq;
using UnityEngine;

public static class SamplesScene {
	/// <summary>
	/// Build fills these and Step reads them, so Run must call Build before any Step.
	/// </summary>
	static InvEquipment equipment;
	static UIItemStorage backpack;
	static Camera hud;

	public static void Build() {
		Engine.Clear();
		// heldItem is static and outlives Engine.Clear, so it is reset here so that a second build
		// starts with an empty hand.
		UIItemSlot.heldItem = null;
		// The database joins InvDatabase.list only in Awake, which comes with the first Frame, so
		// FindByID finds none of these items before then.
		InvDatabase database = new GameObject("ItemDatabase").AddComponent<InvDatabase>();
		database.items.Add(new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10, attachment = new GameObject("SwordModel") });
		database.items.Add(new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 5, maxItemLevel = 15, attachment = new GameObject("ShieldModel") });
		database.items.Add(new InvBaseItem { id = 3, name = "Helmet", slot = InvBaseItem.Slot.Head, minItemLevel = 1, maxItemLevel = 5, attachment = new GameObject("HelmetModel") });

		GameObject hero = new GameObject("Hero");
		equipment = hero.AddComponent<InvEquipment>();
		// Id 99 is in no database, so FindByID gives null for it.
		hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 2, 99 };
		Point(hero, "RightHand", InvBaseItem.Slot.Weapon, new Vector3(0.5f, 1, 0));
		Point(hero, "LeftHand", InvBaseItem.Slot.Shield, new Vector3(-0.5f, 1, 0));
		Point(hero, "Head", InvBaseItem.Slot.Head, new Vector3(0, 2, 0));
		new GameObject("RandomItemButton").AddComponent<EquipRandomItem>().equipment = equipment;

		UIEquipmentSlot equipmentSlot = new GameObject("EquipmentSlot").AddComponent<UIEquipmentSlot>();
		equipmentSlot.equipment = equipment;
		equipmentSlot.slot = InvBaseItem.Slot.Weapon;
		equipmentSlot.label = equipmentSlot.gameObject.AddComponent<UILabel>();
		backpack = new GameObject("Backpack").AddComponent<UIItemStorage>();
		UIStorageSlot storageSlot = new GameObject("StorageSlot").AddComponent<UIStorageSlot>();
		storageSlot.storage = backpack;
		storageSlot.label = storageSlot.gameObject.AddComponent<UILabel>();

		// Made before the HUD camera, so the stub's Camera.main, the first object with a Camera,
		// is this one.
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		hud = new GameObject("HUD Camera").AddComponent<Camera>();
		UIViewport viewport = hud.gameObject.AddComponent<UIViewport>();
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.position = new Vector3(-3, 2, 0);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.position = new Vector3(1, -1, 0);
	}

	public static void Run() {
		Build();
		Step("three frames: EquipItems equips the hero", null);
		Step("click RandomItemButton: EquipRandomItem equips a random item", "RandomItemButton");
		Step("click EquipmentSlot: the hero's weapon goes into hand", "EquipmentSlot");
		Step("click StorageSlot: the item in hand goes into the backpack", "StorageSlot");
		// Found before hiding, since Find skips inactive objects.
		GameObject.Find("TopLeft").SetActive(false);
		Step("TopLeft hidden: UIViewport turns the HUD camera off", null);
	}

	/// <summary>
	/// Setting parent first keeps the new point at the world origin; localPosition then counts from
	/// Hero, so RightHand sits at (0.5, 1, 0) plus Hero's position.
	/// </summary>
	static void Point(GameObject owner, string name, InvBaseItem.Slot slot, Vector3 place) {
		GameObject point = new GameObject(name);
		point.transform.parent = owner.transform;
		point.transform.localPosition = place;
		point.AddComponent<InvAttachmentPoint>().slot = slot;
	}

	/// <summary>
	/// The click is queued and handled in the first of the three 0.02 s frames, after that frame's
	/// Awake and Start, and only by behaviours that have started and are on; on the first step
	/// those frames also wake the whole scene.
	/// </summary>
	static void Step(string what, string click) {
		Console.WriteLine("-- " + what);
		if (click != null) Engine.Click(GameObject.Find(click));
		for (int i = 0; i < 3; i++) Engine.Frame(0.02f);
		foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head }) {
			Console.WriteLine("   hero's " + slot + ": " + Describe(equipment.GetItem(slot)));
		}
		foreach (InvAttachmentPoint point in equipment.gameObject.GetComponentsInChildren<InvAttachmentPoint>()) {
			// GetComponentsInChildren includes the point's own transform, so it is filtered out to
			// leave only what hangs under the point.
			string[] held = point.gameObject.GetComponentsInChildren<Transform>().Where(t => t != point.transform).Select(t => t.name + " at " + t.position).ToArray();
			Console.WriteLine("   " + point.name + " holds " + (held.Length > 0 ? string.Join(", ", held) : "nothing"));
		}
		Console.WriteLine("   in hand: " + Describe(UIItemSlot.heldItem) + "; backpack slot 0: " + Describe(backpack.GetItem(0)));
		Console.WriteLine("   HUD camera " + (hud.enabled ? "on" : "off") + ", rect " + hud.rect + ", orthographicSize " + hud.orthographicSize);
	}

	/// <summary>
	/// Null prints as nothing, so an empty slot and an empty hand read alike.
	/// </summary>
	static string Describe(InvGameItem item) {
		return item == null ? "nothing" : item.name + " (" + item.quality + ", level " + item.itemLevel + ")";
	}
}
