/*
 * Picks a random weapon index from WR1 whose weapon is not active, and falls back to WR2 only when
 * none qualify; -1 means neither list has one.
 */
using UnityEngine;
using System;
using System.Collections;
public class WeaponRecommend
{
	public static int[] WR1 = {0,7,1};
	public static int[] WR2 = {4,7};
	public static ArrayList wrAl = new ArrayList ();


	public static int getRecommendWeaponIndex(){
		wrAl.Clear ();
		int retW = getRecommendWeaponIndex (WR1);
		if (retW == -1) {
			retW = getRecommendWeaponIndex (WR2);
		}
		return retW;
	}

	static int getRecommendWeaponIndex(int[] WR){
		for (int i = 0; i < WR.Length; i++) {
			WeaponR w = GameR.weaponManager.GetWeapon(WR[i]);
			if (!w.active) {
				wrAl.Add(WR[i]);
			}
		}
		if (wrAl.Count > 0) {
			// The int Range excludes its max, so a Count of 2 gives 0 or 1.
			int randomW = UnityEngine.Random.Range(0,wrAl.Count);
			return (int)wrAl[randomW];
		} else {
			return -1;
		}
	}
}
