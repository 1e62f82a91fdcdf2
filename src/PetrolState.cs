/*
 * Patrol state with no per-frame work; the enemy leaves it only through trigger contact.
 */
using UnityEngine;

public class PetrolState : IEnemyState
{


    private EnemyStatePattern enemy;
    private Animator enemyAnimator;
    private int nextwaypoint = 0;

    public PetrolState(EnemyStatePattern statePatern, Animator enemy_Animator)
    {
        enemy = statePatern;
        enemyAnimator = enemy_Animator;
    }

    public void UpdateEnemyState()
    {

    }
    public void ToPetrolState()
    {

    }

    public void ToChaseState()
    {
        enemy.currentState = enemy.chaseState;
    }

    public void ToAttackState()
    {
       
    }

    public void OnTriggerStay(Collider other)
    {
        // While a Player-tagged collider stays in the enemy's trigger, a ray from the eyes toward
        // it must hit the player first, so a wall in between keeps the enemy patrolling.
        if (other.gameObject.CompareTag("Player"))
        {

            FrontLook(other.transform);
        }
    }

    public void OnAnimatorIK()
    {

    }

    public void ToLookState()
    {
        enemy.currentState = enemy.lookState;
    }

    public void ToDead()
    {
        enemy.navmesh.enabled = false;
        enemy.enabled = false;
    }

    void FrontLook(Transform other)
    {
        Vector3 direction = other.position - enemy.eyes.transform.position;

        RaycastHit hit;
        if (Physics.Raycast(enemy.eyes.transform.position, direction, out hit))
        { 
            // The debug line is drawn only in the editor's Scene view.
            Debug.DrawLine(enemy.eyes.transform.position, hit.point, Color.red);
            if (hit.collider.tag == "Player")
            {
                    ToChaseState();
            }
        }


    }
}
