/*
 * An enemy that follows the Player on an AILerp path while it is within chaseRadius but farther
 * than attackRadius, and stops and ends its walk animation otherwise. Stagger pauses the path
 * follower for 0.3 s. Death turns off its collider and deactivates it after one second. Both
 * states come from the Enemy base class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class Cyborg : Enemy
{
    private Rigidbody2D myRigidbody;
    public Transform target;
    public float chaseRadius;
    public float attackRadius;
    public Transform homePosition;
    public Animator anim;
    private AILerp lerp;

    void Start()
    {
        currentState = EnemyState.idle;
        myRigidbody = GetComponent<Rigidbody2D>();
        target = GameObject.FindWithTag("Player").transform;
        anim = GetComponent<Animator>();
        lerp = GetComponent<AILerp>();
    }

    private void FixedUpdate()
    {
        CheckDistance();
    }

    void CheckDistance()
    {
        if (Vector3.Distance(target.position, transform.position) <= chaseRadius
            && Vector3.Distance(target.position, transform.position) > attackRadius)
        {
            if (currentState == EnemyState.idle || currentState == EnemyState.walk && currentState != EnemyState.stagger)
            {
               lerp.canSearch = true;
               lerp.canMove = true;
               ChangeState(EnemyState.walk);
               anim.SetBool("Walk", true);
            }
          
        }else
        {
            lerp.canSearch = false;
            lerp.canMove = false;
            anim.SetBool("Walk", false);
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
        lerp.isStopped = true;
        anim.SetBool("Stagger", true);
        yield return new WaitForSeconds(0.3f);
        anim.SetBool("Stagger", false);
        lerp.isStopped = false;
        // Teleporting to its current position after the pause restarts the path from where the
        // knockback left it.
        lerp.Teleport(transform.position, true);
    }

    private IEnumerator DeathCo()
    {
        gameObject.GetComponent<Collider2D>().enabled = false;
        triggerCollider = null;
        currentState = EnemyState.dead;
        // chaseRadius 0 sends every later step into the else branch, which keeps pathing off.
        chaseRadius = 0.0f;
        anim.SetBool("Death", true);
        yield return new WaitForSeconds(1.0f);
        gameObject.SetActive(false);
    }

    void ChangeState(EnemyState newState)
    {
        if(currentState != newState)
        {
            currentState = newState;
        }

    }

}
