using System;
using UnityEngine;

/// <summary>
/// Хранит параметры оружия в магазине
/// </summary>
[System.Serializable]
public class WeaponShopStats
{
	/// <summary>
	/// The arrays are parallel; each weapon's entries share the same index across all of them.
	/// </summary>
	public string[] names;

	public int[] prices;

	public int[] pricesBullet;

	public Sprite[] images;

	public Weapon[] weapons;
	/// <summary>
	/// проверка состояния оружия в системе
	/// </summary>
	public bool[] isbuy;
	public bool[] isSelect;
}
