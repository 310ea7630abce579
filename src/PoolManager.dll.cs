//Disable the "Field 'x' is never assigned to, and will always have its default value"
#pragma warning disable 0649

using UnityEngine;

/// <summary>
/// Generic data holder for all instantiated prefabs.
/// </summary>
public static class PoolManager
{
	/// <summary>
	/// A single shared registry of spawn pools. It is created when the class is first used and can
	/// never be reassigned.
	/// </summary>
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

/// <summary>
/// Thin wrappers around GameObject.SetActive and activeInHierarchy, which only code in the same
/// assembly can call.
/// </summary>
public static class PoolManagerUtils {
	internal static void SetActive(GameObject obj, bool state) {
		obj.SetActive( state );
	}
	
	internal static bool activeInHierarchy( GameObject obj ) {
		return obj.activeInHierarchy;
	}
}
