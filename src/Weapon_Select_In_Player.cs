using UnityEngine;

/// <summary>
/// On the player's root: the weapon in use. updateWeaponSelect puts selected_Weapon in use (the
/// root Animator's "Selected Weapon" shows that weapon; in multiplayer the sync component carries
/// it); updateWeaponSelect(perk) takes up a perk weapon for one throw.
/// </summary>
public class Weapon_Select_In_Player : MonoBehaviour {

	public int selected_Weapon;

	public void updateWeaponSelect () {
		// Set before the weapon is shown, so a Throw_Perks enabled by it reads the new weapon.
		Player_SyncWeaponAndShoot sync = GetComponent<Player_SyncWeaponAndShoot> ();
		if (sync != null)
			sync.weaponSelected = selected_Weapon;
		GetComponent<Animator> ().SetInteger ("Selected Weapon", selected_Weapon);
	}

	public void updateWeaponSelect (int perk) {
		// A perk taken while another is held still returns to the weapon held before both.
		if (selected_Weapon < 12) {
			foreach (Throw_Perks t in GetComponentsInChildren<Throw_Perks> (true))
				t.old_wep = selected_Weapon;
		}
		selected_Weapon = perk;
		updateWeaponSelect ();
	}
}
