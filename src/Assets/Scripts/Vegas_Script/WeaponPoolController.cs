/*
 * Keeps a static pool of weapon instances cloned from the currently selected weapon prefab. Start
 * stores this instance in self and builds the default pool, so the static methods work only after
 * it has run. Changing the prefab rebuilds the pool with three new inactive copies. getWeapon
 * hands out an inactive copy and grows the pool when every copy is in use.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponPoolController : MonoBehaviour
{
	private static WeaponPoolController self = null;

	[SerializeField]
	private GameObject defaultWeapon;

	[SerializeField]
	private GameObject[] alternateWeapons;

	private GameObject original;

	private List<Weapon> weapons = new List<Weapon>();

	private void Start()
	{
		self = this;
		// Clearing original makes the default prefab count as a change, so the first
		// resetToDefault builds the pool.
		original = null;
		resetToDefault();
	}

	private static void reconstructPool()
	{
		self.weapons.Clear();
		for (int i = 0; i < 3; i++)
		{
			addWeapon();
		}
	}

	private static GameObject addWeapon()
	{
		Weapon weapon = Object.Instantiate(self.original, self.transform).GetComponent<Weapon>();
		self.weapons.Add(weapon);
		weapon.reset(Vector3.one, Quaternion.identity);
		weapon.gameObject.SetActive(false);
		return weapon.gameObject;
	}

	private static void setOriginal(GameObject original)
	{
		if (original != self.original)
		{
			self.original = original;
			reconstructPool();
		}
	}

	public static void changeWeapon(int i)
	{
		// -1 selects the default; any other index outside alternateWeapons is ignored.
		if (i == -1)
		{
			resetToDefault();
		}
		else if (i < self.alternateWeapons.Length && i >= 0)
		{
			setOriginal(self.alternateWeapons[i]);
		}
	}

	public static void resetToDefault()
	{
		setOriginal(self.defaultWeapon);
	}

	public static GameObject getWeapon(GameObject original, Vector3 position, Quaternion rotation)
	{
		GameObject result = null;
		foreach (Weapon weapon in self.weapons)
		{
			if (!weapon.gameObject.activeSelf)
			{
				result = weapon.gameObject;
				result.SetActive(true);
				result.GetComponent<Weapon>().PlaySound();
				weapon.reset(position, rotation);
				break;
			}
		}
		if (result == null)
		{
			addWeapon();
			// The copy just added is inactive, so the recursive call finds it.
			result = getWeapon(original, position, rotation);
		}
		return result;
	}
}
