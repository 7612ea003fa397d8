/*
 * When the Player enters the trigger, this closes the room with a wall, activates the boss and
 * enables its music component.
 */
using UnityEngine;

public class BossRoom : MonoBehaviour
{
    public GameObject Wall;
    public GameObject Boss;
    public MusicBossLvl2 music;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Wall.SetActive(true);
            Boss.SetActive(true);
            music.enabled = true;
        }
        
    }
}
