/*
 * Turns this object to face a wandering heading. Every 7.5 seconds it picks a new random unit
 * target and eases the current heading toward it. On alternate ticks it also snaps the current
 * heading to zero, which leaves the facing unchanged during that period.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Game.Scripts.Character
{
    public class PigController : MonoBehaviour
    {
        [SerializeField] private MovingCharacter _characterController;

        private float dt = 7.5f;
        private float timer = 0;
        private bool isCenteredTick = false;

        private Vector2 currentDirection = new Vector2(0, 0);
        private Vector2 targetDirection = new Vector2(0, 0);
        
        void Start()
        {
            targetDirection = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
        }

        private void ChangeDirection()
        {
            if (timer < dt)
            {
                timer += Time.deltaTime;
                // timer / dt rises from near 0 to 1, so the pull toward the target grows over the
                // period.
                currentDirection = Vector2.Lerp(currentDirection, targetDirection, timer / dt);
                return;
            }
            timer = 0;
            targetDirection = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
            // While time is paused the heading is not zeroed, but the tick flag still flips.
            if (Time.timeScale != 0 && !isCenteredTick)
                currentDirection = Vector2.zero;
            
            isCenteredTick = !isCenteredTick;
        }
        
        void Update()
        {
            ChangeDirection();
            
            // Atan2(x, y) gives the yaw: (0, 1) faces +z at 0°, and (1, 0) faces +x at 90°.
            if(currentDirection != Vector2.zero)
                transform.rotation = Quaternion.Euler(0, Mathf.Atan2(currentDirection.x, currentDirection.y) * Mathf.Rad2Deg, 0);
        }
    }
}
