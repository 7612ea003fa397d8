/*
 * Drives a ranged enemy that, on each physics step, measures its distance to the object tagged
 * Player, walks toward it or backs away from it, and fires bullets on a timer. FixedUpdate calls
 * CheckDistance, which moves the Rigidbody2D, sets the walk animation and calls CheckIfTimeToFire.
 * The stagger and dead states start their own coroutines instead. Its state is the inherited
 * currentState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnnemyBabyGargoyle : Enemy
{
    private Rigidbody2D myRigidbody;
    public Transform target;
    public float chaseRadius;
    public float attackRadius;
    public Transform homePosition;
    public Animator anim;
    public float walkbackRadius;
       // Objet du tir
    public GameObject bullet;
    
    // Fréquence de tir
    public float fireRate;
    /// <summary>
    /// Earliest time of the next shot. Start sets it to the current time.
    /// </summary>
    private float nextFire;

    public GameObject ToDestroy;

    void Start()
    {
        currentState = EnemyState.idle;
        myRigidbody = GetComponent<Rigidbody2D>();
        target = GameObject.FindWithTag("Player").transform;
        anim = GetComponent<Animator>();

        nextFire = Time.time;
    }

    
    void FixedUpdate()
    {
        
        CheckDistance();
      
    }

        void CheckIfTimeToFire ()
        {  if (Time.time > nextFire && currentState != EnemyState.stagger)
                {
                     Instantiate(bullet, transform.position, Quaternion.identity);
                    // Example: with fireRate 1.5, a shot at time 10 blocks the next one until
                    // after 11.5.
                    nextFire = Time.time + fireRate;
                }
        }


    void CheckDistance()
    {
        if (Vector3.Distance(target.position, transform.position) <= chaseRadius
            && Vector3.Distance(target.position, transform.position) > walkbackRadius)
        {
            // && binds tighter than ||, so this reads idle or (walk and not stagger).
            if(currentState == EnemyState.idle || currentState == EnemyState.walk
                && currentState != EnemyState.stagger)
        {
            
            CheckIfTimeToFire ();

            // The step is moveSpeed times the frame delta, and MoveTowards never overshoots the
            // target.
            Vector3 temp = Vector3.MoveTowards(transform.position, target.position, moveSpeed * Time.deltaTime);

            myRigidbody.MovePosition(temp);
            ChangeState(EnemyState.walk);
            anim.SetBool("Walk", true);
        }
        
        }
        // Inside walkbackRadius the enemy retreats instead of closing in.
        if (Vector3.Distance(target.position, transform.position) <= chaseRadius
            && Vector3.Distance(target.position, transform.position) <= walkbackRadius)
        {
            if(currentState == EnemyState.idle || currentState == EnemyState.walk
                && currentState != EnemyState.stagger)
        {
            
            CheckIfTimeToFire ();
            
            // A negative step makes MoveTowards move away from the target. Example: moveSpeed 4
            // and a 0.02 s step give (4-2)*0.02 = 0.04 units back.
            Vector3 temp = Vector3.MoveTowards(transform.position, target.position, -1 * (moveSpeed - 2) * Time.deltaTime);

            myRigidbody.MovePosition(temp);
            ChangeState(EnemyState.walk);
            anim.SetBool("Walk", true);
        }
        
        }
        if(currentState == EnemyState.dead)
        {
            StartCoroutine(DeathCo());

        }

        if (currentState == EnemyState.stagger)
        {
            
            StartCoroutine(StaggerCo()); 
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
        
        gameObject.GetComponent<Collider2D>().enabled = false;
        triggerCollider = null;
        currentState = EnemyState.dead;
        // With chaseRadius at 0, both movement checks fail for any positive distance.
        chaseRadius = 0;
        
        anim.SetBool("Stagger", true);
        yield return new WaitForSeconds(0.3f);
        anim.SetBool("Death", true);
        yield return new WaitForSeconds(2f);
      

        // After the 2.3 s sequence, ToDestroy is destroyed and this object is deactivated.
        Destroy(ToDestroy);
        gameObject.SetActive(false);
    }

    
    
    private void ChangeState(EnemyState newState)
    {
        if (currentState != newState)
        {
            currentState = newState;
        }
    }
}
