/*
 * A boss that walks straight at the Player by rigidbody movement while inside chaseRadius but
 * beyond attackRadius, and fires bullet prefabs at fireRate intervals at any distance. It switches
 * animator flags as health falls and shows a short stagger. On death it stops the music, plays an
 * FMOD voice event, and after 5.2 s replaces itself with head and blood prefabs. The stagger and
 * dead states come from the Enemy base class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;

public class Boss : Enemy
{
    public GameObject bullet;
    public float fireRate;
    private float nextFire;
    private Rigidbody2D myRigidbody;
    public Transform target;
    public float chaseRadius;
    public float attackRadius;
    public Transform homePosition;
    public Animator anim;
    public GameObject head;
    public GameObject blood;
    /// <summary>
    /// Music object that is switched off when the death sequence starts.
    /// </summary>
    public GameObject currentMusic;

    void Start()
    {
        currentState = EnemyState.idle;
        myRigidbody = GetComponent<Rigidbody2D>();
        target = GameObject.FindWithTag("Player").transform;
        anim = GetComponent<Animator>();
        nextFire = Time.time;
    }

    private void CheckIfTimeToFire()
    {
        if(Time.time > nextFire)
        {
            // A staggered or dead boss skips the shot without moving nextFire, so it fires on the
            // first step after the state clears.
            if (currentState != EnemyState.stagger && currentState != EnemyState.dead)
            {
                Instantiate(bullet, transform.position, Quaternion.identity);
                nextFire = Time.time + fireRate;
            }
        }
    }

    private void FixedUpdate()
    {
        CheckDistance();
        // Checks every physics step whatever the distance, and fires unless staggered or dead.
        CheckIfTimeToFire();
    }

    void CheckDistance()
    {
        if (Vector3.Distance(target.position, transform.position) <= chaseRadius
            && Vector3.Distance(target.position, transform.position) > attackRadius)
        {
            if (currentState == EnemyState.idle || currentState == EnemyState.walk && currentState != EnemyState.stagger)
            {
                // A straight-line step toward the Player at moveSpeed units per second, with no
                // pathfinding.
                Vector3 temp = Vector3.MoveTowards(transform.position, target.position, moveSpeed * Time.deltaTime);
                myRigidbody.MovePosition(temp);
                ChangeState(EnemyState.walk);
            }

        }
        // Runs every physics step while dead; DeathCo starts once, as it sets the Death animation.
        if (currentState == EnemyState.dead)
        {
            // chaseRadius 0 keeps the walk branch from moving the body, and zeroing the velocities
            // halts any knockback drift.
            fireRate = -1;
            chaseRadius = 0.0f;
            myRigidbody.velocity =Vector2.zero;
            myRigidbody.angularVelocity = 0.0f;
            if (!anim.GetBool("Death"))
            {
                StartCoroutine(DeathCo());
            }
        }

        if (currentState == EnemyState.stagger)
        {
            StartCoroutine(StaggerCo());
        }

        if(currentState == EnemyState.walk)
        {
            // The health thresholds choose the animation. At health 15 MidLife is on; at 8
            // QuarterLife replaces it. These checks run only in the walk state.
            if(health <= 20 && health > 10)
            {
                anim.SetBool("Walk", false);
                anim.SetBool("MidLife", true);
            }
            if(health <= 10)
            {
                anim.SetBool("MidLife", false);
                anim.SetBool("QuarterLife", true);
            }

        }
    }

    private IEnumerator StaggerCo()
    {
        anim.SetBool("Stagger", true);
        yield return new WaitForSeconds(0.3f);
        anim.SetBool("Stagger", false);
    }

    private IEnumerator DeathCo()
    {
        currentMusic.SetActive(false);
        // KnockCo only turns the trigger back on for a living enemy, so it stays off for the rest
        // of the sequence.
        triggerCollider.enabled = false;
        currentState = EnemyState.dead;
        FMODUnity.RuntimeManager.PlayOneShot("event:/InGame/BossVoiceExplosion");
        anim.SetBool("Stagger", true);
        anim.SetBool("Death", true);
        yield return new WaitForSeconds(5.2f);
        // Destroy takes effect at the end of the frame, so the spawns below still run and can read
        // this transform's position.
        Destroy(gameObject);
        Instantiate(head, transform.position, head.transform.rotation);
        Instantiate(blood, transform.position, blood.transform.rotation);
    }

    void ChangeState(EnemyState newState)
    {
        if (currentState != newState)
        {
            currentState = newState;
        }
    }
}
