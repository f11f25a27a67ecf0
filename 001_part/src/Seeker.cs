using UnityEngine;

/// <summary>
/// Moves its object toward target at speed units a second.
/// </summary>
public class Seeker : MonoBehaviour
{
    public Vector2 target;
    public float speed = 3;

    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }
}
