/*
 * Tracks an enemy's hit points and runs its death. A hit with a position pulls the enemy into
 * ChaseState and replays the blood effect there, and reaching zero or less calls Die once, guarded
 * by dead. Die lowers GameManager's counter before raising the static OnKilled, which GameManager
 * uses to check for level completion. Three seconds later Disable heals the player, adds rounds to
 * the selected gun and deactivates the enemy.
 */
using UnityEngine;

public class EnemyHealth:MonoBehaviour, IDamageableI {

	public int startingHealth;
	public ParticleSystem bloodParticles;

    private CapsuleCollider capsule;
    private EnemyStatePattern enemy;

	private int currentHealth;
	private bool dead;

    public delegate void Killed();
    public static Killed OnKilled;
    private Animator anim;




    void Awake()
    {

        enemy  = GetComponent<EnemyStatePattern>();
        anim = GetComponent<Animator>();
        capsule = GetComponentInChildren<CapsuleCollider>();
    }

    void Start() {
		currentHealth = startingHealth;
		dead = false;
	}
	public void TakeDamage(int damageAmount)
	{
		// Only subtracts: no death check, state change or effect.
		currentHealth -= damageAmount;
	}

    public void TakeDamage(int damageAmount, Vector3 hitPoint)
    {
        currentHealth -= damageAmount;
        enemy.currentState = enemy.chaseState;
        bloodParticles.transform.position = hitPoint;

        if (currentHealth <= 0 && !dead)
        {
            Die();
        }
        // Stopping first makes a burst that is already playing restart at the new hit point.
        if (bloodParticles.isPlaying){
            bloodParticles.Stop();
        }

        bloodParticles.Play();
    }

    void Die()
    {
        dead = true;
        enemy.enemyAnimator.SetLayerWeight(1, 0.0f);
        GameManager.Instance.enemieCount--;
        GameManager.Instance.killedText.text = GameManager.Instance.enemieCount.ToString();
        
        anim.SetTrigger("Die");

        OnKilled();
        if (enemy)
        {
            enemy.currentState.ToDead();
        }
        Invoke("Disable", 3);




    }
    void Disable(){
        GetComponent<bl_MiniMapItem>().cacheItem.SetActive(false);
        PlayerHealth.instance.IncrementHealth();
        GameManager.Instance.guns[GunSelection.gunNumber - 1].GetComponentInChildren<MachineGunController>().IncreamentClip();
        GameManager.Instance.UpdateBullets();
        gameObject.SetActive(false);
    }
}
