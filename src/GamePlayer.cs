/*
 * Forwards each trigger entry to the entering collider's GameDrop OnCollision.
 */
using UnityEngine;

public class GamePlayer : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        collision.GetComponent<GameDrop>().OnCollision();
    }

}
