/*
 * Moves an enemy around a 2D platform level toward the object named "Player", after rolling a
 * random skin, weapon and attack reach. Each frame Update checks the ground with a linecast on
 * layer 11. It then tests whether the player is within reach and in sight; if not, it picks
 * straight, up or down mode by comparing the player's height with the enemy's ground and ceiling
 * markers. Up and down modes scan sideways with raycasts for layer 12 or 13 markers and cache a
 * direction. Trigger callbacks on tagged zones jump, crouch or hold the body in place. Every
 * movement decision goes through hinput, which Move turns into horizontal velocity unless a timed
 * block is active.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Movement_AI : MonoBehaviour
{
    /// <summary>
    /// Mask for layer 11 only, used for the grounded, headroom, line-of-sight and player-foot
    /// linecasts.
    /// </summary>
    LayerMask floorMask;
    /// <summary>
    /// Layer 12 and 13 masks for the markers that up mode and down mode scan for.
    /// </summary>
    LayerMask canUp;
    LayerMask canDown;
    Transform mytrans;
    /// <summary>
    /// Child markers found in Awake; a floor hit on the line to tagground means grounded, and a
    /// floor hit up to tagceil means no headroom. Their y values also bound the band in which the
    /// player counts as level with the enemy.
    /// </summary>
    Transform tagground, tagceil;
    /// <summary>
    /// Renderer bounds from Awake: height/2 lifts the start of the headroom line, and width/2 moves
    /// the down-mode ray origins to the body's sides.
    /// </summary>
    float height, width;
    Rigidbody2D mybody;
    /// <summary>
    /// Horizontal direction, -1, 0 or 1 as set through startmoving; Move multiplies it by speed,
    /// and a long time in the air flips its sign.
    /// </summary>
    float hinput;
    Transform playerposition;
    /// <summary>
    /// The player's first child's first child; a floor hit on the line to it switches the enemy
    /// into up mode.
    /// </summary>
    Transform p_tag_gnd;
    bool isgrounded;
    bool iscrouching;
    bool restruct_move;
    /// <summary>
    /// Number of block waits still pending; Move stays blocked while it is above zero.
    /// </summary>
    int restruct_blocks;
    /// <summary>
    /// Set while inside a Crouch zone, so Update does not stand the enemy up even when headroom is
    /// clear.
    /// </summary>
    bool definatelycrouch;
    /// <summary>
    /// True once up or down mode has chosen Direction; cleared on every mode change and zone exit
    /// so the scan runs again.
    /// </summary>
    bool gotdirection;
    float speed = 10f;
    float jumpvelocity = 21f;
    bool canmoveinair = true;
    bool straight, up, down;
    string Direction;
    /// <summary>
    /// Entering an Up zone sets upnextdelay 0.02 s ahead, and OnTriggerStay2D acts on the zone only
    /// after that time.
    /// </summary>
    float updelay = .02f;
    float upnextdelay;
    /// <summary>
    /// True when the player is closer than the reach and no floor collider lies between them; while
    /// true, the triggers are ignored and a grounded enemy stops.
    /// </summary>
    [HideInInspector]
    public bool inrange;
    float enemy_ai_distancefromplayer = 3f;
    /// <summary>
    /// In-air timer: after more than 1 s without landing, Update reverses hinput and restarts the
    /// timer.
    /// </summary>
    bool inairstarted;
    float timeinair;
    float timeinairshouldnotbemorethan = 1f;
    Game_Manager gm;
    Player_Health p_health;
    /// <summary>
    /// Retry deadline for the direction scan; Up and Down set it 1 s ahead on entry into their
    /// mode.
    /// </summary>
    float up_try_time;
    float up_try_time_delay = 1f;
    animatorcontroller myanim;
    /// <summary>
    /// Skin index from 0 to 4, rolled again on every respawn.
    /// </summary>
    public int characterDreass;



    /// <summary>
    /// Unity runs Awake before Start, so gm, myanim and the markers are ready here. The roll below
    /// replaces the default reach, and the player must be found before the first Update reads
    /// playerposition.
    /// </summary>
    void Start()
    {
        enemy_ai_distancefromplayer = 3f;
        p_health = GetComponent<Player_Health>();
        weapons_and_character_select();

        // Each shift sets a single bit, so 1 << 11 selects layer 11 only.
        floorMask = 1 << 11;
        canUp = 1 << 12;
        canDown = 1 << 13;

        mybody = GetComponentInParent<Rigidbody2D>();
        // GetComponentInParent checks this object before its parents, so mytrans is this object's
        // own Transform, while the Rigidbody2D can sit on a parent.
        mytrans = GetComponentInParent<Transform>();
        newPlayerPosition();
        straight = up = down = false;
    }

    /// <summary>
    /// Rolls a skin for this object's Animator and a weapon parameter on the parent's Animator. The
    /// weapon also sets the reach at which the enemy stops and holds position.
    /// </summary>
    void weapons_and_character_select()
    {
        characterDreass = Random.Range(0, 5);// number of character list present in resources folder(sperate by comment)


        // Calls changeGun on children at indexes 2 to 6, so the object needs at least seven
        // children.
        for (int i = 0; i < 5; i++)
        {
            transform.GetChild(i+2).GetComponent<Enemy_Gun_Shoot>().changeGun();
        }

        switch (characterDreass)
        {

            case 0://meow
                GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player cat 1/cat 1") as RuntimeAnimatorController;
                break;

            case 1://ninja
                GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player ninja 1/ninja 1") as RuntimeAnimatorController;
                break;

            case 2://panda
                GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player panda 1/Panda 1") as RuntimeAnimatorController;
                break;

            case 3://zombie
                GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player zombie 1/zombie 1") as RuntimeAnimatorController;
                break;

            case 4://stickman
                GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Override_Animators/Player stickman 1/Player_Animation") as RuntimeAnimatorController;
                break;
        }

        // The integer Random.Range excludes its upper bound, so this yields 1 to 5 and every case
        // can be chosen.
        switch (Random.Range(1, 6)) // number of weapons present in resource
        {
            case 1://Bazooka
                transform.parent.GetComponent<Animator>().SetInteger("Selected Weapon", 1);
                enemy_ai_distancefromplayer = 10f;
                break;

            case 2://flicker
                transform.parent.GetComponent<Animator>().SetInteger("Selected Weapon", 2);
                enemy_ai_distancefromplayer = 4f;
                break;

            case 3://fridge
                transform.parent.GetComponent<Animator>().SetInteger("Selected Weapon", 3);
                enemy_ai_distancefromplayer = 3f;
                break;

            case 4://MicroWave
                transform.parent.GetComponent<Animator>().SetInteger("Selected Weapon", 4);
                enemy_ai_distancefromplayer = 20f;
                break;

            case 5://Present
                transform.parent.GetComponent<Animator>().SetInteger("Selected Weapon", 5);
                enemy_ai_distancefromplayer = 5f;
                break;
        }

        // Range(0, 31) gives 0 to 30, so there is a 1 in 31 chance of overriding the roll with
        // weapon 6 and a reach of 0.5.
        if (Random.Range(0, 31) == 0)
        {
            transform.parent.GetComponent<Animator>().SetInteger("Selected Weapon", 6);
            enemy_ai_distancefromplayer = 0.5f;
        }

    }

    /// <summary>
    /// Finds the Game_Manager on the object tagged "Stage". The FindChild calls look only at direct
    /// children, by exact name.
    /// </summary>
    void Awake()
    {
        gm = GameObject.FindGameObjectWithTag("Stage").GetComponent<Game_Manager>();
        myanim = GetComponent<animatorcontroller>();
        height = GetComponent<Renderer>().bounds.size.y;
        width = GetComponent<Renderer>().bounds.size.x;
        tagground = transform.FindChild("tag_ground").transform;
        tagceil = transform.FindChild("tag_Celi").transform;
    }
    /// <summary>
    /// Ignored while in range. The &amp;&amp; pairs bind tighter than ||, so a grounded enemy jumps
    /// only at the Jump marker whose name matches its direction, for example hinput 1 with
    /// "Jump_Right".
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!inrange)
        {
            if (straight || up)
            {
                if (col.CompareTag("Jump") && isgrounded)
                {
                    if (hinput > .1 && col.transform.name == "Jump_Right" || hinput < -.1 && col.transform.name == "Jump_Left")
                    {
                        Jump();
                    }
                }
            }
            // The crouch flag is set first so that Update's headroom check cannot undo this crouch
            // while the zone lasts.
            if (!iscrouching && col.CompareTag("Crouch"))
            {
                definatelycrouch = true;
                Crouch();
            }

            // Entering an Up zone only arms the delay; the climb itself happens in
            // OnTriggerStay2D.
            if (up && col.CompareTag("Up"))
            {
                upnextdelay = Time.time + updelay;
            }
        }

    }
    /// <summary>
    /// Runs the same checks again on every physics step while the zone overlaps, so a marker still
    /// fires if the enemy was not grounded on entry.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (!inrange)
        {
            if (straight || up)
            {
                if (col.CompareTag("Jump") && isgrounded)
                {
                    if (hinput >.1 && col.transform.name == "Jump_Right" || hinput < -.1 && col.transform.name == "Jump_Left")
                    {
                        Jump();
                    }
                }
            }
            // Once the armed delay has passed, jumps, freezes the vertical position and zeroes
            // hinput. Leaving the zone, or a grounded Update frame, sets FreezeRotation again.
            if (up && col.CompareTag("Up") && Time.time > upnextdelay)
            {
                Jump();
                mybody.constraints = RigidbodyConstraints2D.FreezePositionY;
                startmoving(0);
            }

            if (!iscrouching && col.CompareTag("Crouch"))
            {
                definatelycrouch = true;
                Crouch();
            }
        }

    }
    /// <summary>
    /// Runs even when in range, so zone state is always released.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        // Only clears the flag; Update stands the enemy up once headroom is clear.
        if (iscrouching && col.CompareTag("Crouch"))
        {
            definatelycrouch = false;
        }
        // The exit marker's name decides the walk direction, and the cached scan result is dropped
        // so the next Update chooses again.
        if (up && col.CompareTag("Up"))
        {
            if (col.transform.name == "Up_Right")
            {
                startmoving(1);
            }
            else if (col.transform.name == "Up_Left")
            {
                startmoving(-1);
            }
            gotdirection = false;
            mybody.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
        if (down && col.CompareTag("Down"))
        {
            gotdirection = false;
            mybody.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
    }
    void Straight()
    {
        straight = true;
        up = false;
        down = false;
        gotdirection = false;
    }
    /// <summary>
    /// Clears the cache and sets the deadline only on entry into up mode, so calling it every frame
    /// keeps the direction already found. Down works the same way.
    /// </summary>
    void Up()
    {
        straight = false;
        if (!up)
        {
            gotdirection = false;
            up_try_time = Time.time + up_try_time_delay;
        }
        up = true;
        down = false;
    }
    void Down()
    {
        straight = false;
        up = false;
        if (!down)
        {
            gotdirection = false;
            up_try_time = Time.time + up_try_time_delay;
        }
        down = true;
    }
    /// <summary>
    /// Used when no mode applies or when the player is in reach; hinput becomes 0.
    /// </summary>
    void NoAction()
    {
        straight = false;
        up = false;
        down = false;
        startmoving(0);
        gotdirection = false;
    }

    /// <summary>
    /// The order matters: ground check, animator feed, range test, then pathing or stopping, and
    /// finally Move, which applies whatever hinput ended as.
    /// </summary>
    void Update()
    {
        isgrounded = Physics2D.Linecast(mytrans.position, tagground.position, floorMask);
        if (isgrounded)
        {
            // While grounded, constraints return to FreezeRotation, which also undoes the vertical
            // freeze from Up zones.
            mybody.constraints = RigidbodyConstraints2D.FreezeRotation;

            inairstarted = false;
        }

        myanim.updateisgrounded(isgrounded);
        myanim.updateiscrouching(iscrouching);
        myanim.updatespeed(hinput);

        // Example: a bazooka gives a reach of 10, so a player 8 units away counts as in range,
        // unless a layer-11 collider lies on the line between them.
        if (Vector3.Distance(transform.position, playerposition.position) < enemy_ai_distancefromplayer)
        {
            inrange = true;
            if (Physics2D.Linecast(transform.position, playerposition.position, floorMask))
            {
                inrange = false;
            }
        }
        else
        {
            inrange = false;
        }

        // Out of range: grounded frames choose a mode and direction, and airborne frames run the
        // in-air timer.
        if (!inrange)
        {
            if (isgrounded)
            {
                // When crouched with clear headroom and outside a crouch zone, toggles back to
                // standing. When standing and the headroom line hits floor, crouches.
                if (iscrouching)
                {
                    if (!Physics2D.Linecast(mytrans.position + Vector3.up * height / 2, tagceil.position, floorMask))
                    {
                        if (!definatelycrouch)
                        {
                            Crouch();
                        }
                    }
                }
                if (!iscrouching)
                {
                    if (Physics2D.Linecast(mytrans.position + Vector3.up * height / 2, tagceil.position, floorMask))
                    {
                        Crouch();
                    }

                }


                // The player is level when its y lies strictly between the ground and ceiling
                // markers' y values.
                if (playerposition.position.y < tagceil.position.y && playerposition.position.y > tagground.position.y)
                {
                    Straight();
                }
                else if (playerposition.position.y > tagceil.position.y && playerposition.position.y > tagground.position.y)
                {
                    // The player is higher up; climb only if floor blocks the line to its foot
                    // marker, otherwise walk straight at it.
                    if (Physics2D.Linecast(mytrans.position, p_tag_gnd.position, floorMask))
                    {
                        Up();
                    }
                    else
                    {
                        Straight();
                    }
                }
                else if (playerposition.position.y < tagceil.position.y && playerposition.position.y < tagground.position.y)
                {
                    Down();
                }
                else
                {
                    // Any other case, such as the player's y equal to a marker's y, stops the
                    // enemy.
                    NoAction();
                }

                if (straight)
                {

                    // Equal x stops the enemy, and Direction is left unchanged.
                    if (playerposition.position.x > transform.position.x)
                    {
                        startmoving(1);
                        Direction = "Right";
                    }
                    else if (playerposition.position.x < transform.position.x)
                    {
                        startmoving(-1);
                        Direction = "Left";
                    }
                    else
                    {
                        startmoving(0);
                    }
                }
                else if (up)
                {
                    // ai is the ray length in units, grown by 1 per failed pass up to 100.
                    float ai = 1;
                    float dis_ai_right = 0;
                    float dis_ai_left = 0;
                    // Time.time does not change within a frame and each pass pushes the deadline 1
                    // s ahead, so after the first pass only a missing direction keeps the loop
                    // going.
                    while (!gotdirection || Time.time > up_try_time)
                    {
                        up_try_time = Time.time + up_try_time_delay;
                        // When no marker lies within 100 units on either side, heads toward the
                        // player's x instead: a larger enemy x means Left.
                        if (ai > 100)
                        {
                            if (mytrans.position.x - playerposition.position.x > 0)
                            {
                                Direction = "Left";
                            }
                            else
                            {
                                Direction = "Right";
                            }
                            gotdirection = true;
                            break;
                        }
                        // A RaycastHit2D converts to true when it hits, and rays to the right are
                        // tried before rays to the left. After the first side hits, the other side
                        // keeps lengthening to find a rival marker.
                        if (Physics2D.Raycast(transform.position, transform.right, ai, canUp))
                        {

                            RaycastHit2D hit_canUp = Physics2D.Raycast(transform.position, transform.right, ai, canUp);
                            // Cost is the marker's distance from the enemy plus its distance to
                            // the player. Example: right marker 3 + 12 = 15, left marker 6 + 5 =
                            // 11, so Left is chosen. The comparison is strict, so a tie keeps the
                            // side found first.
                            dis_ai_right = Vector2.Distance(hit_canUp.transform.position, mytrans.position) + Vector2.Distance(hit_canUp.transform.position, playerposition.position);
                            Direction = "Right";
                            while (ai <= 100)
                            {
                                if (Physics2D.Raycast(transform.position, -transform.right, ai, canUp))
                                {
                                    hit_canUp = Physics2D.Raycast(transform.position, -transform.right, ai, canUp);
                                    dis_ai_left = Vector2.Distance(hit_canUp.transform.position, mytrans.position) + Vector2.Distance(hit_canUp.transform.position, playerposition.position);
                                    if (dis_ai_left < dis_ai_right)
                                    {
                                        Direction = "Left";
                                    }
                                    break;
                                }
                                ai += 1;
                            }
                            gotdirection = true;
                        }
                        else if (Physics2D.Raycast(transform.position, -transform.right, ai, canUp))
                        {
                            RaycastHit2D hit_canUp = Physics2D.Raycast(transform.position, -transform.right, ai, canUp);
                            dis_ai_left = Vector2.Distance(hit_canUp.transform.position, mytrans.position) + Vector2.Distance(hit_canUp.transform.position, playerposition.position);
                            Direction = "Left";
                            while (ai <= 100)
                            {
                                if (Physics2D.Raycast(transform.position, transform.right, ai, canUp))
                                {
                                    hit_canUp = Physics2D.Raycast(transform.position, transform.right, ai, canUp);
                                    dis_ai_right = Vector2.Distance(hit_canUp.transform.position, mytrans.position) + Vector2.Distance(hit_canUp.transform.position, playerposition.position);
                                    if (dis_ai_right < dis_ai_left)
                                    {
                                        Direction = "Right";
                                    }
                                    break;
                                }
                                ai += 1;
                            }
                            gotdirection = true;
                        }

                        else
                        {
                            ai += 1;
                        }
                    }


                    // Direction is a field, so when the scan is skipped this applies the earlier
                    // choice again.
                    if (Direction == "Right")
                    {
                        startmoving(1);
                    }
                    else if (Direction == "Left")
                    {
                        startmoving(-1);
                    }
                }
                else if (down)
                {
                    // Same search as up mode, but for layer-13 markers, with each ray starting
                    // half a width out on its own side.
                    float ai = 1;
                    float dis_ai_right = 0;
                    float dis_ai_left = 0;
                    while (!gotdirection || Time.time > up_try_time)
                    {
                        up_try_time = Time.time + up_try_time_delay;
                        if (ai > 100)
                        {
                            if (mytrans.position.x - playerposition.position.x > 0)
                            {
                                Direction = "Left";
                            }
                            else
                            {
                                Direction = "Right";
                            }
                            gotdirection = true;
                            break;
                        }
                        if (Physics2D.Raycast(transform.position + transform.right * width / 2, transform.right, ai, canDown))
                        {

                            RaycastHit2D hit_canUp = Physics2D.Raycast(transform.position + transform.right * width / 2, transform.right, ai, canDown);
                            dis_ai_right = Vector2.Distance(hit_canUp.transform.position, mytrans.position) + Vector2.Distance(hit_canUp.transform.position, playerposition.position);
                            Direction = "Right";
                            while (ai <= 100)
                            {
                                if (Physics2D.Raycast(transform.position - transform.right * width / 2, -transform.right, ai, canDown))
                                {
                                    hit_canUp = Physics2D.Raycast(transform.position - transform.right * width / 2, -transform.right, ai, canDown);
                                    dis_ai_left = Vector2.Distance(hit_canUp.transform.position, mytrans.position) + Vector2.Distance(hit_canUp.transform.position, playerposition.position);
                                    if (dis_ai_left < dis_ai_right)
                                    {
                                        Direction = "Left";
                                    }
                                    break;
                                }
                                ai += 1;
                            }
                            gotdirection = true;
                        }
                        else if (Physics2D.Raycast(transform.position - transform.right * width / 2, -transform.right, ai, canDown))
                        {
                            RaycastHit2D hit_canUp = Physics2D.Raycast(transform.position - transform.right * width / 2, -transform.right, ai, canDown);
                            dis_ai_left = Vector2.Distance(hit_canUp.transform.position, mytrans.position) + Vector2.Distance(hit_canUp.transform.position, playerposition.position);
                            Direction = "Left";
                            while (ai <= 100)
                            {
                                if (Physics2D.Raycast(transform.position + transform.right * width / 2, transform.right, ai, canDown))
                                {
                                    hit_canUp = Physics2D.Raycast(transform.position + transform.right * width / 2, transform.right, ai, canDown);
                                    dis_ai_right = Vector2.Distance(hit_canUp.transform.position, mytrans.position) + Vector2.Distance(hit_canUp.transform.position, playerposition.position);
                                    if (dis_ai_right < dis_ai_left)
                                    {
                                        Direction = "Right";
                                    }
                                    break;
                                }
                                ai += 1;
                            }
                            gotdirection = true;
                        }

                        else
                        {
                            ai += 1;
                        }
                    }


                    if (Direction == "Right")
                    {
                        startmoving(1);
                    }
                    else if (Direction == "Left")
                    {
                        startmoving(-1);
                    }
                }
            }
            else
            {

                // The timer starts on the first airborne frame. Example: leaving the ground at t =
                // 5.0 flips hinput at the first frame after t = 6.0, and then restarts the count.
                if (!inairstarted)
                {
                    inairstarted = true;
                    timeinair = Time.time;
                }
                if (Time.time > timeinair + timeinairshouldnotbemorethan)
                {
                    hinput *= -1;
                    timeinair = Time.time;
                }
            }
        }
        else
        {
            // In reach, a grounded enemy stops; an airborne one keeps its last hinput.
            if (isgrounded)
            {
                NoAction();
            }
        }

        // Called on every frame, whichever branch ran.
        Move(hinput);

        // Falling below y = -10 counts as a death.
        if (mytrans.position.y <-10)
        {
            Respawn_Player();
        }
    }
    /// <summary>
    /// Sets only the x velocity and keeps the vertical one. Example: hinput 1 gives 10 units/s.
    /// </summary>
    void Move(float horizontal_input)
    {

        // Returns before touching velocity, so a block keeps whatever velocity the body already
        // had.
        if ((!canmoveinair && !isgrounded) || restruct_move)
        {
            return;
        }
        Vector2 vel = mybody.velocity;

        // When standing with floor on the headroom line, x velocity is forced to 0; a crouched
        // enemy may still move.
        if (!Physics2D.Linecast(mytrans.position + Vector3.up * height / 2, tagceil.position, floorMask) || iscrouching)
        {
            vel.x = horizontal_input * speed;
            mybody.velocity = vel;
        }
        else
        {
            vel.x = 0;
            mybody.velocity = vel;
        }

    }
    public void Jump()
    {
        if (isgrounded)
        {
            // Replaces the whole velocity with (0, 21), so horizontal speed is 0 until Move runs
            // again. isgrounded is the value from the last Update.
            mybody.velocity = jumpvelocity * Vector2.up;
        }
    }
    /// <summary>
    /// Toggles rather than sets, so callers check iscrouching before calling.
    /// </summary>
    public void Crouch()
    {
        iscrouching = !iscrouching;
    }
    /// <summary>
    /// Move applies this on its next call from Update.
    /// </summary>
    public void startmoving(float horizontal_input)
    {
        hinput = horizontal_input;
    }
    /// <summary>
    /// Rolls a new skin, weapon and reach, reports the parent object to Game_Manager, and resets
    /// health to 10.
    /// </summary>
    public void Respawn_Player()
    {
        weapons_and_character_select();
        gm.Enemy_Dead(transform.parent.gameObject);
        p_health.newPlayerHealth(10);
    }

    public void newPlayerPosition()
    {
        playerposition = GameObject.Find("Player").transform;
        // Needs the player to have a child that has a child of its own.
        p_tag_gnd = playerposition.GetChild(0).transform.GetChild(0).transform;
    }

    /// <summary>
    /// Blocks Move for dt seconds; overlapping calls keep it blocked until the last wait ends.
    /// </summary>
    public void set_restruct_movement(float dt)
    {
        restruct_move = true;
        restruct_blocks++;
        StartCoroutine(restruct_move_no_vel(dt));
    }
    /// <summary>
    /// Example: calls with 1 s and 3 s raise the count to 2; at 1 s it falls to 1 and stays
    /// blocked, and at 3 s it reaches 0 and unblocks.
    /// </summary>
    IEnumerator restruct_move_no_vel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (--restruct_blocks == 0) restruct_move = false;

    }
}
