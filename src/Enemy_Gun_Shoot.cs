using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Fires the enemy's projectile at the object tagged "Player" once per shoot_delay while the parent
/// Enemy_Movement_AI reports inrange. Expects a parent holding Enemy_Movement_AI and an
/// animatorcontroller above it, and a grandparent holding an Animator whose name becomes each
/// projectile's owner.
/// </summary>
public class Enemy_Gun_Shoot : MonoBehaviour {

    Transform mytrans;

    public float destroytime = 10f;         // How long should the bullet be on screen
    public bool isshortgun;
    private float shortgunSpread = 5f;      // Degrees each pellet will deviate (if the arm is shootgun)
    public float propulsionForce = 500f;     // bullet force
    private Vector2 artscalecach;

    public float shoot_delay = 2f;          // How long is the character's shooting cooldown

    private GameObject bullet;

    public GameObject[] bulls;

    private Transform Player;

    private float shoot_timing;

    private float fordwardfromcenter = 1.36f;       // these 2 floats decides where is where fire will emit from. Just empirically discovered
    private float upfromcenter = 0.08f;

    private LayerMask floormask;

    private animatorcontroller myanim;

    private AudioSource As;

    void Start()
    {
        As = GetComponent<AudioSource>();
        // Bit 11 only: the line-of-sight test below is blocked by colliders on layer 11 and
        // ignores every other layer.
        floormask = 1 << 11;
        // Runs once, so if the Player object is replaced later, this keeps the old Transform.
        // Throws if no object carries the "Player" tag when this starts.
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        myanim = GetComponentInParent<animatorcontroller>();

        mytrans = transform; // cache our own transform for performance

        artscalecach = mytrans.localScale;

        // The projectile prefab is picked by indexing bulls with the parent AI's characterDreass.
        // That value must be a valid index into bulls. If there is no Enemy_Movement_AI on the
        // parent, bullet stays at its previous value.
        if (transform.parent.GetComponent<Enemy_Movement_AI>() != null)
        {
            bullet = bulls[transform.parent.GetComponent<Enemy_Movement_AI>().characterDreass];
        }

    }

    /// <summary>
    /// Re-reads characterDreass so later shots use the matching prefab; the shot already in flight
    /// keeps its old prefab.
    /// </summary>
    public void changeGun()             // Called from AI script if being PVPed
    {
        if (transform.parent.GetComponent<Enemy_Movement_AI>() != null)
        {
            bullet = bulls[transform.parent.GetComponent<Enemy_Movement_AI>().characterDreass];
        }
    }

    /// <summary>
    /// Resetting the timer lets the gun fire on its first Update after being re-enabled instead of
    /// waiting out an old cooldown. OnEnable runs before Start, so bullet is also picked here.
    /// </summary>
    void OnEnable()
    {
        shoot_timing = 0;

        if (transform.parent.GetComponent<Enemy_Movement_AI>() != null)
        {
            bullet = bulls[transform.parent.GetComponent<Enemy_Movement_AI>().characterDreass];
        }
    }

    void Update()
    {
        // Uses GetComponentInParent each frame, so an Enemy_Movement_AI may sit on any ancestor
        // here, though Start and OnEnable look only on the direct parent.
        if (Time.time > shoot_timing && GetComponentInParent<Enemy_Movement_AI>().inrange) // if it's shooting time, shoot
        {

            // The sound plays when the cooldown elapses and the player is in range, even if the
            // line-of-sight test below then blocks the shot.
            if (!As.isPlaying)
                As.Play();

            // The cooldown restarts before the line-of-sight test, so a blocked shot still costs a
            // full shoot_delay. With shoot_delay 2 and Time.time 10.5, the next attempt comes
            // after 12.5.
            shoot_timing = shoot_delay + Time.time;

                // Set up random lase to the player

            Vector3 RandomVector = Vector3.down * Random.Range(-1f, 2f);

                // If there are not walls in the way shoot

            if(Physics2D.Linecast(mytrans.position, Player.position + RandomVector, floormask) == false)
            {

                    // Find the vector to its position

                Vector3 aimVector = Player.position + RandomVector;
                // Clearing z keeps the aim on the 2D plane whatever depth the player sits at.
                aimVector.z = 0;    // Among all there can't be a z difference
                Vector3 shootVector = aimVector - mytrans.position;  // calculate the vector of shoot
                // Forces a flat direction even if this object has a z offset. With z left in,
                // LookRotation would tilt the projectile out of the plane.
                shootVector.z = 0;  // I didn't understand, but apparently this is needed

                    // calculate the rotation of the bullet to be instantiated

                Quaternion bulletRotation = Quaternion.LookRotation(shootVector);


                    // get the art's x scale and rotation, and then accordingly, plays with the projectile transform

                if ((Player.position.x > mytrans.position.x && myanim.artscalecach.x == -1) || (Player.position.x < mytrans.position.x && myanim.artscalecach.x == 1))
                {
                    artscalecach.x = -1;        
                    mytrans.localScale = artscalecach;   // follows our art's x scale
                    // Only the z and w parts of the LookRotation quaternion survive the zeroing
                    // below, so copying x into z keeps a roll whose sign depends on which side the
                    // player is on. The quaternion is not renormalised here.
                    bulletRotation.z = bulletRotation.x; // change the z axis according to it's vector so the bullet goes to the player
                }
                else
                {
                    artscalecach.x = 1;         // follows our art's x scale
                    mytrans.localScale = artscalecach;
                    // Mirror of the branch above: the roll sign is inverted when the art keeps its
                    // normal scale.
                    bulletRotation.z = -bulletRotation.x;
                }

                    // Zero 2 axis for the bullet to be emitted forward
                bulletRotation.x = bulletRotation.y = 0;

                // The gun itself is turned to the shot direction; the projectile spawn point and
                // forces below are all read from this rotation.
                mytrans.rotation = bulletRotation;     // our rotation receives the bullet rotation

                    // project the bullet right ahead our art

                Vector3 bulletSpawn = mytrans.TransformPoint(fordwardfromcenter, upfromcenter, 0);

                    // if our art is right, emit to the side that it's supposed to be

                if (myanim.artscalecach.x == 1)
                {
                        // If the art's scale matches, emit with no changes

                    if (artscalecach.x == 1)
                    {

                        // The projectile is scheduled for removal after destroytime seconds
                        // whether or not it hits anything.
                        GameObject temp_bullet =  Instantiate(bullet, bulletSpawn, mytrans.rotation);     // Create the bullet
                        
                        Destroy(temp_bullet, destroytime);      // Change its life to the desired life timing
                        temp_bullet.GetComponent<Rigidbody2D>().AddForce(mytrans.right * propulsionForce, ForceMode2D.Impulse); // Give it force right ahead with the art
                        // Copies the mirrored x scale so sprites and area-of-effect projectiles
                        // face the way the gun does.
                        temp_bullet.transform.localScale = artscalecach;    // Give our bullet the same scale as our art's (useful for projectiles like AOE)

                        if (temp_bullet.GetComponent<Bullet_Hit>() != null)   // Attribuit to our bullet it's owner
                        {
                            // The owner is stored by the grandparent object's name, so two
                            // shooters with the same name are indistinguishable to the bullet.
                            temp_bullet.GetComponent<Bullet_Hit>().Player = transform.parent.transform.parent.gameObject.name;

                            // Damage is set only for Selected Weapon values 1, 2 and 5. Any other
                            // value leaves decrease_amount at whatever the prefab holds.
                            switch (transform.parent.transform.parent.GetComponent<Animator>().GetInteger("Selected Weapon"))      // changing our bullet damages according to the selected weapon
                            {
                                case 1:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 7;
                                        break;
                                    }
                                case 2:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                        break;
                                    }
                                case 5:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                        break;
                                    }
                            }

                        }
                        else if (temp_bullet.GetComponent<Grenade_hit_and_blast>() != null)
                        {
                            temp_bullet.GetComponent<Grenade_hit_and_blast>().Player = transform.parent.transform.parent.gameObject.name;
                        }

                            // If we have a shotgun, emit two more projectiles in both diagonals

                        if (isshortgun)
                        {
                            // i takes only the values -1 and 1, so each shotgun shot adds two
                            // pellets, one pushed each way along mytrans.up. Together with the
                            // centre projectile that makes three.
                            for (int i = -1; i < 2; i += 2)
                            {

                                GameObject temp_bullet2 = Instantiate(bullet, bulletSpawn, mytrans.rotation);     // Create the bullet

                                Destroy(temp_bullet2, destroytime);
                                // Redundant with the rotation passed to Instantiate, but harmless;
                                // it keeps this pellet in step with the turned gun.
                                temp_bullet2.transform.rotation = mytrans.rotation;
                                temp_bullet2.GetComponent<Rigidbody2D>().AddForce(mytrans.right * propulsionForce, ForceMode2D.Impulse);                   // Give it force right ahead with the art
                                // The sideways impulse is shortgunSpread, 5 with the default,
                                // times plus or minus one. Added to a forward impulse of 500, it
                                // tilts the path by about atan(5/500), roughly 0.6 degrees, not 5
                                // degrees.
                                temp_bullet2.GetComponent<Rigidbody2D>().AddForce(mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);                   // Give it force to the slanted diagonal
                                temp_bullet2.transform.localScale = artscalecach;   // Give our bullet the same scale as our art's

                                if (temp_bullet2.GetComponent<Bullet_Hit>() != null)   // Attribuit to our bullet it's owner
                                {
                                    temp_bullet2.GetComponent<Bullet_Hit>().Player = transform.parent.transform.parent.gameObject.name;

                                    switch (transform.parent.transform.parent.GetComponent<Animator>().GetInteger("Selected Weapon"))      // changing our bullet damages according to the selected weapon
                                    {
                                        case 1:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 7;
                                                break;
                                            }
                                        case 2:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                                break;
                                            }
                                        case 5:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                                break;
                                            }
                                    }

                                }
                                else if (temp_bullet2.GetComponent<Grenade_hit_and_blast>() != null)
                                {
                                    temp_bullet2.GetComponent<Grenade_hit_and_blast>().Player = transform.parent.transform.parent.gameObject.name;
                                }

                            }
                        }
                    }

                        // Since art scales are different, we can't change SET the scales, we can just multiply it by -1, everything above does the same

                    else
                    {
                        GameObject temp_bullet = Instantiate(bullet, bulletSpawn, mytrans.rotation);     // Create the bullet

                        Destroy(temp_bullet, destroytime);
                        // Force is applied along -right because this branch has the gun's scale
                        // mirrored relative to the parent art.
                        temp_bullet.GetComponent<Rigidbody2D>().AddForce(-mytrans.right * propulsionForce, ForceMode2D.Impulse);                   // Give it force right ahead with the art
                        temp_bullet.transform.localScale = artscalecach;
                        if (temp_bullet.GetComponent<Bullet_Hit>() != null)   // Attribuit to our bullet it's owner
                        {
                            temp_bullet.GetComponent<Bullet_Hit>().Player = transform.parent.transform.parent.gameObject.name;

                            switch (transform.parent.transform.parent.GetComponent<Animator>().GetInteger("Selected Weapon"))      // changing our bullet damages according to the selected weapon
                            {
                                case 1:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 7;
                                        break;
                                    }
                                case 2:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                        break;
                                    }
                                case 5:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                        break;
                                    }
                            }

                        }
                        else if (temp_bullet.GetComponent<Grenade_hit_and_blast>() != null)
                        {
                            temp_bullet.GetComponent<Grenade_hit_and_blast>().Player = transform.parent.transform.parent.gameObject.name;
                        }

                        if (isshortgun)
                        {
                            for (int i = -1; i < 2; i += 2)
                            {
                                GameObject temp_bullet2 = Instantiate(bullet, bulletSpawn, mytrans.rotation);     // Create the bullet

                                Destroy(temp_bullet2, destroytime);
                                temp_bullet2.GetComponent<Rigidbody2D>().AddForce(-mytrans.right * propulsionForce, ForceMode2D.Impulse);                   // Give it force right ahead with the art
                                temp_bullet2.transform.rotation = mytrans.rotation;
                                temp_bullet2.GetComponent<Rigidbody2D>().AddForce(mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);  
                                temp_bullet2.transform.localScale = artscalecach;

                                if (temp_bullet2.GetComponent<Bullet_Hit>() != null)   // Attribuit to our bullet it's owner
                                {
                                    temp_bullet2.GetComponent<Bullet_Hit>().Player = transform.parent.transform.parent.gameObject.name;

                                    switch (transform.parent.transform.parent.GetComponent<Animator>().GetInteger("Selected Weapon"))      // changing our bullet damages according to the selected weapon
                                    {
                                        case 1:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 7;
                                                break;
                                            }
                                        case 2:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                                break;
                                            }
                                        case 5:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                                break;
                                            }
                                    }

                                }
                                else if (temp_bullet2.GetComponent<Grenade_hit_and_blast>() != null)
                                {
                                    temp_bullet2.GetComponent<Grenade_hit_and_blast>().Player = transform.parent.transform.parent.gameObject.name;
                                }
                            }
                        }

                    }
                }
                else
                {
                    if (artscalecach.x == 1)            // same as above
                    {
                        GameObject temp_bullet = Instantiate(bullet, bulletSpawn, mytrans.rotation);     // Create the bullet

                        Destroy(temp_bullet, destroytime);
                        // The rotation is turned 180 degrees about the world up axis so that
                        // mytrans.right points the other way while the force is read, then the
                        // same turn is made again on the next lines to restore it. Both calls must
                        // stay paired, or the gun keeps the flipped rotation into the next shot.
                        mytrans.RotateAround(mytrans.position, Vector3.up, 180f);      // Rotate this for the component's right keep being right of our transform
                        temp_bullet.transform.rotation = mytrans.rotation;          // make the bullet go to the dsired direction
                        temp_bullet.GetComponent<Rigidbody2D>().AddForce(mytrans.right * propulsionForce, ForceMode2D.Impulse);                   // Give it force right ahead with the art
                        // Second half-turn: two 180 degree turns about the same axis bring the
                        // rotation back to what it was before line 311.
                        mytrans.RotateAround(mytrans.position, Vector3.up, 180f);
                        temp_bullet.transform.localScale = artscalecach;
                        if (temp_bullet.GetComponent<Bullet_Hit>() != null)   // Attribuit to our bullet it's owner
                        {
                            temp_bullet.GetComponent<Bullet_Hit>().Player = transform.parent.transform.parent.gameObject.name;

                            switch (transform.parent.transform.parent.GetComponent<Animator>().GetInteger("Selected Weapon"))      // changing our bullet damages according to the selected weapon
                            {
                                case 1:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 7;
                                        break;
                                    }
                                case 2:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                        break;
                                    }
                                case 5:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                        break;
                                    }
                            }

                        }
                        else if (temp_bullet.GetComponent<Grenade_hit_and_blast>() != null)
                        {
                            temp_bullet.GetComponent<Grenade_hit_and_blast>().Player = transform.parent.transform.parent.gameObject.name;
                        }

                        if (isshortgun)
                        {
                            for (int i = -1; i < 2; i += 2)
                            {
                                GameObject temp_bullet2 = Instantiate(bullet, bulletSpawn, mytrans.rotation);     // Create the bullet

                                Destroy(temp_bullet2, destroytime);
                                // The same paired half-turn as above, done per pellet; the turn
                                // back at the end of each pass means every pass starts from the
                                // unflipped rotation.
                                mytrans.RotateAround(mytrans.position, Vector3.up, 180f);
                                temp_bullet2.transform.rotation = mytrans.rotation;
                                temp_bullet2.GetComponent<Rigidbody2D>().AddForce(mytrans.right * propulsionForce, ForceMode2D.Impulse);                   // Give it force right ahead with the art
                                temp_bullet2.GetComponent<Rigidbody2D>().AddForce(mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
                                mytrans.RotateAround(mytrans.position, Vector3.up, 180f);
                                temp_bullet2.transform.localScale = artscalecach;

                                if (temp_bullet2.GetComponent<Bullet_Hit>() != null)   // Attribuit to our bullet it's owner
                                {
                                    temp_bullet2.GetComponent<Bullet_Hit>().Player = transform.parent.transform.parent.gameObject.name;

                                    switch (transform.parent.transform.parent.GetComponent<Animator>().GetInteger("Selected Weapon"))      // changing our bullet damages according to the selected weapon
                                    {
                                        case 1:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 7;
                                                break;
                                            }
                                        case 2:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                                break;
                                            }
                                        case 5:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                                break;
                                            }
                                    }

                                }
                                else if (temp_bullet2.GetComponent<Grenade_hit_and_blast>() != null)
                                {
                                    temp_bullet2.GetComponent<Grenade_hit_and_blast>().Player = transform.parent.transform.parent.gameObject.name;
                                }
                            }
                        }

                    }
                    else
                    {
                        // Uses the same spawn point as bulletSpawn, computed again from the same
                        // transform.
                        GameObject temp_bullet = Instantiate(bullet, mytrans.TransformPoint(fordwardfromcenter, upfromcenter, 0), mytrans.rotation);     // Create the bullet

                        Destroy(temp_bullet, destroytime);
                        mytrans.RotateAround(mytrans.position, Vector3.up, 180f);
                        temp_bullet.transform.rotation = mytrans.rotation;
                        temp_bullet.GetComponent<Rigidbody2D>().AddForce(-mytrans.right * propulsionForce, ForceMode2D.Impulse);                   // Give it force right ahead with the art
                        mytrans.RotateAround(mytrans.position, Vector3.up, 180f);
                        temp_bullet.transform.localScale = artscalecach;
                        if (temp_bullet.GetComponent<Bullet_Hit>() != null)   // Attribuit to our bullet it's owner
                        {
                            temp_bullet.GetComponent<Bullet_Hit>().Player = transform.parent.transform.parent.gameObject.name;

                            switch (transform.parent.transform.parent.GetComponent<Animator>().GetInteger("Selected Weapon"))      // changing our bullet damages according to the selected weapon
                            {
                                case 1:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 7;
                                        break;
                                    }
                                case 2:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                        break;
                                    }
                                case 5:
                                    {
                                        temp_bullet.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                        break;
                                    }
                            }

                        }
                        else if (temp_bullet.GetComponent<Grenade_hit_and_blast>() != null)
                        {
                            temp_bullet.GetComponent<Grenade_hit_and_blast>().Player = transform.parent.transform.parent.gameObject.name;
                        }

                        if (isshortgun)
                        {
                            for (int i = -1; i < 2; i += 2)
                            {
                                GameObject temp_bullet2 = Instantiate(bullet, bulletSpawn, mytrans.rotation);     // Create the bullet

                                Destroy(temp_bullet2, destroytime);

                                mytrans.RotateAround(mytrans.position, Vector3.up, 180f);
                                temp_bullet2.transform.rotation = mytrans.rotation;

                                temp_bullet2.GetComponent<Rigidbody2D>().AddForce(-mytrans.right * propulsionForce, ForceMode2D.Impulse);                   // Give it force right ahead with the art
                                temp_bullet2.GetComponent<Rigidbody2D>().AddForce(mytrans.up * i * shortgunSpread, ForceMode2D.Impulse);
                                mytrans.RotateAround(mytrans.position, Vector3.up, 180f);

                                temp_bullet2.transform.localScale = artscalecach;
                                if (temp_bullet2.GetComponent<Bullet_Hit>() != null)   // Attribuit to our bullet it's owner
                                {
                                    temp_bullet2.GetComponent<Bullet_Hit>().Player = transform.parent.transform.parent.gameObject.name;

                                    switch (transform.parent.transform.parent.GetComponent<Animator>().GetInteger("Selected Weapon"))      // changing our bullet damages according to the selected weapon
                                    {
                                        case 1:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 7;
                                                break;
                                            }
                                        case 2:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                                break;
                                            }
                                        case 5:
                                            {
                                                temp_bullet2.GetComponent<Bullet_Hit>().decrease_amount = 4;
                                                break;
                                            }
                                    }

                                }
                                else if (temp_bullet2.GetComponent<Grenade_hit_and_blast>() != null)
                                {
                                    temp_bullet2.GetComponent<Grenade_hit_and_blast>().Player = transform.parent.transform.parent.gameObject.name;
                                }
                            }
                        }

                    }
                }

            }
        }


    }
}
