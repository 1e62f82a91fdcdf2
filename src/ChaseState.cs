/*
 * Moves the enemy toward the player on the NavMesh at speed 3 and feeds its speed to the animator.
 * It switches to AttackState once the remaining path is under 6 units and a ray from the eyes
 * reaches a Player-tagged object first.
 */
using UnityEngine;

public class ChaseState : IEnemyState
{
    private EnemyStatePattern enemy;
    private Animator enemyAnimator;

    public ChaseState(EnemyStatePattern statepattern, Animator _enemyAnimator)
    {
        enemy = statepattern;
        enemyAnimator = _enemyAnimator;

    }

    public void UpdateEnemyState()
    {
        Debug.Log("Chase state");
        Chase(enemy.player);
    }

    public void ToPetrolState()
    {

    }

    public void ToChaseState()
    {

    }

    public void ToAttackState()
    {
        enemy.currentState = enemy.attackState;
    }

    public void ToLookState()
    {

        enemy.currentState = enemy.lookState;
    }

    public void OnTriggerStay(Collider other)
    {

    }


    public void OnAnimatorIK() { 

    }

    public void ToDead()
    {
        enemy.navmesh.enabled = false;
        enemy.enabled = false;
    }

    private void Chase(Transform player)
    {
        Vector3 direction = player.position - enemy.eyes.transform.position;

        enemy.navmesh.speed = 3;
        enemy.navmesh.SetDestination(player.position);

        enemyAnimator.SetFloat("Loacomotion", enemy.navmesh.velocity.magnitude);

        RaycastHit hit;

        // The raycast has no length limit and stops at the first collider, so a wall between eyes
        // and player blocks the switch; remainingDistance is path length, not straight-line
        // distance.
        if (enemy.navmesh.remainingDistance < 6 && Physics.Raycast(enemy.eyes.transform.position, direction, out hit))
        {
            if (hit.transform.CompareTag("Player") && !GameManager.Instance.gameOver)
            {

                enemy.navmesh.speed = 0;
                enemy.enemyAnimator.SetBool("Attack",true);
                ToAttackState();
            }
            else
            {
                enemy.enemyAnimator.SetBool("Attack", false);

            }
        }
    }
}
