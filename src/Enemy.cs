using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public enum EnemyState
{
    idle,
    walk,
    stagger,
    dead
}

/// <summary>
/// Base class for enemies: health, state and knockback handling that subclasses read each physics
/// step.
/// </summary>
public class Enemy : MonoBehaviour
{
    public EnemyState currentState;
    public float health;
    public string enemyName;
    public int baseAttack;
    public float moveSpeed;
    public FloatValue maxHealth;
    public Collider2D triggerCollider;

    /// <summary>
    /// maxHealth must be assigned, or Awake throws before health is set.
    /// </summary>
    private void Awake()
    {
        health = maxHealth.initialValue;
    }

    void TakeDamage(float damage)
    {
        health -= damage;
        if (health <= 0)
        {
            currentState = EnemyState.dead;
        }
    }

    /// <summary>
    /// Starts the knockback before taking damage, so a lethal hit sets dead after the coroutine has
    /// begun.
    /// </summary>
    public void Knock(Rigidbody2D myRigidbody, float knockTime, float damage)
    {
        StartCoroutine(KnockCo(myRigidbody,knockTime));
        TakeDamage(damage);
    }

    /// <summary>
    /// Turns off the trigger during the knockback; when it ends it puts the state back to idle and
    /// the trigger on, unless the hit was lethal.
    /// </summary>
    private IEnumerator KnockCo(Rigidbody2D myRigidbody, float knockTime)
    {
        if (myRigidbody != null)
        {
            triggerCollider.enabled = false;
            yield return new WaitForSeconds(knockTime);
            myRigidbody.velocity = Vector2.zero;
            if (currentState != EnemyState.dead)
            {
                currentState = EnemyState.idle;
                triggerCollider.enabled = true;
            }
        }
    }

    private void Update()
    {

    }
}
