using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player attacks, damage from enemies and hazards, knockback, immunity flashes and death.
/// </summary>
public class PlayerCombat : MonoBehaviour
{
    public float attackRange = 0.5f; //the range of the attacpoint
    public int attackDamage = 40; //how much damage it does

    private Animator animator; //animation controller
    private Health hp; //for health
    private Rigidbody2D rb;

    public Transform attackPoint; //where the player swings the sword from
    private Transform attackFrom; //where the enemies swing from

    public LayerMask enemyLayers; //a layer mask that the attack point hits
    public LayerMask destructLayers; //layermask for things that break on hit

    public float knockbackTaken = 10f; //takes knockback value from the enemy that hits them
    public float knockbackDuration = 1f; //how long the knockback lasts for
    public float yKnockbackTaken = .5f; //takes a 'y' knockback value from the enemy that hits them, to help with lifting

    public float attackRate = 2f; //how quickly they attack
    private float nextAttackTime = 0f;

    public float hurtRate = 2f; //how often you can get hurt
    private float nextHurtTime = 0f;

    public float cameraShakeWhenHit = 1f; //what value the camera shakes by

    private bool gotHurtByHazard = false;

    private CircleCollider2D myFeetCollider; //a box collider underthe player's feet

    //colors for the 'immunity flash'
    public Color flashColor;
    public Color regularColor;
    public float flashDuration;
    public int numOfFlashes;

    /// <summary>
    /// Set in Start, so the last PlayerCombat to start is the one returned.
    /// </summary>
    public static PlayerCombat Instance { get; private set; }


    public bool isDead = false;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        animator = GetComponent<Animator>();
        hp = GetComponent<Health>();
        rb = GetComponent<Rigidbody2D>();
        myFeetCollider = GetComponent<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, before the attack check.
        CheckToGetHurtFromHazards(); //checks if they are touching the ground to get damaged by hazards
        if (Time.time >= nextAttackTime && !isDead) //if they press left mouse button on cooldown
        {
            if (Input.GetMouseButtonDown(0))
            {
                Attack(); //attacks
                // attackRate 2 gives 0.5 s between swings.
                nextAttackTime = Time.time + 1f / attackRate;
            }
        }
        
    }

    IEnumerator DoAttack()
    {
        // The hit check waits for the swing, so targets are hit where they are 0.215 s after the
        // click, even while time is frozen.
        yield return new WaitForSecondsRealtime(0.215f); //wait until the animation happens
        Collider2D[] enemiesHit = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, enemyLayers); //picks up enemies in attackpoint range

        // Sound, shake and freeze repeat for every collider hit, e.g. twice for two enemies.
        foreach (Collider2D enemy in enemiesHit) //for each enemy hit
        {
            FindObjectOfType<AudioManager>().Play("PlayerSwordHit"); //loudest metal sok sound in the game
            // Every collider on enemyLayers needs an Enemy component here.
            enemy.GetComponent<Enemy>().TakeDamage(attackDamage); //does damage
            CameraShaker.Instance.ShakeCamera(cameraShakeWhenHit, .2f); //camera shake effect
            Freezer.Instance.Freeze(); //time freeze

        }
        
    }

    void Attack()
    {
        animator.SetTrigger("Attack"); //attack animation
        animator.SetBool("isJumping", false);
        FindObjectOfType<AudioManager>().Play("PlayerSwordSwipe");

        StartCoroutine(DoAttack()); //call the attack coroutine

        
    }

    public void GetHurt(Transform attackFrom) //when an enemy attack hits the player
    {
        if (!isDead) //if they arent dead
        {
            // Hits during cooldown deal no damage and only flash the sprite.
            if (Time.time < nextHurtTime) //still on cooldown, give them immunity
            {
                StartCoroutine(ImmunityFlash());
            }
            else //if they can be damaged
            {
                if (Time.time >= nextHurtTime) 
                {
                    StartCoroutine(Knockback(-0.3f));
                    this.attackFrom = attackFrom; //transform of where the attack came from

                    hp.health -= 1; //damages player
                    animator.SetTrigger("Hurt"); //hurt animation
                    FindObjectOfType<AudioManager>().Play("PlayerSwordHit"); //plays ow ouch owie oof sound
                    // A health of exactly 1 plays the warning; 0 or below stops it and kills the
                    // player.
                    if (hp.health <= 1 && hp.health > 0) //low health sound at half health or 1 shot before they die
                    {
                        FindObjectOfType<AudioManager>().Play("Low Health");
                    }
                    else if (hp.health <= 0) //if you die
                    {
                        FindObjectOfType<AudioManager>().Stop("Low Health"); //stops the low health sound
                        Die(); //dies
                    }
                    // hurtRate 2 gives 0.5 s of immunity after a hit.
                    nextHurtTime = Time.time + 1f / hurtRate; //creates immunity frames
                }

            }
        }
    }

    public void CheckToGetHurtFromHazards() //on the ground to take the damage
    {
        if (!isDead)
        {
            if (Time.time < nextHurtTime) //immunity frames
            {
                StartCoroutine(ImmunityFlash());
            }
            else
            {
                if (Time.time >= nextHurtTime)
                {
                    // Hazards are checked first, so touching both layers deals one damage instead
                    // of killing.
                    if (myFeetCollider.IsTouchingLayers(LayerMask.GetMask("Hazards"))) //on hazards, hurt player
                    {

                        gotHurtByHazard = true;
                        StartCoroutine(Knockback(-yKnockbackTaken));

                        hp.health -= 1; //damages player
                        animator.SetTrigger("Hurt"); //hurt animation
                        FindObjectOfType<AudioManager>().Play("PlayerSwordHit");
                        if (hp.health <= 1 && hp.health > 0) //low health sensor
                        {
                            FindObjectOfType<AudioManager>().Play("Low Health");
                        }
                        else if (hp.health <= 0)
                        {
                            FindObjectOfType<AudioManager>().Stop("Low Health");
                            Die(); //dies
                        }
                        nextHurtTime = Time.time + 1f / hurtRate; //creates immunity frames

                    }
                    else if (myFeetCollider.IsTouchingLayers(LayerMask.GetMask("KillBox"))) //on a killbox
                    {
                        gotHurtByHazard = true; //mimics knockback and immunity frames, in case you somehow survive (you wont)
                        StartCoroutine(Knockback(-yKnockbackTaken));
                        // Health goes straight to zero, whatever the player had left.
                        hp.health = 0; //instant kill
                        FindObjectOfType<AudioManager>().Play("PlayerSwordHit");
                        FindObjectOfType<AudioManager>().Stop("Low Health");
                        Die(); //die instantly
                        nextHurtTime = Time.time + 1f / hurtRate; 
                    }
                }

            }
        }
    }

    /// <summary>
    /// Pushes once per physics step for knockbackDuration seconds.
    /// </summary>
    IEnumerator Knockback(float yKnockbackTakenHere) //takes knockback if hit by an enemy attack
    {
        float knockbackStart = 0; //for timing purposes
        while (knockbackDuration > knockbackStart)
        {
            knockbackStart += Time.deltaTime;
            Vector2 force;
            if (attackFrom != null) //get where the attack is coming from to enable knockback in the opposite direction
            {
                force = (attackFrom.transform.position - this.transform.position).normalized;
            }
            else //for if your hit by a hazard is weird sometimes if your turning in the opposite direction
            {
                force = new Vector2(0, 0);
            }
            if (gotHurtByHazard)
            {
                // Hazard knockback goes by facing; it works only when scale x is exactly 1 or -1.
                if(this.transform.localScale.x == -1f) //if facing left, knockback right
                {
                    force.x = -1f;
                }
                else if(this.transform.localScale.x == 1f)//if facing right, knockback left
                {
                    force.x = 1f;
                }

            }
            force.y = yKnockbackTakenHere; //gets the extra knockback from the enemy
            rb.AddForce(-force *  knockbackTaken); //adds the knockback at the speed taken
            yield return new WaitForFixedUpdate(); //pushes again next physics step, until the knockback duration is over
        }
        // gotHurtByHazard stays set for 0.2 s after the pushes end.
        yield return new WaitForSecondsRealtime(.2f); //knockback effect lasts
        gotHurtByHazard = false;
    }

    /// <summary>
    /// Lasts numOfFlashes times two flashDuration in scaled time, so it stalls while timeScale is
    /// zero.
    /// </summary>
    IEnumerator ImmunityFlash() //how much immunity they get if hit
    {
        for (int i = 0; i < numOfFlashes; i++) //flashes player visual sprite red
        {
            GetComponentInChildren<SpriteRenderer>().color = flashColor;
            yield return new WaitForSeconds(flashDuration);
            GetComponentInChildren<SpriteRenderer>().color = regularColor;
            yield return new WaitForSeconds(flashDuration);
        }
    }

    void Die() //if the player dies
    {
        // isDead blocks attacks, damage and movement input from here on.
        isDead = true;
        animator.SetTrigger("Dead"); //death animation
        FindObjectOfType<GameManager>().AddToDeaths(1); //updates text
        FindObjectOfType<GameManager>().EndGame(); //resets game 
        
    }

    void OnDrawGizmosSelected() //drawing the attackpoint
    {
        if(attackPoint == null)
        {
            return;
        }
        Gizmos.DrawWireSphere(attackPoint.position, attackRange);
    }
}
