/*
 * Stands the enemy still for lookTime seconds, easing its locomotion value toward 0, then hands
 * over to PetrolState.
 */
using UnityEngine;

public class LookState : IEnemyState
{

    private EnemyStatePattern enemy;
    private Animator enemyAnimator;
    private float lookTime = 1.5f;

    public LookState(EnemyStatePattern _enemy, Animator _enemyAnimator){
        enemy = _enemy;
        enemyAnimator = _enemyAnimator;
    }

    public void UpdateEnemyState(){
        look();
    } 
    public void ToPetrolState(){
        enemy.currentState = enemy.petrolState;
        // Resetting to 1.5 makes the next visit wait the full time again.
        lookTime = 1.5f;
    }

    public void ToChaseState(){

    }

    public void ToAttackState(){

    }

    public void ToLookState(){

    }

    public void ToDead()
    {
        enemy.navmesh.enabled = false;
        enemy.enabled = false;
    }

    public void OnAnimatorIK()
    {

    }

    void look(){
        lookTime -= Time.deltaTime;
        // A damping time of 0.1 seconds lets the walk animation blend out rather than snap.
        enemyAnimator.SetFloat("Loacomotion",0.0f, .1f, Time.deltaTime);
        if (lookTime < 0)
            ToPetrolState();


    }
    public void OnTriggerStay(Collider other)
    {

    }
}
