using UnityEngine;

/// <summary>
/// Moves the player in the move joystick's direction at Player.speed. PlayerController sends it
/// StopController on death and RunController on revival.
/// </summary>
public class FPSMoveController : MonoBehaviour
{
    public Vector3 joystick;

    private Player player;
    private bool running = true;

    void Awake()
    {
        player = GetComponent<Player>();
    }

    void Update()
    {
        if (running)
        {
            transform.position += joystick * player.speed * Time.deltaTime;
        }
    }

    public void StopController()
    {
        running = false;
    }

    public void RunController()
    {
        running = true;
    }
}
