/*
 * Turns this object every frame toward the head or body marker of the player or the enemy, chosen
 * by two inspector enums.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public enum Target
    {
        head, body
    }

    public enum Side
    {
        player, enemie
    }

    public Target target;
    public Side side;

    Vector3 GetTargetPosition()
    {
        if (target == Target.head)
        {
            if (side == Side.player)
                return UITargetHead.player.transform.position;
            // Any side other than player means the enemy.
            return UITargetHead.enemie.transform.position;
        }

        if (target == Target.body)
        {
            if (side == Side.player)
                return UITargetBody.player.transform.position;
            return UITargetBody.enemie.transform.position;
        }

        // Reached only when target holds neither defined value; the object then faces the world
        // origin.
        return Vector3.zero;
    }

    void Update()
    {
        transform.LookAt(GetTargetPosition());
    }
}
