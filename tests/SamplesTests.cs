/*
 * Checks the inventory sample scene: equipping items by id, a random equip on a click, the model
 * attached for an equipped item, slot clicks moving the held item, and the HUD camera viewport.
 * Hero rebuilds the scene, sends console output to one static writer, runs one frame and returns
 * the Hero's equipment. That writer is never cleared, so text printed in one test can still be
 * read in a later one. Click runs a frame after the click so its effects can be seen.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SamplesTests {
	static readonly StringWriter printed = new StringWriter();

	static InvEquipment Hero() {
		Console.SetOut(printed);
		SamplesScene.Build();
		Engine.Frame(0.02f);
		return GameObject.Find("Hero").GetComponent<InvEquipment>();
	}

	static string[] Held(string point) {
		// Skip(1) drops the point's own transform, which comes first, and keeps the names of the
		// objects held under it.
		return GameObject.Find(point).GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name).ToArray();
	}

	static void Click(string name) {
		Engine.Click(GameObject.Find(name));
		Engine.Frame(0.02f);
	}

	[Fact]
	public void EquipItemsEquipsTheKnownIdsAndRemovesItself() {
		InvEquipment hero = Hero();
		InvGameItem sword = hero.GetItem(InvBaseItem.Slot.Weapon);
		InvGameItem shield = hero.GetItem(InvBaseItem.Slot.Shield);
		Assert.Equal(new[] { "Sword", "Shield" }, new[] { sword.name, shield.name });
		Assert.InRange(sword.itemLevel, 1, 10);
		Assert.InRange(shield.itemLevel, 5, 15);
		Assert.InRange((int) shield.quality, 0, 11);
		Assert.Null(hero.GetItem(InvBaseItem.Slot.Head));
		Assert.Contains("warning: Can't resolve the item ID of 99", printed.ToString());
		// EquipItems removes itself from the Hero once it has run.
		Assert.Null(hero.GetComponent<EquipItems>());

		GameObject guard = new GameObject("Guard");
		guard.AddComponent<EquipItems>().itemIDs = new[] { 3 };
		// After one frame, a new object with EquipItems has an InvEquipment, and id 3 equips a
		// Helmet.
		Engine.Frame(0.02f);
		Assert.Equal("Helmet", guard.GetComponent<InvEquipment>().GetItem(InvBaseItem.Slot.Head).name);
	}

	[Fact]
	public void EquipRandomItemEquipsAnItemOfTheFirstDatabaseOnAClick() {
		InvEquipment hero = Hero();
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head };
		InvGameItem[] before = slots.Select(hero.GetItem).ToArray();
		Click("RandomItemButton");
		InvGameItem[] after = slots.Select(hero.GetItem).ToArray();
		// Except drops the items that were already equipped, so exactly one slot has to change.
		InvGameItem added = after.Except(before).Single();
		Assert.Contains(added.baseItem, InvDatabase.list[0].items);
		Assert.InRange(added.itemLevel, added.baseItem.minItemLevel, added.baseItem.maxItemLevel);

		EquipRandomItem button = GameObject.Find("RandomItemButton").GetComponent<EquipRandomItem>();
		// Neither a click with no equipment set nor a click with the first database emptied
		// changes any slot.
		button.equipment = null;
		Click("RandomItemButton");
		button.equipment = hero;
		InvDatabase.list[0].items.Clear();
		Click("RandomItemButton");
		Assert.Equal(after, slots.Select(hero.GetItem));
	}

	[Fact]
	public void TheAttachmentPointFollowsTheEquippedPrefab() {
		InvEquipment hero = Hero();
		Assert.Equal(new[] { "SwordModel(Clone)" }, Held("RightHand"));
		GameObject copy = GameObject.Find("SwordModel(Clone)");
		// The sword model copy sits at y 1.
		Assert.Equal(1f, copy.transform.position.y);
		InvGameItem sword = hero.GetItem(InvBaseItem.Slot.Weapon);
		hero.Equip(new InvGameItem(1, sword.baseItem));
		// Equipping another item of the same base item keeps the same model copy, and clearing the
		// slot destroys it.
		Assert.Same(copy, GameObject.Find("SwordModel(Clone)"));
		hero.Replace(InvBaseItem.Slot.Weapon, null);
		Assert.Empty(Held("RightHand"));
		Assert.Null(GameObject.Find("SwordModel(Clone)"));
	}

	[Fact]
	public void ASlotClickSwapsTheItemInHand() {
		InvEquipment hero = Hero();
		UIItemStorage backpack = GameObject.Find("Backpack").GetComponent<UIItemStorage>();
		InvGameItem sword = hero.GetItem(InvBaseItem.Slot.Weapon);
		// The click moves the sword into the hand, leaving the slot and its label empty. A storage
		// click puts it into backpack slot 0, and a second storage click takes it back.
		Click("EquipmentSlot");
		Assert.Same(sword, UIItemSlot.heldItem);
		Assert.Null(hero.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Equal("", GameObject.Find("EquipmentSlot").GetComponent<UILabel>().text);
		Click("StorageSlot");
		Assert.Null(UIItemSlot.heldItem);
		Assert.Same(sword, backpack.GetItem(0));
		Assert.Equal("Sword", GameObject.Find("StorageSlot").GetComponent<UILabel>().text);
		Click("StorageSlot");
		Assert.Same(sword, UIItemSlot.heldItem);
		Assert.Null(backpack.GetItem(0));

		// With no equipment or storage set, clicking either slot leaves the held item where it is.
		GameObject.Find("EquipmentSlot").GetComponent<UIEquipmentSlot>().equipment = null;
		GameObject.Find("StorageSlot").GetComponent<UIStorageSlot>().storage = null;
		Click("EquipmentSlot");
		Click("StorageSlot");
		Assert.Same(sword, UIItemSlot.heldItem);
	}

	[Fact]
	public void UIViewportFitsTheHudCameraBetweenTheCorners() {
		Hero();
		Camera hud = GameObject.Find("HUD Camera").GetComponent<Camera>();
		Assert.Equal(new Rect(0.26f, 0.4f, 0.32f, 0.3f), hud.rect);
		Assert.Equal(0.3f, hud.orthographicSize, 5);
		Camera.main.transform.position = new Vector3(1, 0, -10);
		Engine.Frame(0.02f);
		// Moving the main camera one unit along x moves the HUD rect from x 0.26 to 0.18.
		Assert.Equal(0.18f, hud.rect.x, 5);
		GameObject topLeft = GameObject.Find("TopLeft");
		topLeft.SetActive(false);
		Engine.Frame(0.02f);
		// Turning off the TopLeft corner turns off the HUD camera, and turning TopLeft back on
		// turns it on again.
		Assert.False(hud.enabled);
		topLeft.SetActive(true);
		Engine.Frame(0.02f);
		Assert.True(hud.enabled);
	}
}
