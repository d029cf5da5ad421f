/*
 * Aims one player's gun in a networked 2D shooter and spawns its projectiles. For the local
 * player, TouchedScreen or AnalogueTouchedScreen set the gun's rotation and x-scale sign and pass
 * both to the Player_SyncWeaponAndShoot component on the grandparent object. TouchEnded or
 * AnalogueShoot then fire, gated by the nextShoot cooldown, and transmit the shot. shootBullet
 * spawns the same projectiles from a given rotation, with no cooldown, local-player check or
 * transmit. Every path instantiates the prefab chosen in OnEnable at a muzzle offset, pushes it
 * with an impulse, tags its owner and damage, and adds two spread pellets for a shotgun.
 */
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The gun must sit two levels below the player object. Start and the spawning code read
/// Player_SyncWeaponAndShoot, Player_SyncController and Animator from transform.parent.parent, and
/// OnEnable reads playercntroller_M from the direct parent.
/// </summary>
public class ShootBullet_M : TouchLogic{
	/// <summary>
	/// When true, each shot adds two pellets pushed sideways along the gun's up axis, one each way,
	/// for three projectiles in all. The pellet loops in TouchEnded and shootBullet read Bullet_Hit
	/// without a null check, so the prefab must carry it.
	/// </summary>
	public bool isshortgun;
	/// <summary>
	/// Id of the touch that began aiming; TouchEnded fires only when the ending touch has this id.
	/// TouchedScreen overwrites it on every accepted touch.
	/// </summary>
	int thisfingerid = 64;
	/// <summary>
	/// True from an accepted touch in TouchedScreen until a matching touch ends in TouchEnded.
	/// While it is true, TouchedScreen ignores touches with any other id.
	/// </summary>
	bool isPressed;
	Camera cam;
	/// <summary>
	/// Half the camera's pixel width, divided as integers before it is stored, so a 1081-pixel
	/// screen gives 540. TouchedScreen compares the touch x against it to tell the left half from
	/// the right.
	/// </summary>
	float halfscreenwidth;
	/// <summary>
	/// Assigned in Start, and every aiming or spawning method reads it, so they all rely on Start
	/// having run first.
	/// </summary>
	public Transform mytrans;
	/// <summary>
	/// Gun scale. The aim methods keep its x at 1 or -1, marking whether the gun art is mirrored
	/// against the player. It is copied onto every spawned projectile and decides whether impulses
	/// go along right or -right.
	/// </summary>
	public Vector2 artscalecach;

	/// <summary>
	/// Minimum seconds between shots from TouchEnded or AnalogueShoot; PerkShootDelay shrinks it.
	/// </summary>
	public float shootDelay;
	/// <summary>
	/// Time.time after which the next shot may fire. The test is strict: with shootDelay 0.5 and a
	/// shot at 3.0, a release at 3.5 is refused and one at 3.6 fires.
	/// </summary>
	float nextShoot;
	/// <summary>
	/// Projectile prefab picked from bulls in OnEnable; it stays null until the parent supplies a
	/// playercntroller_M.
	/// </summary>
	GameObject bullet;
	/// <summary>
	/// Projectile prefabs indexed by the parent's characterDress value.
	/// </summary>
	public GameObject []bulls;
	/// <summary>
	/// Sideways impulse for each shotgun pellet, applied once with sign -1 and once with +1.
	/// </summary>
	float shortgunSpread = 5f;
	/// <summary>
	/// Muzzle offset in the gun's local space. TransformPoint also applies the local scale, so with
	/// x scale -1 the muzzle lands 1.36 units along -right instead of +right.
	/// </summary>
	float fordwardfromcenter = 1.36f;
	float upfromcenter = 0.08f;

	/// <summary>
	/// Copied once in Start from the sync component, so later changes to isLocalPlayer are not
	/// seen. All input and firing methods do nothing unless it is true.
	/// </summary>
	bool localPlayer;
	Player_SyncWeaponAndShoot player_sync_w_sim;
	/// <summary>
	/// Impulse applied along the firing direction with ForceMode2D.Impulse, so the launch speed is
	/// this value divided by the projectile's Rigidbody2D mass. PerkIncSpeed raises it.
	/// </summary>
	public float propulsionForce = 10;
	/// <summary>
	/// The player's animatorcontroller. Its artscalecach.x is read as the player's facing, 1 or -1,
	/// and picks which spawning branch runs.
	/// </summary>
	animatorcontroller myanim;

	/// <summary>
	/// Seconds until each spawned projectile is destroyed; the Destroy call is scheduled right
	/// after Instantiate.
	/// </summary>
	public float destroytime = 10f;
	/// <summary>
	/// Source of personal_no, which is stamped on each projectile as its owner number.
	/// </summary>
	Player_SyncController p_cont;

	/// <summary>
	/// PlayerPrefs "Analogue" value, 0 when unset. Touch aiming in TouchedScreen and firing in
	/// TouchEnded run only when it is 0; the analogue methods do not check it.
	/// </summary>
	int ana_or_butt;

	/// <summary>
	/// Shot sound. Shots start it only when it is not already playing, so rapid fire never restarts
	/// it.
	/// </summary>
	AudioSource As;

    //**************************Perks*Upgrade*application*****************************
    float perkDam = 1;
    public void PerkShootDelay()
    {
        // Each call cuts the delay by 20 percent, and calls compound: 0.5 becomes 0.4, then 0.32.
        shootDelay = shootDelay * 0.8f;
    }
    public void PerkIncDamage()
    {
        // Compounds by 20 percent per call. After two calls perkDam is 1.44, so an AK bullet gets
        // decrease_amount 7 * 1.44 = 10.08.
        perkDam = perkDam * 1.2f;
    }
    public void PerkIncSpeed()
    {
        // Raises the launch impulse by 35 percent per call: 10 becomes 13.5, then 18.225.
        propulsionForce = propulsionForce * 1.35f;
    }
    //used by perk- in game of course
    public void PerkSilence()
    {
        // Mutes the first AudioSource on this object, which is the same component Start caches in
        // As. The shot code still calls Play on it.
        GetComponent<AudioSource>().volume = 0f;
    }
    //********************************************************************************


    Google_Play_Manager google;

	/// <summary>
	/// Caches the audio source, camera, network components, animator and the gun's starting scale.
	/// It runs after the first OnEnable, so OnEnable uses nothing cached here.
	/// </summary>
	void Start(){
		As = GetComponent<AudioSource> ();
		// The object is looked up twice; the second Find runs only after the first has succeeded.
		if (GameObject.Find ("Google Play Manager") != null) {
			google = GameObject.Find ("Google Play Manager").GetComponent<Google_Play_Manager> ();
		}
		ana_or_butt = PlayerPrefs.GetInt ("Analogue", 0);
		cam = Camera.main;
		// The grandparent is the player object carrying the network and controller components, so
		// Start requires the gun to be nested two levels under it.
		player_sync_w_sim = transform.parent.transform.parent.GetComponent<Player_SyncWeaponAndShoot> ();
		localPlayer = player_sync_w_sim.isLocalPlayer;
		p_cont = transform.parent.transform.parent.GetComponent <Player_SyncController>();
		halfscreenwidth = cam.pixelWidth / 2;
		myanim = GetComponentInParent<animatorcontroller>();
		mytrans = transform;
		// The starting scale is the cached value until aiming or setGunRotation changes it.
		artscalecach = mytrans.localScale;
	}

	/// <summary>
	/// Picks the projectile prefab on every enable, so a new characterDress takes effect the next
	/// time the gun is enabled. characterDress must be a valid index into bulls.
	/// </summary>
	void OnEnable(){
		if (transform.parent.GetComponent<playercntroller_M> () != null) {
			bullet = bulls [transform.parent.GetComponent<playercntroller_M> ().characterDress];
		}
	}


	/// <summary>
	/// Applies a rotation and scale supplied from outside and updates artscalecach, so later
	/// projectiles get the same scale. It needs mytrans, which is set in Start.
	/// </summary>
	public void setGunRotation(Quaternion playerRot, Vector2 scale){
		mytrans.rotation = playerRot;
		mytrans.localScale = scale;
		artscalecach = scale;
	}
		
		
	/// <summary>
	/// Spawns a shot from a supplied rotation. It uses the same prefab, owner tagging and damage as
	/// TouchEnded but has no cooldown, local-player check or transmit. The player's facing and the
	/// gun's x scale pick one of four branches. When the player faces 1, the gun's own rotation is
	/// used and ang is not read. Otherwise each projectile is rotated to ang and pushed along its
	/// own right axis.
	/// </summary>
	public void shootBullet(Quaternion ang){

		if (!As.isPlaying) {
			As.Play ();
		}

		// Muzzle position, computed before anything changes mytrans; only the pellet loop of the
		// last branch reads it.
		Vector3 spawnPoint = mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f);

		// Player facing 1: projectiles keep the gun's rotation.
		if (myanim.artscalecach.x == 1) {

			// Gun not mirrored, so the impulse goes along mytrans.right.
			if (artscalecach.x == 1) {
				// Spawned at the muzzle with the gun's rotation. Destroy, called right after,
				// schedules removal destroytime seconds later whatever happens to the projectile.
				GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
				Destroy (b, destroytime);
                
				// A projectile carries either Bullet_Hit or Grenade_hit_and_blast, and Bullet_Hit
				// is checked first. The owner number goes to whichever is found.
				if (b.GetComponent<Bullet_Hit> () != null) {
					b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
				} else if (b.GetComponent<Grenade_hit_and_blast>() != null) {
					b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
				}

				b.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
				// Copies the gun's ±1 x scale so the projectile art is mirrored the same way as
				// the gun.
				b.transform.localScale = artscalecach;

				if (b.GetComponent<Bullet_Hit> () != null) {
					// Player receives the player object's name; only bullets also receive a damage
					// value.
					b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
					// The Selected Weapon integer on the player's Animator sets damage. 1 gives 7
					// * perkDam, 2 and 5 give 4 * perkDam, and any other value leaves the prefab's
					// own decrease_amount. With perkDam 1.2, a pistol bullet gets 4.8.
					switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
					case 1://AK
                            b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
						break;
					case 2://pistol
                            b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						break;
					case 5:
                            b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						break;
					default:
						break;
					}
				} else if (b.GetComponent<Grenade_hit_and_blast>() != null) {
					// Grenades get the owner name but no damage value here.
					b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
				}


				// Adds two pellets for the shotgun, so three projectiles leave per shot.
				if (isshortgun == true) {
					// Runs for i = -1 and i = 1 only; the step of 2 skips 0, which would give no
					// sideways push.
					for (int i = -1; i < 2; i += 2) {
						GameObject a = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
						Destroy (a, destroytime);
						a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
						a.transform.rotation = mytrans.rotation;
						a.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
						// The second impulse pushes the pellet along the gun's up axis by i *
						// shortgunSpread, -5 then +5 with the default value. This fans the two
						// pellets out on either side of the main bullet.
						a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
						a.transform.localScale = artscalecach;
						if (a.GetComponent<Bullet_Hit> () != null) {
							a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
							switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
							case 1://AK
                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
						    break;
					        case 2://pistol
                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						    break;
					        case 5:
                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						    break;
					        default:
						    break;
					        }
						} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
							a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
						}
					}
				}

			} else {
				GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
				Destroy (b, destroytime);
				if (b.GetComponent<Bullet_Hit> () != null) {
					b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
				} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
					b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
				}
				b.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
				b.transform.localScale = artscalecach;
				if (b.GetComponent<Bullet_Hit> () != null) {
					b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
					switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
					case 1://AK
                            b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
						break;
					case 2://pistol
                            b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						break;
					case 5:
                            b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						break;
					default:
						break;
					}
				} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
					b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
				}

				// Same pellet fan as above, mirrored; the sideways push still uses +mytrans.up.
				if (isshortgun == true) {
					for (int i = -1; i < 2; i += 2) {
						GameObject a = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
						Destroy (a, destroytime);
						a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
						a.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
						a.transform.rotation = mytrans.rotation;
						a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
						a.transform.localScale = artscalecach;
						if (a.GetComponent<Bullet_Hit> () != null) {
							a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
							switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
							case 1://AK
                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
								break;
							case 2://pistol
                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
								break;
							case 5:
                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
								break;
							default:
								break;
							}
						} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
							a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
						}
					}
				}
			}
		} else {
			// Gun scale 1 while the player faces -1.
			if (artscalecach.x == 1) {
				GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
				Destroy (b, destroytime);
				if (b.GetComponent<Bullet_Hit> () != null) {
					b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
				} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
					b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
				}
				// The rotation must be set before b.transform.right is read on the next line, or
				// the push would follow the gun's rotation instead of ang.
				b.transform.rotation = ang;
				b.GetComponent<Rigidbody2D> ().AddForce (b.transform.right * propulsionForce, ForceMode2D.Impulse);
				b.transform.localScale = artscalecach;
				if (b.GetComponent<Bullet_Hit> () != null) {
					b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
					switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
					case 1://AK
                            b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
						break;
					case 2://pistol
                            b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						break;
					case 5:
                            b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						break;
					default:
						break;
					}
				} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
					b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
				}

				if (isshortgun == true) {
					for (int i = -1; i < 2; i += 2) {
						GameObject a = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
						Destroy (a, destroytime);
						a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
						a.transform.rotation = ang;
						// Pellets take their forward and sideways axes from the main bullet b,
						// which is already rotated to ang, so all three share one aim.
						a.GetComponent<Rigidbody2D> ().AddForce (b.transform.right * propulsionForce, ForceMode2D.Impulse);
						a.GetComponent<Rigidbody2D> ().AddForce (b.transform.up * i * shortgunSpread, ForceMode2D.Impulse);
						a.transform.localScale = artscalecach;
						if (a.GetComponent<Bullet_Hit> () != null) {
							a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
							switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
							case 1://AK
                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
								break;
							case 2://pistol
                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
								break;
							case 5:
                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
								break;
							default:
								break;
							}
						} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
							a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
						}
					}
				}
			} else {
				// Player and gun both mirrored: the main bullet is pushed along -right of ang.
				GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
				Destroy (b, destroytime);
				if (b.GetComponent<Bullet_Hit> () != null) {
					b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
				} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
					b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
				}
				b.transform.rotation = ang;
				b.GetComponent<Rigidbody2D> ().AddForce (-b.transform.right * propulsionForce, ForceMode2D.Impulse);
				b.transform.localScale = artscalecach;
				if (b.GetComponent<Bullet_Hit> () != null) {
					b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
					switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
					case 1://AK
                            b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
						break;
					case 2://pistol
                            b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						break;
					case 5:
                            b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
						break;
					default:
						break;
					}

				} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
					b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
				}

				if (isshortgun == true) {
					for (int i = -1; i < 2; i += 2) {
						// Uses the muzzle point computed at the top of the method.
						GameObject a = Instantiate (bullet, spawnPoint, mytrans.rotation);
						Destroy (a, destroytime);
						a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
						mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
						a.transform.rotation = ang;
						a.GetComponent<Rigidbody2D> ().AddForce (-b.transform.right * propulsionForce, ForceMode2D.Impulse);
						a.GetComponent<Rigidbody2D> ().AddForce (b.transform.up * i * shortgunSpread, ForceMode2D.Impulse);
						mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
						a.transform.localScale = artscalecach;
						if (a.GetComponent<Bullet_Hit> () != null) {
							a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
							switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
							case 1://AK
                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
								break;
							case 2://pistol
                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
								break;
							case 5:
                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
								break;
							default:
								break;
							}

						} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
							a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
						}
					}
				}
			}
		}


	}


	/// <summary>
	/// Aims the gun for the local player while a touch is held. A touch is accepted when none is
	/// held, or when it has the recorded id, so a second finger cannot take over the aim. The id
	/// and isPressed are recorded even when ana_or_butt is not 0, though no aiming happens then.
	/// </summary>
	void TouchedScreen(){

		if (localPlayer) {
			if (!isPressed || (currentTouch == thisfingerid && isPressed)) {
				if (ana_or_butt == 0) {
					// The origin of the ray through the touch serves as the world point under it,
					// with z cleared so the aim stays in the 2D plane.
					Ray ray = Camera.main.ScreenPointToRay (position);
					Vector3 touchPoint = ray.origin;
					touchPoint.z = 0;
					// Direction from the gun pivot to the touch point: a touch at (3, 2) with the
					// gun at (1, 1) gives (2, 1).
					Vector3 aimdirection = touchPoint - mytrans.position;
					aimdirection.z = 0;
					// Builds a look rotation toward the aim; only its x component is kept below,
					// moved into z.
					Quaternion angle = Quaternion.LookRotation (aimdirection);

					// Mirrors the gun when the touch is on the half of the screen opposite the
					// player's facing. On a 1080-pixel screen (half 540), a touch at x 300 while
					// the player faces 1 sets the gun's x scale to -1. A touch exactly at 540
					// passes neither test and gives scale 1.
					if ((position.x > halfscreenwidth && myanim.artscalecach.x == -1) || (position.x < halfscreenwidth && myanim.artscalecach.x == 1)) {//reverses player as well
						artscalecach.x = -1;
						mytrans.localScale = artscalecach;
						// The look rotation's x component becomes z, with its sign set by the
						// mirroring, so the gun tilts about the z axis only.
						angle.z = angle.x;
					} else {//reverses player as well
						artscalecach.x = 1;
						mytrans.localScale = artscalecach;
						angle.z = -angle.x;
					}

					// Clearing x and y leaves only the z and w parts, so the rotation applied to
					// the gun is about the z axis.
					angle.x = angle.y = 0;
					mytrans.rotation = angle;

					// Writes the new rotation and scale into the sync component's properties, then
					// passes the same pair to TrasmitRotations.
					player_sync_w_sim.NetworksyncGunRotation = mytrans.rotation;
					player_sync_w_sim.NetworksyncGunScale = artscalecach;
					player_sync_w_sim.TrasmitRotations (mytrans.rotation, artscalecach);
				}
			// Recorded after aiming: the first touch of a press gets in through !isPressed, and
			// later touches must match it.
			thisfingerid = currentTouch;
			isPressed = true;
			}
		}
	}


	/// <summary>
	/// Aims from an analogue stick vector centred on zero, not on the gun, and is not gated by
	/// isPressed or ana_or_butt. A stick with x &gt; 0 while the player faces -1, or x &lt; 0 while
	/// it faces 1, mirrors the gun; x exactly 0 gives scale 1.
	/// </summary>
	public void AnalogueTouchedScreen(Vector2 value){
		if (localPlayer) {
			// Subtracting zero only turns the 2D value into a Vector3 with z 0.
			Vector3 aimdirection = value - Vector2.zero;
			aimdirection.z = 0;
			Quaternion angle = Quaternion.LookRotation (aimdirection);

			if ((value.x > 0 && myanim.artscalecach.x == -1) || (value.x < 0 && myanim.artscalecach.x == 1)) {//reverses player as well
				artscalecach.x = -1;
				mytrans.localScale = artscalecach;
				angle.z = angle.x;
			} else {//reverses player as well
				artscalecach.x = 1;
				mytrans.localScale = artscalecach;
				angle.z = -angle.x;
			}

			// Same z-only rotation and network send as in TouchedScreen.
			angle.x = angle.y = 0;
			mytrans.rotation = angle;

			player_sync_w_sim.NetworksyncGunRotation = mytrans.rotation;
			player_sync_w_sim.NetworksyncGunScale = artscalecach;
			player_sync_w_sim.TrasmitRotations (mytrans.rotation, artscalecach);
		}
	}


	/// <summary>
	/// Fires when the aiming touch lifts, for the local player in touch mode. Within the cooldown
	/// nothing spawns, but isPressed is still cleared at the end, so the next touch can aim again.
	/// </summary>
	void TouchEnded(){//(shooting)

		if (localPlayer && currentTouch == thisfingerid && isPressed && ana_or_butt == 0) {
				// nextShoot is reset only when a shot actually fires.
				if (Time.time > nextShoot) {
					if (!As.isPlaying) {
						As.Play ();
					}
				// Calls an achievement method chosen by the gun object's name; any other name
				// calls none. It runs on every shot that passes the cooldown.
				if (google != null) {
				if (name == "Stickman_gun_0") {
					google.AchievementRifle ();
				} else if (name == "gun 2_0") {
					google.AchievementPistol ();
				} else if (name=="rocketlauncher_0") {
					google.AchievementGrenadeLauncher ();
				} else if (name == "rocketlaunch_0") {
					google.AchievementRocketLauncher ();
				} else if (name=="shortgun_0") {
					google.AchievementShotGun ();
				}
				}
						// Set before spawning, so the cooldown covers this shot whichever branch
						// follows.
						nextShoot = Time.time + shootDelay;
						// Muzzle point fixed before the gun is temporarily turned in the
						// mirrored-player branches; the pellets there spawn at this point.
						Vector3 spawnPoint = mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f);
						// Player facing 1: the shot is transmitted with the gun's unturned
						// rotation first, then spawned.
						if (myanim.artscalecach.x == 1) {
							if (artscalecach.x == 1) {
								player_sync_w_sim.TrasmitShootBullet (mytrans.rotation);
								GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
								Destroy (b, destroytime);

								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
								}

								b.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
								b.transform.localScale = artscalecach;
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1://AK
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
										break;
									case 2://pistol
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									case 5:
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									default:
										break;
									}
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}
								if (isshortgun == true) {
									for (int i = -1; i < 2; i += 2) {
										GameObject a = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
										Destroy (a, destroytime);
										a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
										a.transform.rotation = mytrans.rotation;
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
										a.transform.localScale = artscalecach;
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
											switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
											case 1://AK
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
											break;
											case 2://pistol
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											case 5:
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											default:
												break;
											}
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
										}
									}
								}

							} else {
								player_sync_w_sim.TrasmitShootBullet (mytrans.rotation);
								GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
								Destroy (b, destroytime);
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
								}
								b.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
								b.transform.localScale = artscalecach;
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1://AK
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
										break;
									case 2://pistol
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									case 5:
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									default:
										break;
									}
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}

								if (isshortgun == true) {
									for (int i = -1; i < 2; i += 2) {
										GameObject a = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
										Destroy (a, destroytime);
										a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
										a.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
										a.transform.rotation = mytrans.rotation;
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
										a.transform.localScale = artscalecach;
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
											switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
											case 1://AK
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
											break;
											case 2://pistol
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											case 5:
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											default:
												break;
											}

										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
										}
									}
								}
							}

						} else {
							if (artscalecach.x == 1) {
								GameObject b = Instantiate (bullet,mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
								Destroy (b, destroytime);
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
								}
								// The turn mirrors the gun's right axis in x. Aimed at 30 degrees,
								// right (0.87, 0.5) becomes (-0.87, 0.5), so the bullet heads up
								// and to the left. The position is unchanged because the pivot is
								// the gun's own position.
								mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);// so that bullet faces right direction
								b.transform.rotation = mytrans.rotation;
								// Transmitted while the gun is turned, so the rotation sent is the
								// mirrored one, unlike in the facing-1 branch.
								player_sync_w_sim.TrasmitShootBullet (mytrans.rotation);
								// The force is read while the gun is still turned; moving it after
								// the restoring turn would send the bullet the unmirrored way.
								b.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
								// The second 180-degree turn restores the gun, since two half
								// turns about the same axis make a full one.
								mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
								b.transform.localScale = artscalecach;
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1://AK
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
										break;
									case 2://pistol
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									case 5:
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									default:
										break;
									}
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}

								if (isshortgun == true) {
									for (int i = -1; i < 2; i += 2) {
										// Each pellet repeats the turn, push and restore, so this
										// loop turns the gun and restores it twice more.
										GameObject a = Instantiate (bullet, spawnPoint, mytrans.rotation);
										Destroy (a, destroytime);
										a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
										// Turned before the pellet's rotation and both impulses
										// are read, so forward and up come from the mirrored axes;
										// for a 30-degree aim, up (-0.5, 0.87) becomes (0.5,
										// 0.87).
										mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
										a.transform.rotation = mytrans.rotation;
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
										mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
										a.transform.localScale = artscalecach;
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
											switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
											case 1://AK
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
											break;
											case 2://pistol
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											case 5:
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											default:
												break;
											}
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
										}
									}
								}
							} else {
								GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
								Destroy (b, destroytime);
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
								}
								mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);// so that bullet faces right direction
								b.transform.rotation = mytrans.rotation;
								player_sync_w_sim.TrasmitShootBullet (mytrans.rotation);//transmit before object destroyed
								// Read while the gun is turned; for a 30-degree aim, -right of the
								// turned gun is (0.87, -0.5).
								b.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
								mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
								b.transform.localScale = artscalecach;
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1://AK
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
										break;
									case 2://pistol
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									case 5:
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									default:
										break;
									}
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}

								// Pellet fan for this case, pushed along -right and up of the
								// turned gun.
								if (isshortgun == true) {
									for (int i = -1; i < 2; i += 2) {
										GameObject a = Instantiate (bullet, spawnPoint, mytrans.rotation);
										Destroy (a, destroytime);
										a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
										mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
										a.transform.rotation = mytrans.rotation;
										a.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
										mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
										a.transform.localScale = artscalecach;
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
											switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
											case 1://AK
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
											break;
											case 2://pistol
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											case 5:
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											default:
												break;
											}
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
										}
									}
								}
							}
						}
					}
					// Cleared on every matching release, whether or not the cooldown let a shot
					// fire.
					isPressed = false;
			}
		}


	/// <summary>
	/// Fires for the local player from the analogue control. It has the same cooldown,
	/// achievements, transmit and four spawning branches as TouchEnded, but no touch id, isPressed
	/// or ana_or_butt checks. Unlike TouchEnded, its pellet loops check for Bullet_Hit or
	/// Grenade_hit_and_blast before setting the owner number.
	/// </summary>
	public void AnalogueShoot(){
		if (localPlayer && Time.time > nextShoot) {
			if (!As.isPlaying) {
				As.Play ();
			}
					// Same name-to-achievement mapping as in TouchEnded.
					if (google != null) {
					if (name == "Stickman_gun_0") {
						google.AchievementRifle ();
					} else if (name == "gun 2_0") {
						google.AchievementPistol ();
					} else if (name=="rocketlauncher_0") {
						google.AchievementGrenadeLauncher ();
					} else if (name == "rocketlaunch_0") {
						google.AchievementRocketLauncher ();
					} else if (name=="shortgun_0") {
						google.AchievementShotGun ();
					}
					}

						// The cooldown begins with this shot.
						nextShoot = Time.time + shootDelay;
						Vector3 spawnPoint = mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f);
						// Player facing 1: the shot is transmitted with the gun's rotation, then
						// spawned along ±right.
						if (myanim.artscalecach.x == 1) {
							if (artscalecach.x == 1) {
								player_sync_w_sim.TrasmitShootBullet (mytrans.rotation);
								GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
								Destroy (b, destroytime);

								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
								}

								b.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
								b.transform.localScale = artscalecach;
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1://AK
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
										break;
									case 2://pistol
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									case 5:
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									default:
										break;
									}
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}
								if (isshortgun == true) {
									// Each pellet's owner number goes to whichever hit component
									// the prefab has, so a grenade-style prefab also works with
									// isshortgun here.
									for (int i = -1; i < 2; i += 2) {
										GameObject a = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
										Destroy (a, destroytime);
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
										}

										a.transform.rotation = mytrans.rotation;
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
										a.transform.localScale = artscalecach;
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
											switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
											case 1://AK
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
											break;
											case 2://pistol
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											case 5:
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											default:
												break;
											}
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
										}
									}
								}

							} else {
								// Mirrored gun with the player facing 1: same transmit, with
								// impulses along -mytrans.right.
								player_sync_w_sim.TrasmitShootBullet (mytrans.rotation);
								GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
								Destroy (b, destroytime);
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
								}
								b.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
								b.transform.localScale = artscalecach;
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1://AK
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
										break;
									case 2://pistol
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									case 5:
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									default:
										break;
									}
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}

								if (isshortgun == true) {
									for (int i = -1; i < 2; i += 2) {
										GameObject a = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
										Destroy (a, destroytime);
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
										}

										a.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
										a.transform.rotation = mytrans.rotation;
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
										a.transform.localScale = artscalecach;
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
											switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
											case 1://AK
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
											break;
											case 2://pistol
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											case 5:
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											default:
												break;
											}

										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
										}
									}
								}
							}

						} else {
							if (artscalecach.x == 1) {
								GameObject b = Instantiate (bullet,mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
								Destroy (b, destroytime);
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
								}
								mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);// so that bullet faces right direction
								b.transform.rotation = mytrans.rotation;
								// The rotation passed to TrasmitShootBullet is the turned one.
								player_sync_w_sim.TrasmitShootBullet (mytrans.rotation);
								b.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
								// Restores the gun; the bullet keeps the turned rotation and the
								// impulse it already received.
								mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
								b.transform.localScale = artscalecach;
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1://AK
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
										break;
									case 2://pistol
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									case 5:
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									default:
										break;
									}
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}

								if (isshortgun == true) {
									for (int i = -1; i < 2; i += 2) {
										// Pellets spawn at the muzzle point computed before any
										// turn in this call.
										GameObject a = Instantiate (bullet, spawnPoint, mytrans.rotation);
										Destroy (a, destroytime);
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
										}
										// Turn, push and restore for each pellet; the gun is back
										// in its aimed rotation after every iteration.
										mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
										a.transform.rotation = mytrans.rotation;
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
										mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
										a.transform.localScale = artscalecach;
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
											switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
											case 1://AK
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
											break;
											case 2://pistol
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											case 5:
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											default:
												break;
											}
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
										}
									}
								}
							} else {
								GameObject b = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
								Destroy (b, destroytime);
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
								}
								mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);// so that bullet faces right direction
								b.transform.rotation = mytrans.rotation;
								player_sync_w_sim.TrasmitShootBullet (mytrans.rotation);//transmit before object destroyed
								b.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
								mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
								b.transform.localScale = artscalecach;
								if (b.GetComponent<Bullet_Hit> () != null) {
									b.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									// Damage by selected weapon, as in every other branch: 7, 4 or
									// 4 times perkDam for values 1, 2 or 5.
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1://AK
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
										break;
									case 2://pistol
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
										break;
									case 5:
                                        b.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam; ;
										break;
									default:
										break;
									}
								} else if (b.GetComponent<Grenade_hit_and_blast> () != null) {
									b.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}

								// Final pellet fan. Each pellet is tagged with its owner, the gun
								// is turned, the pellet is pushed along -right and ±up of the
								// turned gun, and the gun is restored before the next pellet.
								if (isshortgun == true) {
									for (int i = -1; i < 2; i += 2) {
										GameObject a = Instantiate (bullet, spawnPoint, mytrans.rotation);
										Destroy (a, destroytime);
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().person_no = p_cont.personal_no;
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().person_no = p_cont.personal_no;
										}
										mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
										a.transform.rotation = mytrans.rotation;
										a.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
										a.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
										mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180f);
										// Pellets take the gun's ±1 x scale, the same as the main
										// bullet.
										a.transform.localScale = artscalecach;
										if (a.GetComponent<Bullet_Hit> () != null) {
											a.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
											switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
											case 1://AK
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 7f * perkDam;
											break;
											case 2://pistol
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											case 5:
                                                a.GetComponent<Bullet_Hit>().decrease_amount = 4f * perkDam;
											break;
											default:
												break;
											}
										} else if (a.GetComponent<Grenade_hit_and_blast> () != null) {
											a.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
										}
									}
								}
							}
						}
				}
	}

}
