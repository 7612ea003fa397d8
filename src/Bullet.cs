/*
 * A projectile aimed once at the Player when it spawns. Start gives it a fixed velocity toward
 * where the Player stood. Hitting the Player or a Border stops it, plays the Destroy animation and
 * removes it after 0.3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float moveSpeed;
    private Rigidbody2D myRigidbody;
    GameObject target;
    Vector2 moveDirection;
    private Animator anim;
    void Start ()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        target = GameObject.FindGameObjectWithTag("Player");
        // Normalizing before scaling makes the speed equal moveSpeed at any distance. The
        // direction is never updated afterwards.
        moveDirection = (target.transform.position - transform.position).normalized * moveSpeed;
        myRigidbody.velocity = new Vector2(moveDirection.x,moveDirection.y);
        anim = GetComponent<Animator>();

    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Border"))
        {
            StartCoroutine(DestroyCo()); 
        }
    }

    IEnumerator DestroyCo()
    {
        myRigidbody.velocity = Vector3.zero;
        anim.SetBool("Destroy",true);
        yield return new WaitForSeconds(0.3f);
        Destroy(this.gameObject);
    }
}
