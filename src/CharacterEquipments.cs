using UnityEngine;

/// <summary>
/// A character's skeleton and what it wears; finds a bone by its name.
/// </summary>
public class CharacterEquipments : MonoBehaviour
{
	public Transform GetTransformByBoneName(string boneName)
	{
		return FindBone(transform, boneName);
	}

	Transform FindBone(Transform parent, string boneName)
	{
		foreach (Transform child in parent)
		{
			if (child.name == boneName)
			{
				return child;
			}
			Transform bone = FindBone(child, boneName);
			if (bone != null)
			{
				return bone;
			}
		}
		return null;
	}
}
