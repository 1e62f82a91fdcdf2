using UnityEngine;

/// <summary>
/// Anything that shots can hurt: the player and the enemies.
/// </summary>
public interface IDamageableI
{
    void TakeDamage(int damageAmount);
    void TakeDamage(int damageAmount, Vector3 hitPoint);
}
