/*
 * Drives the enemy while it is close enough to fire: each frame it halts the NavMeshAgent and
 * turns the enemy toward the player, or else hands control back to ChaseState. It also aims the
 * head and right hand by IK while ikActive is set, and on death shuts down the agent and the state
 * machine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AttackState : IEnemyState
{
    private EnemyStatePattern enemy;

    public AttackState(EnemyStatePattern statepattern)
    {
        enemy = statepattern;
    }

    public void UpdateEnemyState()
    {
        Debug.Log("Attack State");
        Attack();

    }

    public void ToPetrolState()
    {

    }

    public void ToDead()
    {
        // Disabling EnemyStatePattern stops its Update, so no state runs for this enemy again.
        enemy.navmesh.enabled = false;
        enemy.enabled = false;
    }

    public void OnAnimatorIK() {
        if (enemy.ikActive)
        {
            if (enemy.player)
            {
                enemy.enemyAnimator.SetLookAtWeight(enemy.shootWieght);
                enemy.enemyAnimator.SetLookAtPosition(enemy.player.position);
            }
            enemy.enemyAnimator.SetIKPositionWeight(AvatarIKGoal.RightHand, enemy.shootWieght);
            enemy.enemyAnimator.SetIKRotationWeight(AvatarIKGoal.RightHand, enemy.shootWieght);
            enemy.enemyAnimator.SetIKPosition(AvatarIKGoal.RightHand, enemy.upperLayer.position);
            enemy.enemyAnimator.SetIKRotation(AvatarIKGoal.RightHand, enemy.upperLayer.rotation);

        }
        else {
            enemy.enemyAnimator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
            enemy.enemyAnimator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            enemy.enemyAnimator.SetLookAtWeight(0);
        }
    
    }

    public void ToChaseState()
    {
        enemy.currentState = enemy.chaseState;
    }

    public void ToAttackState()
    {

    }

    public void ToLookState()
    {

    }

    public void OnTriggerStay(Collider other)
    {

    }

  

    private void Attack()
    {
        enemy.navmesh.speed = 0;
        Vector3 direction = enemy.player.transform.position - enemy.transform.position;
        float distance = direction.magnitude;

        enemy.enemyAnimator.SetFloat("Loacomotion", enemy.navmesh.velocity.magnitude);

        // The 8-unit exit distance is wider than ChaseState's 6-unit entry, so small moves at the
        // edge do not flip states; after ShootE resets shootTimer to 0, this test fails for two
        // seconds and the enemy goes back to chasing.
        if (distance < 8 && !enemy.playerHealth.dead && !GameManager.Instance.gameOver && enemy.shootTimer > 2)
        {
            Quaternion rotation = Quaternion.LookRotation(direction);
            // Zeroing x and z leaves only the turn about the vertical axis, so the enemy does not
            // tilt toward a player above or below it.
            rotation.x = 0;
            rotation.z = 0;
            enemy.transform.rotation = rotation;

        }
        else
        {
            enemy.enemyAnimator.SetBool("Attack", false);

            ToChaseState();
        }

    }

}
