/*
 * A ranged enemy that follows the Player on an AILerp path inside chaseRadius, backs away once
 * closer than walkbackRadius, and fires bullet prefabs at fireRate intervals in both cases.
 * FixedUpdate runs CheckDistance each physics step, which picks a behaviour by distance and then
 * handles the stagger and dead states that the Enemy base class sets through Knock and TakeDamage.
 * Stagger pauses the path follower for 0.3 s. Death turns off the collider and deactivates the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class Awesomo : Enemy
{
    private Rigidbody2D myRigidbody;
    public Transform target;
    public float chaseRadius;
    public float attackRadius;
    public float walkbackRadius;
    public Transform homePosition;
    public Animator anim;
    public GameObject bullet;
    public float fireRate;
    /// <summary>
    /// Earliest Time.time for the next shot. Starting it at Time.time lets the first shot come on
    /// the first step after spawning.
    /// </summary>
    private float nextFire;
    private AILerp lerp;

    void Start()
    {
        currentState = EnemyState.idle;
        myRigidbody = GetComponent<Rigidbody2D>();
        target = GameObject.FindWithTag("Player").transform;
        anim = GetComponent<Animator>();
        nextFire = Time.time;
        lerp = GetComponent<AILerp>();
    }

    private void FixedUpdate()
    {
        CheckDistance();
    }

    private void CheckIfTimeToFire()
    {
        if (Time.time > nextFire)
        {
            if (currentState != EnemyState.stagger)
            {
                Instantiate(bullet, transform.position, Quaternion.identity);
                // With fireRate 2 and a shot at time 10, the next shot is allowed only after time
                // 12.
                nextFire = Time.time + fireRate;
            }
        }
    }

    void CheckDistance()
    {
        if (Vector3.Distance(target.position, transform.position) <= chaseRadius
           && Vector3.Distance(target.position, transform.position) > walkbackRadius)
        {
            // It acts only from the idle or walk state, so a staggered or dead enemy neither paths
            // nor fires here.
            if (currentState == EnemyState.idle || currentState == EnemyState.walk && currentState != EnemyState.stagger)
            {
                lerp.canSearch = true;
                lerp.canMove = true;
                CheckIfTimeToFire();
                ChangeState(EnemyState.walk);
                anim.SetBool("Walk", true);
            }

        }
        if (Vector3.Distance(target.position, transform.position) <= chaseRadius
         && Vector3.Distance(target.position, transform.position) <= walkbackRadius)

        {
            if (currentState == EnemyState.idle || currentState == EnemyState.walk && currentState != EnemyState.stagger)
            {
                CheckIfTimeToFire();
                lerp.canSearch = false;
                // A negative max distance makes MoveTowards step away from the target. With
                // moveSpeed 5 the enemy retreats at 3 units per second.
                Vector3 temp = Vector3.MoveTowards(transform.position, target.position, -1 * (moveSpeed - 2) * Time.deltaTime);
                myRigidbody.MovePosition(temp);
                ChangeState(EnemyState.walk);
                anim.SetBool("Walk", true);
            }
        }
        // Beyond chaseRadius it stops following the path.
        if (Vector3.Distance(target.position, transform.position) > chaseRadius)
        {
            lerp.canSearch = false;
            lerp.canMove = false;
        }

        if (currentState == EnemyState.dead)
        {
            lerp.canMove = false;
            StartCoroutine(DeathCo());
        }

        if (currentState == EnemyState.stagger)
        {
            lerp.canMove = false;
            StartCoroutine(StaggerCo());
        }
    }
    private IEnumerator StaggerCo()
    {
        // It pauses, then teleports to its current position with the path cleared, so the follower
        // resumes from where the knockback left the body.
        lerp.isStopped = true;
        anim.SetBool("Stagger", true);
        yield return new WaitForSeconds(0.3f);
        anim.SetBool("Stagger", false);
        lerp.isStopped = false;
        lerp.Teleport(transform.position, true);
    }

    private IEnumerator DeathCo()
    {
        currentState = EnemyState.dead;
        gameObject.GetComponent<Collider2D>().enabled = false;
        // With the collider off and chaseRadius at 0, every later step falls in the out-of-range
        // branch, which keeps pathing off.
        triggerCollider = null;
        chaseRadius = 0.0f;
        anim.SetBool("Death", true);
        // Waits 1.12 s for the death animation before deactivating the object.
        yield return new WaitForSeconds(1.12f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Assigns only when the state actually changes.
    /// </summary>
    void ChangeState(EnemyState newState)
    {
        if (currentState != newState)
        {
            currentState = newState;
        }

    }
}
