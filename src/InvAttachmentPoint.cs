using UnityEngine;

/// <summary>
/// Attachment point for items -- assumes a bone structure. Place on heads, arms, and weapon attachment points.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// Which slot this attachment point is responsible for. The item in that slot will dictate what gets attached here.
	/// </summary>

	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// The same prefab returns the existing child. A new one replaces it, and null just removes
		// it.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;

				mChild = Instantiate(mPrefab, t.position, t.rotation);
				Transform ct = mChild.transform;
				// After parenting, local values are reset so the child sits exactly on this point
				// at unit scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
