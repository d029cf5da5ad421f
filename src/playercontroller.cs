using UnityEngine;
using System.Collections;

public class playercontroller : MonoBehaviour {

	private bool iscrouching;

	private float speed = 10f;
	private float jumpvelocity = 21f;

	private LayerMask floorMask;
	private Transform mytrans;
	private Transform tagground;
	private Transform tagceil;
	private float height;
	private Rigidbody2D mybody;
	private float hinput;
	private Game_Manager gm;

	private animatorcontroller myanim;
	private bool isgrounded;
	private bool restruct_move;
	private int restruct_blocks;

	//if you can move in air
	private bool canmoveinair = true;

	private Player_Health p_health;

	// Use this for initialization
	void Start () {

		// The ground and ceiling linecasts only detect layer 11.
		floorMask = 1 << 11;
		p_health = GetComponent<Player_Health> ();
		mytrans = GetComponentInParent<Transform> ();

		//add the team weapons to the selected gun arrays
		for (int i = 0; i < 5; i++) {
			// Children at indices 2 to 6 must each carry ShootBullet, or this throws.
			transform.GetChild (i+2).GetComponent<ShootBullet> ().changeGun ();
		}

		//sets the animator for the used character
		switch (PlayerPrefs.GetInt ("Character", 0)) {
		case 0:
			GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player cat 1/cat 1") as RuntimeAnimatorController;
			break;
		case 1:
			GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player ninja 1/ninja 1") as RuntimeAnimatorController;
			break;
		case 2:
			GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player panda 1/Panda 1") as RuntimeAnimatorController;
			break;
		case 3:
			GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player zombie 1/zombie 1") as RuntimeAnimatorController;
			break;
		case 4:
			GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player stickman 1/Player_Animation") as RuntimeAnimatorController;
			break;
		}
	}
		
	void Awake(){
		gm = GameObject.FindGameObjectWithTag ("Stage").GetComponent<Game_Manager>();
		myanim = GetComponent<animatorcontroller> ();
		height = GetComponent<Renderer> ().bounds.size.y;
		mybody = GetComponentInParent <Rigidbody2D> ();
		// Looked up in Awake so Start and Update can rely on them being set.
		tagground = transform.FindChild ("tag_ground").transform;
		tagceil = transform.FindChild ("tag_Celi").transform;
	}

	// Update is called once per frame
	void Update () {
		isgrounded = Physics2D.Linecast (mytrans.position, tagground.position, floorMask);
	
		myanim.updateisgrounded (isgrounded);
		myanim.updateiscrouching (iscrouching);
		myanim.updatespeed (hinput);

		Move (hinput);

		// Falling below y = -10 counts as death.
		if (mytrans.position.y < -10f) {
			Respawn_Player ();
		}

	}

	//function that is trggered by submitting movements
	void Move(float horizontal_input){
		//calls when in air and not prevented to move in air
		if (!canmoveinair && !isgrounded || restruct_move) {
			return;
		}
		Vector2 velocity = mybody.velocity;
		// A ceiling hit above head height stops horizontal movement unless the player is
		// crouching.
		if (Physics2D.Linecast (mytrans.position + Vector3.up* height/2, tagceil.position, floorMask)== false || iscrouching){
				velocity.x = horizontal_input * speed;
				mybody.velocity = velocity;
		}else{
			velocity.x = 0;
			mybody.velocity = velocity;
		}
	}

	//for jumping
	public void Jump(){
		if (isgrounded) {
			mybody.velocity = jumpvelocity * Vector2.up;
		}
	}
	//INITIAL on or off
	public void Crouch(){
		// Standing up is refused while a ceiling is overhead; crouching down is always allowed.
		if (!iscrouching || (iscrouching && !Physics2D.Linecast(mytrans.position + Vector3.up * height / 2, tagceil.position, floorMask))) {
			iscrouching = !iscrouching;
		}
	}
	public void CrouchA(bool crouch){
		if (!iscrouching || (iscrouching && !Physics2D.Linecast(mytrans.position + Vector3.up * height / 2, tagceil.position, floorMask))) {
			iscrouching = crouch;
		}
	}

	//for initializing movement
	public void startmoving(float horizontal_input){
		hinput = horizontal_input;
	}

	//for death respawn
	public void Respawn_Player(){
		gm.Player_Dead ();
		// Health is reset to 10 on every respawn.
		p_health.newPlayerHealth (10);
	}

	/// <summary>
	/// Blocks Move for dt seconds; calls that overlap keep the lock until the last wait ends.
	/// </summary>
	public void set_restruct_movement(float dt){
		restruct_move = true;
		restruct_blocks++;
		StartCoroutine (restruct_move_no_vel (dt));
	}

	IEnumerator restruct_move_no_vel(float waitTime){
		yield return new WaitForSeconds (waitTime);
		if (--restruct_blocks == 0) restruct_move = false;

	}
}
