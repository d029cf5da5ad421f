using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Multiplayer match state of one player and its relays: Transmit on the local copy, Cmd on the
/// server, Rpc on every copy. Copies of one player share personal_no.
/// </summary>
public class Player_SyncController : NetworkBehaviour
{
	[SyncVar] public bool isgrounded;
	[SyncVar] public bool iscrouching;
	[SyncVar] public float hinput;
	[SyncVar] public int characterSelectionNo;
	[SyncVar] public int mode;
	[SyncVar] public int TimeSync;
	[SyncVar] public int personal_no;
	[SyncVar] public int lastHit;

	// The match table by slot (personal_no - 1), kept whole on every player object; kills holds the slots given.
	public SyncListInt kill = new SyncListInt();
	public SyncListInt death = new SyncListInt();
	public new SyncListString name = new SyncListString();
	public SyncListInt kills = new SyncListInt();

	public bool Networkisgrounded { get { return isgrounded; } set { isgrounded = value; } }
	public bool Networkiscrouching { get { return iscrouching; } set { iscrouching = value; } }
	public float Networkhinput { get { return hinput; } set { hinput = value; } }
	public int NetworkcharacterSelectionNo { get { return characterSelectionNo; } set { characterSelectionNo = value; } }
	public int NetworkTimeSync { get { return TimeSync; } set { TimeSync = value; } }

	bool linked;
	int spawnPoint;

	void Awake()
	{
		// The host's choice; in this one process every copy lives on the host. The stage's Game_Manager runs the same mode.
		mode = PlayerPrefs.GetInt("mode_M", 0);
		if (GM() != null) GM().mode = mode;
	}

	void Update()
	{
		// The host's own player is linked on its first frame, once every Start (PlayerName's too) has run.
		if (!linked && isLocalPlayer && isServer) {
			linked = true;
			PlayerDefaultResources d = GetComponent<PlayerDefaultResources>();
			if (d != null) d.SetDefaut();
		}
	}

	/// <summary>
	/// The local player's setup: a slot in the match and the perks chosen in Perks_1..3.
	/// </summary>
	public void SetDefaults()
	{
		if (!isLocalPlayer || personal_no != 0) return;
		CmdRegister();
		ApplyPerk(PlayerPrefs.GetInt("Perks_1", 0));
		ApplyPerk(PlayerPrefs.GetInt("Perks_2", 0));
		ApplyPerk(PlayerPrefs.GetInt("Perks_3", 0));
	}

	// Perk numbers 1..10 (the perk menu's buttons carry the same); 12..15 are throwables, taken by Perks_1..3.
	void ApplyPerk(int p)
	{
		Player_Health h = GetComponentInChildren<Player_Health>(true);
		playercntroller_M pc = GetComponentInChildren<playercntroller_M>(true);
		foreach (ShootBullet_M s in GetComponentsInChildren<ShootBullet_M>(true)) {
			if (p == 6) s.PerkShootDelay();
			else if (p == 7) s.PerkIncDamage();
			else if (p == 8) s.PerkIncSpeed();
			else if (p == 9) s.PerkSilence();
		}
		foreach (Throw_Perks t in GetComponentsInChildren<Throw_Perks>(true))
			if (p == 10) t.PerkIncreaseRange();
		if (p == 1) h.setHealthPerk();
		else if (p == 2) h.setHealthregPerk();
		else if (p == 3) h.setDamageReducePerk();
		else if (p == 4) pc.perkIncJumpHeight();
		else if (p == 5) pc.perkIncSpeed();
	}

	// Every copy of this player in the world (the same personal_no), this one included.
	internal Player_SyncController[] Copies()
	{
		return System.Array.FindAll(FindObjectsOfType<Player_SyncController>(), p => p.personal_no == personal_no);
	}

	static Game_Manager GM()
	{
		return FindObjectOfType<Game_Manager>();
	}

	[Command] public void CmdRegister()
	{
		// The next slot after the longest table; every player object gets the table up to it.
		Player_SyncController[] all = FindObjectsOfType<Player_SyncController>();
		Player_SyncController s = this;
		foreach (Player_SyncController p in all) if (p.kill.Count > s.kill.Count) s = p;
		int n = s.kill.Count + 1;
		personal_no = n;
		foreach (Player_SyncController p in all)
			for (int i = p.kill.Count; i < n; i++) {
				bool mine = i == n - 1;
				p.kill.Add(mine ? 0 : s.kill[i]);
				p.death.Add(mine ? 0 : s.death[i]);
				p.name.Add(mine ? "Player " + n : s.name[i]);
				p.kills.Add(i + 1);
			}
	}

	public void TransmitCharacterSelection() { if (isLocalPlayer) CmdCharacterSelection(characterSelectionNo); }
	[Command] public void CmdCharacterSelection(int no) { characterSelectionNo = no; RpcCharacterSelection(no); }
	[ClientRpc] public void RpcCharacterSelection(int no)
	{
		foreach (Player_SyncController c in Copies()) {
			c.characterSelectionNo = no;
			playercntroller_M pc = c.GetComponentInChildren<playercntroller_M>();
			if (pc != null) pc.CharacterCostume(no);
		}
	}

	public void TransmitUpdatePosture() { if (isLocalPlayer) CmdUpdatePosture(isgrounded, iscrouching, hinput); }
	[Command] public void CmdUpdatePosture(bool g, bool c, float h) { isgrounded = g; iscrouching = c; hinput = h; RpcUpdatePosture(g, c, h); }
	[ClientRpc] public void RpcUpdatePosture(bool g, bool cr, float h)
	{
		foreach (Player_SyncController c in Copies()) {
			if (c.isLocalPlayer) continue;
			c.isgrounded = g; c.iscrouching = cr; c.hinput = h;
		}
	}

	public void TransmitTimeSync() { if (isLocalPlayer) CmdTimeSync(TimeSync); }
	[Command] public void CmdTimeSync(int t) { TimeSync = t; RpcTimeSync(t); }
	// The host's own Game_Manager has shown the time already: only clients take it.
	[ClientRpc] public void RpcTimeSync(int t) { if (!isServer) GM().CustomUpdate(t); }

	public void TransmitRandSpawnAccessPoint(int rand) { if (isLocalPlayer) CmdRandSpawnAccessPoint(rand); }
	[Command] public void CmdRandSpawnAccessPoint(int rand) { RpcRandSpawnAccessPoint(rand); }
	[ClientRpc] public void RpcRandSpawnAccessPoint(int rand)
	{
		if (isServer) return;
		spawnPoint = rand;
		if (GM().mode == 2) GM().CreateAccessPoint(rand);
	}

	public void TransmitRandWeapon(int ran) { if (isLocalPlayer) CmdRandWeapon(ran); }
	[Command] public void CmdRandWeapon(int ran) { RpcRandWeapon(ran); }
	[ClientRpc] public void RpcRandWeapon(int ran) { if (!isServer) GM().CreateWeapon(spawnPoint, ran); }

	public void TransmitCreateWeapon(int rand, int ran) { if (isLocalPlayer) CmdCreateWeapon(rand, ran); }
	[Command] public void CmdCreateWeapon(int rand, int ran) { RpcCreateWeapon(rand, ran); }
	[ClientRpc] public void RpcCreateWeapon(int rand, int ran) { if (!isServer) GM().CreateWeapon(rand, ran); }

	public void TransmitAccessInOut(bool inside) { if (isLocalPlayer) CmdAccessInOut(inside); }
	[Command] public void CmdAccessInOut(bool inside) { GM().ChangeOnAccess(inside); }

	public void TransmitDestroyWeapon() { if (isLocalPlayer) CmdDestroyWeapon(); }
	[Command] public void CmdDestroyWeapon() { RpcDestroyWeapon(); }
	[ClientRpc] public void RpcDestroyWeapon() { GM().DestroyWeapon(); }

	public void TransmitResult_M() { if (isLocalPlayer) CmdResult_M(); }
	[Command] public void CmdResult_M() { RpcResult_M(); }
	[ClientRpc] public void RpcResult_M() { GM().DesplayMResult(); }

	public void TransmitCharacterDecreaseHealth(float health) { if (isLocalPlayer) CmdCharacterDecreaseHealth(health); }
	[Command] public void CmdCharacterDecreaseHealth(float health) { RpcCharacterDecreaseHealth(health); }
	[ClientRpc] public void RpcCharacterDecreaseHealth(float health)
	{
		foreach (Player_SyncController c in Copies())
			if (!c.isLocalPlayer) c.GetComponentInChildren<Player_Health>().M_Decrease_Health(health);
	}

	public void TransmitswordHit() { if (isLocalPlayer) CmdswordHit(); }
	[Command] public void CmdswordHit() { RpcswordHit(); }
	[ClientRpc] public void RpcswordHit()
	{
		foreach (Player_SyncController c in Copies())
			if (!c.isLocalPlayer) c.GetComponentInChildren<Player_Health>().player_hit_sword = true;
	}

	public void TransmitPlayerDeath() { if (isLocalPlayer) CmdPlayerDeath(lastHit); }
	[Command] public void CmdPlayerDeath(int by)
	{
		// A death for this slot and a kill for the last hitter (none for no hitter or oneself).
		if (personal_no < 1 || personal_no > death.Count) return;
		int d = death[personal_no - 1] + 1;
		bool credit = by >= 1 && by <= kill.Count && by != personal_no;
		int k = credit ? kill[by - 1] + 1 : 0;
		foreach (Player_SyncController p in FindObjectsOfType<Player_SyncController>()) {
			if (p.death.Count >= personal_no) p.death[personal_no - 1] = d;
			if (credit && p.kill.Count >= by) p.kill[by - 1] = k;
		}
	}

	public void TransmitDestroy() { if (isLocalPlayer) CmdDestroy(); }
	[Command] public void CmdDestroy() { RpcDestroy(); }
	// The player leaves the match: its body goes from every copy, its row stays for the results.
	[ClientRpc] public void RpcDestroy()
	{
		foreach (Player_SyncController c in Copies()) {
			Transform body = c.transform.FindChild("Player_Body");
			if (body != null) Destroy(body.gameObject);
		}
	}
}
