using UnityEngine;

/// <summary>
/// One state of the enemy state machine. EnemyStatePattern runs the current one and forwards its
/// events to it; each To method moves the enemy to another state where that state allows it.
/// </summary>
public interface IEnemyState
{
    void UpdateEnemyState();
    void ToPetrolState();
    void ToChaseState();
    void ToAttackState();
    void ToLookState();
    void ToDead();
    void OnTriggerStay(Collider other);
    void OnAnimatorIK();
}
