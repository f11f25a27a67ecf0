using UnityEngine;

public class Shoot {

    public static float Speed = 10;

    /// <summary>
    /// The tier's tiny bomb appears at the hero and flies right. The prefab needs a Rigidbody2D.
    /// </summary>
    public static void shoot(GameObject bomba, GameObject tinyBomb)
    {
        GameObject bomb = Object.Instantiate(tinyBomb, bomba.transform.position, Quaternion.identity);
        bomb.GetComponent<Rigidbody2D>().velocity = new Vector2(Speed, 0);
    }
}
