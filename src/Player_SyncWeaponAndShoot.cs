using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Replays the local player's aim, shots, throws and weapon in use on the other copies of that
/// player (the same personal_no); the local copy has done them already.
/// </summary>
public class Player_SyncWeaponAndShoot : NetworkBehaviour
{
	[SyncVar] public Quaternion syncGunRotation;
	[SyncVar] public Vector2 syncGunScale;
	// The weapon in use, kept by Weapon_Select_In_Player.
	public int weaponSelected;

	public Quaternion NetworksyncGunRotation { get { return syncGunRotation; } set { syncGunRotation = value; } }
	public Vector2 NetworksyncGunScale { get { return syncGunScale; } set { syncGunScale = value; } }

	int sentWeapon;

	void Update()
	{
		// The other copies follow a change of weapon.
		if (isLocalPlayer && weaponSelected != sentWeapon) {
			sentWeapon = weaponSelected;
			CmdWeapon(weaponSelected);
		}
	}

	// The other copies of this player, as Player_SyncWeaponAndShoot.
	Player_SyncWeaponAndShoot[] Others()
	{
		return System.Array.ConvertAll(System.Array.FindAll(GetComponent<Player_SyncController>().Copies(), c => !c.isLocalPlayer),
			c => c.GetComponent<Player_SyncWeaponAndShoot>());
	}

	[Command] public void CmdWeapon(int w) { weaponSelected = w; RpcWeapon(w); }
	[ClientRpc] public void RpcWeapon(int w)
	{
		foreach (Player_SyncWeaponAndShoot o in Others()) {
			o.weaponSelected = w;
			Animator a = o.GetComponent<Animator>();
			if (a != null) a.SetInteger("Selected Weapon", w);
		}
	}

	public void TrasmitRotations(Quaternion rot, Vector2 flip) { if (isLocalPlayer) CmdRotations(rot, flip); }
	[Command] public void CmdRotations(Quaternion rot, Vector2 flip) { syncGunRotation = rot; syncGunScale = flip; RpcRotations(rot, flip); }
	[ClientRpc] public void RpcRotations(Quaternion rot, Vector2 flip)
	{
		// The weapon in use is the one whose object is active.
		foreach (Player_SyncWeaponAndShoot o in Others()) {
			o.syncGunRotation = rot; o.syncGunScale = flip;
			ShootBullet_M s = o.GetComponentInChildren<ShootBullet_M>();
			SwordMove_M w = o.GetComponentInChildren<SwordMove_M>();
			Throw_Perks t = o.GetComponentInChildren<Throw_Perks>();
			if (s != null) s.setGunRotation(rot, flip);
			if (w != null) w.setGunRotation(rot, flip);
			if (t != null) t.setGunRotation(rot, flip);
		}
	}

	public void TrasmitShootBullet(Quaternion rot) { if (isLocalPlayer) CmdShootBullet(rot); }
	[Command] public void CmdShootBullet(Quaternion rot) { RpcShootBullet(rot); }
	[ClientRpc] public void RpcShootBullet(Quaternion rot)
	{
		foreach (Player_SyncWeaponAndShoot o in Others()) {
			ShootBullet_M s = o.GetComponentInChildren<ShootBullet_M>();
			if (s != null) s.shootBullet(rot);
		}
	}

	public void TrasmitShootthrow(Quaternion rot, int weapon) { if (isLocalPlayer) CmdShootthrow(rot, weapon); }
	[Command] public void CmdShootthrow(Quaternion rot, int weapon) { RpcShootthrow(rot, weapon); }
	[ClientRpc] public void RpcShootthrow(Quaternion rot, int weapon)
	{
		foreach (Player_SyncWeaponAndShoot o in Others()) {
			Throw_Perks t = o.GetComponentInChildren<Throw_Perks>();
			if (t != null) t.shootBullet(rot, weapon);
		}
	}
}
