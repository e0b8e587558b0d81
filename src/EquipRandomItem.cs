using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This sample demonstrates how to create a new random item and then equip it.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// Equipment component in charge of randomly generated items.
	/// </summary>

	public InvEquipment equipment;

	void OnClick ()
	{
		// Does nothing without equipment or items, and picks only from the first database.
		if (equipment == null) return;
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int qualityLevels = 12;
		int randomIndex = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[randomIndex];
		InvGameItem newItem = new InvGameItem(randomIndex, baseItem);
		// Quality is 0 to 11, since Random.Range excludes 12.
		newItem.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
		newItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(newItem);
	}
}
