using UnityEngine;

/// <summary>
/// This script is an example of equipping items on start-up.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// List of item IDs to equip. These should match the IDs of items in the database.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// One-shot: equips the listed items, then removes this component even when none were given.
	/// </summary>
	void Start ()
	{
		// If we have any item IDs to work with...
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Ensure the object has an equipment script
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// The number of quality levels an item can get
			int qualityLevels = 12;

			// Go through all item IDs
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				// Unknown IDs are logged and skipped, and the rest still equip.
				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					// Random.Range excludes 12, so quality is 0 to 11 cast to the enum.
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// We don't need this anymore
		Destroy(this);
	}
}
