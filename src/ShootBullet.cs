/*
 * Aims a gun sprite on a character and spawns projectile prefabs when it fires, with two input
 * modes chosen by the saved "Analogue" preference. In touch mode (value 0), TouchedScreen lets one
 * finger claim the gun and turns it toward the touched world point, and TouchEnded fires when that
 * finger lifts. In the other mode, the caller passes a stick vector to AnalogueTouchedScreen and
 * calls AnalogueShoot to fire. Both firing paths share the nextShoot cooldown, the mirrored
 * artscalecach scale written while aiming, and the bullet prefab picked by changeGun. Each shot
 * spawns one projectile, or three when isshortgun is set, pushes each with an impulse and tags it
 * with the grandparent object's name. Start caches cam, mytrans and myanim, so aiming and firing
 * rely on it having run first.
 */
using UnityEngine;

public class ShootBullet : TouchLogic {

    /// <summary>
    /// When true, each shot adds two extra projectiles pushed sideways by plus and minus
    /// shortgunSpread, for three projectiles in all.
    /// </summary>
    public bool isshortgun;
    /// <summary>
    /// isPressed and thisfingerid together let one finger own the gun: while isPressed is true,
    /// only the touch whose currentTouch equals thisfingerid can aim or fire.
    /// </summary>
    private bool isPressed;
    /// <summary>
    /// 64 is only the value held before any finger has claimed the gun.
    /// </summary>
    private int thisfingerid = 64;
    /// <summary>
    /// Size of the sideways impulse along the gun's up axis that each extra shotgun projectile gets
    /// on top of the forward propulsionForce.
    /// </summary>
    private float shortgunSpread = 5f;
    private Camera cam;
    private float halfscreenwidth;
    private Transform mytrans;
    /// <summary>
    /// Cached local scale of this gun. Only x is changed, to 1 or -1, and the value is also copied
    /// onto every spawned projectile so it mirrors the same way.
    /// </summary>
    private Vector2 artscalecach;
    /// <summary>
    /// Minimum gap in seconds between shots. nextShoot holds the Time.time that must be passed
    /// before the next shot, and touch and analogue firing share it.
    /// </summary>
    public float shootDelay;
    private float nextShoot;
    /// <summary>
    /// Muzzle offset in the gun's local space. TransformPoint applies the gun's scale, so when
    /// artscalecach.x is -1 the forward 1.36 lands on the mirrored side.
    /// </summary>
    private float fordwardfromcenter = 1.36f;
    private float upfromcenter = 0.08f;
    private GameObject bullet;
    /// <summary>
    /// Projectile prefabs, indexed by the saved "Character" preference in changeGun.
    /// </summary>
    public GameObject[] bulls;
    /// <summary>
    /// Found on a parent in Start. Its artscalecach.x decides which aiming and firing branch runs:
    /// 1 selects one set of branches and any other value selects the other set.
    /// </summary>
    private animatorcontroller myanim;
    public float propulsionForce = 10f;
    public float destroytime = 10f;
	/// <summary>
	/// Saved "Analogue" preference. 0 turns on aiming in TouchedScreen and firing in TouchEnded;
	/// any other value leaves aiming and firing to AnalogueTouchedScreen and AnalogueShoot.
	/// </summary>
	private int ana_or_butt;
	private Google_Play_Manager google;
	private AudioSource As;

	void Start(){
		As = GetComponent<AudioSource> ();
		// google stays null when no object with this name exists at Start, and then every
		// achievement call is skipped.
		if (GameObject.Find ("Google Play Manager") != null) {
			google = GameObject.Find ("Google Play Manager").GetComponent<Google_Play_Manager> ();
		}
		cam = Camera.main;
		// The preference is read once here, so a later change to it takes effect only when Start
		// runs again on a new instance.
		ana_or_butt = PlayerPrefs.GetInt ("Analogue", 0);
		// pixelWidth is an int, so this is integer division: a 1081-pixel-wide view gives 540.
		halfscreenwidth = (cam.pixelWidth / 2);
		myanim = GetComponentInParent<animatorcontroller> ();
		mytrans = transform;
		artscalecach = mytrans.localScale;
	}

    /// <summary>
    /// OnEnable runs on every activation, so re-enabling the gun picks up the current Character
    /// preference.
    /// </summary>
    void OnEnable() {
        changeGun();
    }

    /// <summary>
    /// Assigns only when the direct parent has a playercontroller; otherwise bullet keeps whatever
    /// it held before. The "Character" value (default 0) must be a valid index into bulls.
    /// </summary>
    public void changeGun() {
        if (transform.parent.GetComponent<playercontroller>() != null) {
            bullet = bulls[PlayerPrefs.GetInt("Character", 0)];
        }
    }

    /// <summary>
    /// Reads currentTouch and position, which come from TouchLogic. Nothing in this class calls it.
    /// </summary>
    void TouchedScreen() {
		// Passes when no finger owns the gun yet, or when the owning finger touches again. Any
		// other finger is ignored until TouchEnded releases the claim.
		if(isPressed == false || (currentTouch == thisfingerid && isPressed == true)){
			if (ana_or_butt == 0) {
				// The ray origin is the touch point converted to world space. Zeroing z keeps the
				// aim in the plane of the 2D scene.
				Vector3 v = Camera.main.ScreenPointToRay (position).origin;
				v.z = 0f;
				Vector3 aimdirection = v - mytrans.position;
				aimdirection.z = 0f;
				// LookRotation of an in-plane direction mixes a turn about y with a tilt about x.
				// The lines below keep only the tilt part and move it onto z.
				Quaternion aimrotation = Quaternion.LookRotation (aimdirection);
				// Mirrors the gun when the touch is right of the midpoint while
				// myanim.artscalecach.x is -1, or left of it while that value is 1. A touch
				// exactly on the midpoint takes the else branch.
				if ((position.x > halfscreenwidth && myanim.artscalecach.x == -1f) || (position.x < halfscreenwidth && myanim.artscalecach.x == 1f)) {
					artscalecach.x = -1f;
					mytrans.localScale = artscalecach;
					aimrotation.z = aimrotation.x;
				} else {
					artscalecach.x = 1f;
					mytrans.localScale = artscalecach;
					aimrotation.z = -aimrotation.x;
				}
				// After zeroing, only z and w remain, which is a turn about z. Example: aiming
				// along (1,1) gives about (-0.27, 0.65, 0.27, 0.65); the else branch yields (0, 0,
				// 0.27, 0.65), the direction of a 45° turn. Aiming along (-1,1) has the same x of
				// -0.27, so left versus right comes only from the localScale flip.
				aimrotation.x = aimrotation.y = 0f;
				mytrans.rotation = aimrotation;
				}
		// The claim is taken even when ana_or_butt is nonzero, so in analogue mode a finger still
		// locks out others until TouchEnded sees it.
		this.thisfingerid = currentTouch;
        this.isPressed = true;
		}
    }

	/// <summary>
	/// Same roll trick as TouchedScreen, but the stick vector is used as the direction itself, and
	/// the side test uses the sign of value.x instead of the screen midpoint. A value.x of 0 takes
	/// the else branch.
	/// </summary>
	public void AnalogueTouchedScreen(Vector2 value){
		// The Vector2 result widens to a Vector3 with z already 0.
		Vector3 v = value - Vector2.zero;
		v.z = 0f;
		Quaternion aimrotation = Quaternion.LookRotation (v);
		if ((value.x > 0f && myanim.artscalecach.x == -1f) || (value.x < 0f && myanim.artscalecach.x == 1f)) {
			artscalecach.x = -1f;
			mytrans.localScale = artscalecach;
			aimrotation.z = aimrotation.x;
		} else {
			artscalecach.x = 1f;
			mytrans.localScale = artscalecach;
			aimrotation.z = -aimrotation.x;
		}
		aimrotation.x = aimrotation.y = 0f;
		mytrans.rotation = aimrotation;
	}



	void TouchEnded(){
		// Only the owning finger in touch mode can fire. In analogue mode isPressed is never
		// cleared here, so the first claiming finger keeps ownership.
		if(currentTouch == thisfingerid && isPressed == true && ana_or_butt == 0){
			// The comparison is strict: with shootDelay 0.5 and a shot at time 10, nextShoot
			// becomes 10.5 and a release at exactly 10.5 does not fire.
			if (Time.time > nextShoot) {
				// The sound is not restarted when it is still playing from an earlier shot.
				if (!As.isPlaying) {
					As.Play ();
				}
				if (google != null) {
					// The achievement is chosen by this object's exact name. Any other name fires
					// without an achievement call.
					if (this.name == "Stickman_gun_0") {
						google.AchievementRifle ();
					} else if (this.name == "gun 2_0") {
						google.AchievementPistol ();
					} else if (this.name == "rocketlauncher_0") {
						google.AchievementGrenadeLauncher ();
					} else if (this.name == "rocketlaunch_0") {
						google.AchievementRocketLauncher ();
					} else if (this.name == "shortgun_0") {
						google.AchievementShotGun ();
					}
				}
				nextShoot = Time.time + shootDelay;
				GameObject Bullet;
				// The muzzle point is computed once, before any temporary rotation below, and
				// every projectile of this shot spawns there.
				Vector3 b = mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f);
				// Four branches: myanim facing 1 or not, crossed with the gun's own scale of 1 or
				// -1. They differ only in which way the forward impulse points.
				if (myanim.artscalecach.x == 1f) {
					if (artscalecach.x == 1f) {
						Bullet = Instantiate (bullet, b, mytrans.rotation);
						// Removal is scheduled after destroytime seconds, whether or not the
						// projectile hits anything first.
						Destroy (Bullet, destroytime);
						// Negative scale does not change transform.right, so when facing and gun
						// scale are both 1 the impulse goes along +right.
						Bullet.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
						// Copies the gun's mirror state, so a projectile spawned from a mirrored
						// gun is drawn mirrored too.
						Bullet.transform.localScale = artscalecach;
						if (Bullet.GetComponent<Bullet_Hit> () != null) {
							// Tags the projectile with the name of the gun's grandparent. This
							// assumes the gun sits two levels below an object that has an
							// Animator.
							Bullet.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
							// Sets decrease_amount to 7 for weapon 1 and to 4 for weapons 2 and 5.
							// Any other value leaves the prefab's own decrease_amount unchanged.
							switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
							case 1:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
								break;
							case 2:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
								break;
							case 5:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
								break;
							}
						} else if (Bullet.GetComponent<Grenade_hit_and_blast> () != null) {
							Bullet.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
						}
						if (isshortgun) {
							// The loop runs for i = -1 and then i = 1, giving one extra projectile
							// on each side of the main one.
							for (int i = -1; i < 2; i += 2) {
								GameObject Bullet2 = Instantiate (bullet, b, mytrans.rotation);
								Destroy (Bullet2, destroytime);
								Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
								// With the defaults, each extra projectile gets 10 forward plus 5
								// along -up for i = -1 and along +up for i = 1, so the three
								// spread into a fan.
								Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
								Bullet2.transform.localScale = artscalecach;
								if (Bullet2.GetComponent<Bullet_Hit> () != null) {
									Bullet2.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
										break;
									case 2:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
										break;
									case 5:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
										break;
									}
								} else if (Bullet2.GetComponent<Grenade_hit_and_blast> () != null) {
									Bullet2.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}
							}
						}
					} else {
						Bullet = Instantiate (bullet, b, mytrans.rotation);
						Destroy (Bullet, destroytime);
						// Here the gun is mirrored (scale x -1) while the facing value is 1.
						// Mirroring flips the sprite but not right, so the impulse is negated to
						// follow the visible barrel.
						Bullet.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
						Bullet.transform.localScale = artscalecach;
						if (Bullet.GetComponent<Bullet_Hit> () != null) {
							Bullet.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
							switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
							case 1:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
								break;
							case 2:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
								break;
							case 5:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
								break;
							}
						} else if (Bullet.GetComponent<Grenade_hit_and_blast> () != null) {
							Bullet.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
						}
						if (isshortgun) {
							for (int i = -1; i < 2; i += 2) {
								GameObject Bullet2 = Instantiate (bullet, b, mytrans.rotation);
								Destroy (Bullet2, destroytime);
								Bullet2.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
								Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
								Bullet2.transform.localScale = artscalecach;
								if (Bullet2.GetComponent<Bullet_Hit> () != null) {
									Bullet2.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
										break;
									case 2:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
										break;
									case 5:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
										break;
									}
								} else if (Bullet2.GetComponent<Grenade_hit_and_blast> () != null) {
									Bullet2.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}
							}
						}
					}
				} else {
					// When myanim.artscalecach.x is not 1, the gun is turned 180° about world y
					// just long enough to read the flipped orientation for the projectile's
					// rotation and impulse.
					if (artscalecach.x == 1f) {
						Bullet = Instantiate (bullet, b, mytrans.rotation);
						Destroy (Bullet, destroytime);
						// Turning about world y reverses the gun's right axis in the plane. The
						// projectile's rotation and its forward push are then taken from that
						// flipped state.
						mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
						Bullet.transform.rotation = mytrans.rotation;
						Bullet.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
						// The second 180° turn completes a full turn, so the gun's rotation is
						// back where aiming left it before the next shot or aim update.
						mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
						Bullet.transform.localScale = artscalecach;
						if (Bullet.GetComponent<Bullet_Hit> () != null) {
							Bullet.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
							switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
							case 1:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
								break;
							case 2:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
								break;
							case 5:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
								break;
							}
						} else if (Bullet.GetComponent<Grenade_hit_and_blast> () != null) {
							Bullet.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
						}
						if (isshortgun) {
							for (int i = -1; i < 2; i += 2) {
								GameObject Bullet2 = Instantiate (bullet, b, mytrans.rotation);
								Destroy (Bullet2, destroytime);
								// The flip and its undo are repeated for each extra projectile.
								// Its up axis is read while flipped, so the sideways spread
								// mirrors along with it.
								mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
								Bullet2.transform.rotation = mytrans.rotation;
								Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
								Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
								mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
								Bullet2.transform.localScale = artscalecach;
								if (Bullet2.GetComponent<Bullet_Hit> () != null) {
									Bullet2.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
										break;
									case 2:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
										break;
									case 5:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
										break;
									}
								} else if (Bullet2.GetComponent<Grenade_hit_and_blast> () != null) {
									Bullet2.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}
							}
						}
					} else {
						// This TransformPoint call yields the same point as b, because nothing has
						// moved the gun since b was computed.
						Bullet = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
						Destroy (Bullet, destroytime);
						mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
						Bullet.transform.rotation = mytrans.rotation;
						// Both the facing and the gun's scale are flipped here, so the impulse
						// goes along -right of the temporarily turned gun.
						Bullet.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
						mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
						Bullet.transform.localScale = artscalecach;
						if (Bullet.GetComponent<Bullet_Hit> () != null) {
							Bullet.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
							switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
							case 1:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
								break;
							case 2:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
								break;
							case 5:
								Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
								break;
							}
						} else if (Bullet.GetComponent<Grenade_hit_and_blast> () != null) {
							Bullet.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
						}
						if (isshortgun) {
							for (int i = -1; i < 2; i += 2) {
								GameObject Bullet2 = Instantiate (bullet, b, mytrans.rotation);
								Destroy (Bullet2, destroytime);
								mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
								Bullet2.transform.rotation = mytrans.rotation;
								Bullet2.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
								Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
								mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
								Bullet2.transform.localScale = artscalecach;
								if (Bullet2.GetComponent<Bullet_Hit> () != null) {
									Bullet2.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
									switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
									case 1:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
										break;
									case 2:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
										break;
									case 5:
										Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
										break;
									}
								} else if (Bullet2.GetComponent<Grenade_hit_and_blast> () != null) {
									Bullet2.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
								}
							}
						}
					}
				}
			}
			// The claim is released even when the cooldown blocked the shot, so a release too soon
			// after the last shot is used up without firing.
			this.isPressed = false;
		}
	}

	/// <summary>
	/// Same firing body as TouchEnded, but with no finger, mode or isPressed checks, so the caller
	/// alone decides when to fire. The cooldown still applies.
	/// </summary>
	public void AnalogueShoot(){
		if (Time.time > nextShoot) {
			if (!As.isPlaying) {
				As.Play ();
			}
			if (google != null) {
				if (this.name == "Stickman_gun_0") {
					google.AchievementRifle ();
				} else if (this.name == "gun 2_0") {
					google.AchievementPistol ();
				} else if (this.name == "rocketlauncher_0") {
					google.AchievementGrenadeLauncher ();
				} else if (this.name == "rocketlaunch_0") {
					google.AchievementRocketLauncher ();
				} else if (this.name == "shortgun_0") {
					google.AchievementShotGun ();
				}
			}
			// Shares nextShoot with TouchEnded, so the two firing paths cannot bypass each other's
			// cooldown.
			nextShoot = Time.time + shootDelay;
			GameObject Bullet;
			Vector3 b = mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f);
			// Same branch choice as in TouchEnded: the facing value from myanim, then this gun's
			// own mirror scale written by the last aim call.
			if (myanim.artscalecach.x == 1f) {
				if (artscalecach.x == 1f) {
					Bullet = Instantiate (bullet, b, mytrans.rotation);
					Destroy (Bullet, destroytime);
					Bullet.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
					Bullet.transform.localScale = artscalecach;
					if (Bullet.GetComponent<Bullet_Hit> () != null) {
						Bullet.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
						switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
						case 1:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
							break;
						case 2:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
							break;
						case 5:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
							break;
						}
					} else if (Bullet.GetComponent<Grenade_hit_and_blast> () != null) {
						Bullet.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
					}
					if (isshortgun) {
						// Two extra projectiles for i = -1 and i = 1, as in the touch path.
						for (int i = -1; i < 2; i += 2) {
							GameObject Bullet2 = Instantiate (bullet, b, mytrans.rotation);
							Destroy (Bullet2, destroytime);
							Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
							Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
							Bullet2.transform.localScale = artscalecach;
							if (Bullet2.GetComponent<Bullet_Hit> () != null) {
								Bullet2.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
								switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
								case 1:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
									break;
								case 2:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
									break;
								case 5:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
									break;
								}
							} else if (Bullet2.GetComponent<Grenade_hit_and_blast> () != null) {
								Bullet2.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
							}
						}
					}
				} else {
					Bullet = Instantiate (bullet, b, mytrans.rotation);
					Destroy (Bullet, destroytime);
					// The mirrored gun under facing value 1 pushes along -right, because negative
					// scale leaves the right axis unchanged.
					Bullet.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
					Bullet.transform.localScale = artscalecach;
					if (Bullet.GetComponent<Bullet_Hit> () != null) {
						Bullet.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
						switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
						case 1:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
							break;
						case 2:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
							break;
						case 5:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
							break;
						}
					} else if (Bullet.GetComponent<Grenade_hit_and_blast> () != null) {
						Bullet.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
					}
					if (isshortgun) {
						for (int i = -1; i < 2; i += 2) {
							GameObject Bullet2 = Instantiate (bullet, b, mytrans.rotation);
							Destroy (Bullet2, destroytime);
							Bullet2.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
							Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
							Bullet2.transform.localScale = artscalecach;
							if (Bullet2.GetComponent<Bullet_Hit> () != null) {
								Bullet2.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
								switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
								case 1:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
									break;
								case 2:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
									break;
								case 5:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
									break;
								}
							} else if (Bullet2.GetComponent<Grenade_hit_and_blast> () != null) {
								Bullet2.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
							}
						}
					}
				}
			} else {
				// When the facing value is not 1, the temporary 180° flip about world y below
				// supplies the projectile's rotation and impulse direction.
				if (artscalecach.x == 1f) {
					Bullet = Instantiate (bullet, b, mytrans.rotation);
					Destroy (Bullet, destroytime);
					// Gun rotation is changed between the two RotateAround calls. Anything that
					// reads it there sees the flipped orientation.
					mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
					Bullet.transform.rotation = mytrans.rotation;
					Bullet.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
					mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
					Bullet.transform.localScale = artscalecach;
					if (Bullet.GetComponent<Bullet_Hit> () != null) {
						Bullet.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
						switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
						case 1:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
							break;
						case 2:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
							break;
						case 5:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
							break;
						}
					} else if (Bullet.GetComponent<Grenade_hit_and_blast> () != null) {
						Bullet.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
					}
					if (isshortgun) {
						for (int i = -1; i < 2; i += 2) {
							GameObject Bullet2 = Instantiate (bullet, b, mytrans.rotation);
							Destroy (Bullet2, destroytime);
							mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
							Bullet2.transform.rotation = mytrans.rotation;
							Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.right * propulsionForce, ForceMode2D.Impulse);
							Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
							mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
							Bullet2.transform.localScale = artscalecach;
							if (Bullet2.GetComponent<Bullet_Hit> () != null) {
								Bullet2.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
								switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
								case 1:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
									break;
								case 2:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
									break;
								case 5:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
									break;
								}
							} else if (Bullet2.GetComponent<Grenade_hit_and_blast> () != null) {
								Bullet2.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
							}
						}
					}
				} else {
					// Spawns at the same muzzle point as b.
					Bullet = Instantiate (bullet, mytrans.TransformPoint (fordwardfromcenter, upfromcenter, 0f), mytrans.rotation);
					Destroy (Bullet, destroytime);
					mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
					Bullet.transform.rotation = mytrans.rotation;
					Bullet.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
					mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
					Bullet.transform.localScale = artscalecach;
					if (Bullet.GetComponent<Bullet_Hit> () != null) {
						Bullet.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
						switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
						case 1:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
							break;
						case 2:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
							break;
						case 5:
							Bullet.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
							break;
						}
					} else if (Bullet.GetComponent<Grenade_hit_and_blast> () != null) {
						Bullet.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
					}
					// The extra projectiles repeat the flip and undo one at a time, so the gun is
					// back in its aimed rotation after the loop ends.
					if (isshortgun) {
						for (int i = -1; i < 2; i += 2) {
							GameObject Bullet2 = Instantiate (bullet, b, mytrans.rotation);
							Destroy (Bullet2, destroytime);
							mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
							Bullet2.transform.rotation = mytrans.rotation;
							Bullet2.GetComponent<Rigidbody2D> ().AddForce (-mytrans.right * propulsionForce, ForceMode2D.Impulse);
							Bullet2.GetComponent<Rigidbody2D> ().AddForce (mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
							mytrans.RotateAround (mytrans.position, new Vector3 (0f, 1f, 0f), 180f);
							Bullet2.transform.localScale = artscalecach;
							if (Bullet2.GetComponent<Bullet_Hit> () != null) {
								Bullet2.GetComponent<Bullet_Hit> ().Player = transform.parent.transform.parent.gameObject.name;
								switch (transform.parent.transform.parent.GetComponent<Animator> ().GetInteger ("Selected Weapon")) {
								case 1:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 7f;
									break;
								case 2:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
									break;
								case 5:
									Bullet2.GetComponent<Bullet_Hit> ().decrease_amount = 4f;
									break;
								}
							} else if (Bullet2.GetComponent<Grenade_hit_and_blast> () != null) {
								Bullet2.GetComponent<Grenade_hit_and_blast> ().Player = transform.parent.transform.parent.gameObject.name;
							}
						}
					}
				}
			}
		}
	}
}
