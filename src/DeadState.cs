/*
 * Final enemy state: each frame it only clears the Attack animator flag, and every transition and
 * callback is empty, so nothing in this class moves the enemy out of it.
 */
using UnityEngine;

public class DeadState : IEnemyState
{
	private EnemyStatePattern enemy;
    private Animator anim;

	public DeadState(EnemyStatePattern statepattern, Animator enemyAnimator){
		enemy = statepattern;
        anim = enemyAnimator;

	}

	public void UpdateEnemyState(){
        anim.SetBool("Attack", false);
	}

	public void ToPetrolState(){

	}

    public void ToLookState()
    {

    }

    public void ToChaseState(){
		
	}

	public void ToAttackState(){

	}

	public void ToDead(){

	}

    public void OnTriggerStay(Collider other)
    {

    }

    public void OnAnimatorIK()
    {

    }
}
