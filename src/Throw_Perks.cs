/*
 * Aims and throws an object whose prefab is picked by weapon number and character, from touch aim
 * or a joystick, and keeps remote copies of the player in step. Start caches components from the
 * grandparent object, and OnEnable picks the prefab through weapon_ch. On the local player,
 * TouchedScreen or AnalogueTouchedScreen sets the gun's rotation and mirror scale and transmits
 * them. TouchEnded or AnalogueShoot then spawns the object, pushes it with an impulse, transmits
 * the throw and switches back to old_wep. Remote copies replay the aim and the throw through
 * setGunRotation and shootBullet.
 */
using UnityEngine;
using UnityEngine.UI;

public class Throw_Perks : TouchLogic 
{
	private bool isPressed;
	private Camera cam;
	private float halfscreenwidth;

	/// <summary>
	/// Finger that started the current aim; TouchEnded throws only when this same finger is
	/// released.
	/// </summary>
	int thisfingerid = 64;

	/// <summary>
	/// Local spawn offset ahead of and above the gun. TransformPoint applies the gun's scale, so
	/// with scale x of -1 the 1.36 forward offset becomes -1.36 along the unrotated x axis.
	/// </summary>
	private float fordwardfromcenter = 1.36f;
	private float upfromcenter = 0.08f;
	public float propulsionForce = 15f;
	/// <summary>
	/// Seconds before each spawned object is destroyed.
	/// </summary>
	public float destroytime = 600f;

	public Transform mytrans;
	public Vector2 artscalecach;
	/// <summary>
	/// Minimum seconds between local throws; nextShoot holds the Time.time that must be passed
	/// before the next one.
	/// </summary>
	public float shootDelay;
	private float nextShoot;

	private GameObject bullet;

	/// <summary>
	/// Prefab tables indexed by characterSelectionNo, so each needs an entry for every character
	/// index in use.
	/// </summary>
	public GameObject[] grenade;
	public GameObject[] stun;
	public GameObject[] mine;
	public GameObject[] smoke;

	/// <summary>
	/// Copied from the network sync component in Start; every input handler does nothing where it
	/// is false.
	/// </summary>
	private bool localPlayer;
	private Player_SyncWeaponAndShoot player_sync_w_sim;
	private animatorcontroller myanim;
	Player_SyncController p_cont;

	/// <summary>
	/// Read from the Analogue preference. 0 selects touch aim with a throw on release; any other
	/// value makes TouchEnded skip the throw.
	/// </summary>
	int ana_or_butt;

	/// <summary>
	/// Weapon number put back on the player after a local throw.
	/// </summary>
	public int old_wep;

	/// <summary>
	/// Set by weapon_ch and sent with every local throw, so remote copies pick the same prefab.
	/// </summary>
	int present_wep;

	public void PerkIncreaseRange()
	{
		// Each call compounds: 15 becomes 22.5, then 33.75.
		propulsionForce *= 1.5f;
	}

	void Start()
	{
		ana_or_butt = PlayerPrefs.GetInt ("Analogue",0);
		cam = Camera.main;


		// The grandparent must carry both sync components; localPlayer is read once here and never
		// refreshed.
		player_sync_w_sim =  transform.parent.parent.GetComponent<Player_SyncWeaponAndShoot> ();
		localPlayer = player_sync_w_sim.isLocalPlayer;
		p_cont = transform.parent.parent.GetComponent<Player_SyncController> ();

		// Integer halving of the pixel width, for example 1080 gives 540; touches are split into
		// left and right halves against it.
		halfscreenwidth = cam.pixelWidth / 2;
		myanim = GetComponentInParent<animatorcontroller>();
		mytrans = transform;
		// Seeds the mirror cache from the gun's current scale; the aim handlers and setGunRotation
		// overwrite it later.
		artscalecach = mytrans.localScale;
	}

	void OnEnable()
	{
		// OnEnable can run before Start, so weapon_ch reads the grandparent's components directly
		// instead of through the cached fields.
		weapon_ch ();
	}

	public void weapon_ch()

	{
		present_wep = transform.parent.parent.GetComponent<Player_SyncWeaponAndShoot> ().weaponSelected;

		// Only the values 12 to 15 choose a prefab; any other number leaves bullet as it was,
		// possibly unset.
		switch (present_wep) {

		case 12:
			bullet = smoke[transform.parent.parent.GetComponent<Player_SyncController> ().characterSelectionNo];
			break;
		case 13:
			bullet = grenade[transform.parent.parent.GetComponent<Player_SyncController> ().characterSelectionNo];
			break;
		case 14:
			bullet = stun[transform.parent.parent.GetComponent<Player_SyncController> ().characterSelectionNo];
			break;
		case 15:
			bullet = mine[transform.parent.parent.GetComponent<Player_SyncController> ().characterSelectionNo];
			break;
		}



	}

	public void weapon_ch_not_loc(int wep)

	{
		// Logs a fixed message on every call, which includes each replayed throw.
		Debug.Log ("varuthu");
		// Same mapping as weapon_ch, but from a passed number instead of the player's current
		// selection.
		switch (wep) {

		case 12:
			bullet = smoke[transform.parent.parent.GetComponent<Player_SyncController> ().characterSelectionNo];
			break;
		case 13:
			bullet = grenade[transform.parent.parent.GetComponent<Player_SyncController> ().characterSelectionNo];
			break;
		case 14:
			bullet = stun[transform.parent.parent.GetComponent<Player_SyncController> ().characterSelectionNo];
			break;
		case 15:
			bullet = mine[transform.parent.parent.GetComponent<Player_SyncController> ().characterSelectionNo];
			break;
		}



	}


	public void setGunRotation(Quaternion playerRot,Vector2 scale)
	{
		mytrans.rotation = playerRot;
		mytrans.localScale = scale;
		// Keeping the cache in step makes the next shootBullet choose the branch and push
		// direction for this facing.
		artscalecach = scale;
	}

	/// <summary>
	/// Replays a received throw by picking the prefab for weap, spawning it at the offset point,
	/// tagging the owner and pushing it. When the body faces +1, the gun's rotation is used and the
	/// push sign follows the gun's mirror scale. Otherwise the clone takes the transmitted ang and
	/// is pushed along its own right axis, which is the 180 degree turned rotation the local throw
	/// sends.
	/// </summary>
	public void shootBullet(Quaternion ang,int weap)
	{
		weapon_ch_not_loc (weap);
		// Clears any local offset, so the spawn point is measured from the gun's anchor.
		transform.localPosition = Vector3.zero;
		GameObject bulletClone;
		Vector3 vec = mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0);

		if(myanim.artscalecach.x==1 )
		{
			if(artscalecach.x==1)
			{
				bulletClone = Instantiate (bullet,vec, mytrans.rotation);
				Destroy (bulletClone,destroytime);
				// Only one component gets the owner number; a greanade_throw is tagged in
				// preference to a mine.
				if(bulletClone.GetComponent<greanade_throw>()!=null)
				{
					bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
				}
				else if(bulletClone.GetComponent<mine>()!=null)
				{
					bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
				}
				bulletClone.GetComponent<Rigidbody2D> ().AddForce ((mytrans.right * propulsionForce),ForceMode2D.Impulse);
				bulletClone.transform.localScale = artscalecach;
			}
			else
			{
				bulletClone = Instantiate (bullet,vec, mytrans.rotation);
				Destroy (bulletClone,destroytime);
					if(bulletClone.GetComponent<greanade_throw>()!=null)
					{
						bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
					}
					else if(bulletClone.GetComponent<mine>()!=null)
					{
						bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
					}
	
				bulletClone.GetComponent<Rigidbody2D> ().AddForce ((-mytrans.right * propulsionForce),ForceMode2D.Impulse);
				bulletClone.transform.localScale = artscalecach;
			}
		}
		else if(artscalecach.x==1)
		{

			bulletClone = Instantiate (bullet,vec, mytrans.rotation);
			Destroy (bulletClone,destroytime);
				if(bulletClone.GetComponent<greanade_throw>()!=null)
				{
					bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
				}
				else if(bulletClone.GetComponent<mine>()!=null)
				{
					bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
				}
			bulletClone.transform.rotation = ang;
				bulletClone.GetComponent<Rigidbody2D> ().AddForce ((bulletClone.transform.right * propulsionForce),ForceMode2D.Impulse);
				bulletClone.transform.localScale = artscalecach;

		}
		else{

			bulletClone = Instantiate (bullet, mytrans.TransformPoint(fordwardfromcenter,upfromcenter,0), mytrans.rotation);
			Destroy (bulletClone,destroytime);
				if(bulletClone.GetComponent<greanade_throw>()!=null)
				{
					bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
				}
				else if(bulletClone.GetComponent<mine>()!=null)
				{
					bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
				}
			bulletClone.transform.rotation = ang;
				bulletClone.GetComponent<Rigidbody2D> ().AddForce ((-bulletClone.transform.right * propulsionForce),ForceMode2D.Impulse);
				bulletClone.transform.localScale = artscalecach;

		}
		
	}



	void TouchedScreen()
	{
		if (localPlayer)
		{
		// Accepts a fresh touch, or further reports from the finger already aiming, because &&
		// binds tighter than ||.
		if (!isPressed || currentTouch == thisfingerid && isPressed) {
				if(ana_or_butt == 0)
				{
			Vector3 dir;
			Vector3 shoot;
			Quaternion ang;

			// Aims from the gun toward the touched world point, with depth removed so LookRotation
			// works in the 2D plane.
			Ray ray = Camera.main.ScreenPointToRay (position);
			dir = ray.origin;
			dir.z = 0.0f;
			shoot = dir - mytrans.position;
			shoot.z = 0;
			ang = Quaternion.LookRotation (shoot);

					// Mirrors the gun when the touch lands on the half opposite the body's facing.
					// For example, on a 1080 pixel screen, a touch at x 300 with body scale +1
					// gives gun scale -1.
					if(position.x > halfscreenwidth && myanim.artscalecach.x==-1 || position.x < halfscreenwidth && myanim.artscalecach.x==1)
					{
							artscalecach.x = -1f;
							mytrans.localScale = artscalecach;
							// Reuses the look rotation's x component as z, with its sign set by
							// the mirror state. The step below clears x and y, leaving only a turn
							// in the 2D plane.
							ang.z = ang.x;
					}
					else{
							artscalecach.x = 1f;
							mytrans.localScale = artscalecach;
						ang.z = -ang.x;
					}
					ang.x = ang.y = 0f;
					mytrans.rotation = ang;

					// The new aim goes out both through the synced fields and an explicit transmit
					// call.
					player_sync_w_sim.NetworksyncGunRotation = mytrans.rotation;
					player_sync_w_sim.NetworksyncGunScale = artscalecach;
					player_sync_w_sim.TrasmitRotations (mytrans.rotation,artscalecach);
				}
			// Recorded even in joystick mode, so the finger is tracked although TouchEnded will
			// not throw for it.
			thisfingerid = currentTouch;

			isPressed = true;
			}


		}
	}

	/// <summary>
	/// Joystick aim: the stick value is used as the direction, since it is measured from the stick
	/// centre, and the aim is sent over the network as for touch.
	/// </summary>
	public void AnalogueTouchedScreen(Vector2 value){
		if (localPlayer)
		{
			Vector3 dir;
			Quaternion ang;
			Vector3 shoot = value - (Vector2.zero);
			dir = shoot;
			dir.z = 0.0f;
			ang = Quaternion.LookRotation (dir);
			// A stick x of exactly 0 falls into the else branch and leaves the gun unmirrored.
			if ((value.x > 0 && myanim.artscalecach.x == -1) || (value.x <0 && myanim.artscalecach.x == 1)) {

				artscalecach.x = -1f;
				mytrans.localScale = artscalecach;
				ang.z = ang.x;

			} else {
				artscalecach.x = 1f;
				mytrans.localScale = artscalecach;
				ang.z = -ang.x;
			}
			ang.x = ang.y = 0f;
			mytrans.rotation = ang;
			player_sync_w_sim.NetworksyncGunRotation = mytrans.rotation;
			player_sync_w_sim.NetworksyncGunScale = artscalecach;
			player_sync_w_sim.TrasmitRotations (mytrans.rotation,artscalecach);
		}
	}

	void TouchEnded()
	{
		if (localPlayer)
		{
			if (currentTouch == thisfingerid && isPressed && ana_or_butt==0)
			{
				// Cooldown check. With shootDelay 2 and a throw at Time.time 10, the next throw
				// needs Time.time above 12.
				if (Time.time > nextShoot) {
					transform.localPosition = Vector3.zero;
					nextShoot = Time.time + shootDelay;

					GameObject bulletClone;
					Vector3 vec = mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0);

					// When the body faces +1, the throw is transmitted before spawning, with the
					// gun's rotation unchanged.
					if (myanim.artscalecach.x == 1) {
						if (artscalecach.x == 1) {
							player_sync_w_sim.TrasmitShootthrow (mytrans.rotation,present_wep);
							bulletClone = Instantiate (bullet, vec, mytrans.rotation);
							Destroy (bulletClone, destroytime);
							if(bulletClone.GetComponent<greanade_throw>()!=null)
							{
								bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
							}
							else if(bulletClone.GetComponent<mine>()!=null)
							{
								bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
							}
							bulletClone.GetComponent<Rigidbody2D> ().AddForce ((mytrans.right * propulsionForce),ForceMode2D.Impulse);
							bulletClone.transform.localScale = artscalecach;
						} else {
							player_sync_w_sim.TrasmitShootthrow (mytrans.rotation,present_wep);
							bulletClone = Instantiate (bullet, vec, mytrans.rotation);
							Destroy (bulletClone, destroytime);
							if(bulletClone.GetComponent<greanade_throw>()!=null)
							{
								bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
							}
							else if(bulletClone.GetComponent<mine>()!=null)
							{
								bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
							}

							bulletClone.GetComponent<Rigidbody2D> ().AddForce ((-mytrans.right * propulsionForce),ForceMode2D.Impulse);
							bulletClone.transform.localScale = artscalecach;
						}
					} else if (artscalecach.x == 1) {
					
						bulletClone = Instantiate (bullet, vec, mytrans.rotation);
						Destroy (bulletClone, destroytime);
							if(bulletClone.GetComponent<greanade_throw>()!=null)
							{
								bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
							}
							else if(bulletClone.GetComponent<mine>()!=null)
							{
								bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
							}
						// Turns the gun 180 degrees about y, so the clone and the transmitted
						// rotation point the other way; the matching turn below restores the gun.
						mytrans.RotateAround (mytrans.position, new Vector3(0,1,0), 180);
						bulletClone.transform.rotation = mytrans.rotation;
						player_sync_w_sim.TrasmitShootthrow (mytrans.rotation,present_wep);
						bulletClone.GetComponent<Rigidbody2D> ().AddForce ((mytrans.right * propulsionForce),ForceMode2D.Impulse);
						mytrans.RotateAround (mytrans.position, new Vector3(0,1,0), 180);
						bulletClone.transform.localScale = artscalecach;

					} else {
					
						bulletClone = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0), mytrans.rotation);
						Destroy (bulletClone, destroytime);
							if(bulletClone.GetComponent<greanade_throw>()!=null)
							{
								bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
							}
							else if(bulletClone.GetComponent<mine>()!=null)
							{
								bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
							}
						mytrans.RotateAround (mytrans.position, new Vector3(0,1,0), 180);
						bulletClone.transform.rotation = mytrans.rotation;
						player_sync_w_sim.TrasmitShootthrow (mytrans.rotation,present_wep);
						bulletClone.GetComponent<Rigidbody2D> ().AddForce ((-mytrans.right * propulsionForce),ForceMode2D.Impulse);
						mytrans.RotateAround (mytrans.position, new Vector3(0,1,0), 180);
						bulletClone.transform.localScale = artscalecach;

					}

					// Switches the player back to the earlier weapon, but only when the cooldown
					// let a throw through.
					transform.parent.parent.GetComponent<Weapon_Select_In_Player>().selected_Weapon = old_wep;
					transform.parent.parent.GetComponent<Weapon_Select_In_Player>().updateWeaponSelect();
				}
				// Cleared even when the cooldown blocked the throw, so another throw needs a new
				// touch.
				isPressed = false;
			}
		}
	}


	/// <summary>
	/// Joystick throw with the same spawn, transmit and weapon restore as TouchEnded, but with no
	/// finger or mode check, and isPressed is left alone.
	/// </summary>
	public void AnalogueShoot()
	{
		if(localPlayer)
		{
			if (Time.time > nextShoot) {
				transform.localPosition = Vector3.zero;
				nextShoot = Time.time + shootDelay;

				GameObject bulletClone;
				Vector3 vec = mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0);

				if (myanim.artscalecach.x == 1) {
					if (artscalecach.x == 1) {
						player_sync_w_sim.TrasmitShootthrow (mytrans.rotation,present_wep);
						bulletClone = Instantiate (bullet, vec, mytrans.rotation);
						Destroy (bulletClone, destroytime);
						if(bulletClone.GetComponent<greanade_throw>()!=null)
						{
							bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
						}
						else if(bulletClone.GetComponent<mine>()!=null)
						{
							bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
						}
						bulletClone.GetComponent<Rigidbody2D> ().AddForce ((mytrans.right * propulsionForce),ForceMode2D.Impulse);
						bulletClone.transform.localScale = artscalecach;
					} else {
						player_sync_w_sim.TrasmitShootthrow (mytrans.rotation,present_wep);
						bulletClone = Instantiate (bullet, vec, mytrans.rotation);
						Destroy (bulletClone, destroytime);
						if(bulletClone.GetComponent<greanade_throw>()!=null)
						{
							bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
						}
						else if(bulletClone.GetComponent<mine>()!=null)
						{
							bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
						}

						bulletClone.GetComponent<Rigidbody2D> ().AddForce ((-mytrans.right * propulsionForce),ForceMode2D.Impulse);
						bulletClone.transform.localScale = artscalecach;
					}
				} else if (artscalecach.x == 1) {

					bulletClone = Instantiate (bullet, vec, mytrans.rotation);
					Destroy (bulletClone, destroytime);
						if(bulletClone.GetComponent<greanade_throw>()!=null)
						{
							bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
						}
						else if(bulletClone.GetComponent<mine>()!=null)
						{
							bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
						}
					mytrans.RotateAround (mytrans.position, new Vector3(0,1,0), 180);
					bulletClone.transform.rotation = mytrans.rotation;
					player_sync_w_sim.TrasmitShootthrow (mytrans.rotation,present_wep);
					bulletClone.GetComponent<Rigidbody2D> ().AddForce ((mytrans.right * propulsionForce),ForceMode2D.Impulse);
					mytrans.RotateAround (mytrans.position, new Vector3(0,1,0), 180);
					bulletClone.transform.localScale = artscalecach;

				} else {

					bulletClone = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0), mytrans.rotation);
					Destroy (bulletClone, destroytime);
						if(bulletClone.GetComponent<greanade_throw>()!=null)
						{
							bulletClone.GetComponent<greanade_throw>().person_no = p_cont.personal_no;
						}
						else if(bulletClone.GetComponent<mine>()!=null)
						{
							bulletClone.GetComponent<mine>().person_no = p_cont.personal_no;
						}
					mytrans.RotateAround (mytrans.position, new Vector3(0,1,0), 180);
					bulletClone.transform.rotation = mytrans.rotation;
					player_sync_w_sim.TrasmitShootthrow (mytrans.rotation,present_wep);
					bulletClone.GetComponent<Rigidbody2D> ().AddForce ((-mytrans.right * propulsionForce),ForceMode2D.Impulse);
					mytrans.RotateAround (mytrans.position, new Vector3(0,1,0), 180);
					bulletClone.transform.localScale = artscalecach;
				}
			
				// Flags the aim joystick at this scene path as changed; an object with that
				// component must exist at the path.
				GameObject.Find("Ui/GUI user Controlls/Joystick/Aim").GetComponent<AnalogueControllerAim>().changed = true;
				transform.parent.parent.GetComponent<Weapon_Select_In_Player>().selected_Weapon = old_wep;
				transform.parent.parent.GetComponent<Weapon_Select_In_Player>().updateWeaponSelect();
			}
		}
	}

}
