/*
 * A one-time secret-path trigger. The first Player entry counts the path on the shared object,
 * adds one more to its counter, and removes this component.
 */
using UnityEngine;
using FMODUnity;
using Steamworks;

public class PathAchievement : MonoBehaviour
{
    public bool passed;
    private EnemiesAchivement counter;

    void Start()
    {
        counter = GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
        passed = false;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player") && !passed)
        {
            passed = true;
            counter.SecretPath();
            counter.achievements++;
            Destroy(this);

        }
    }

}
