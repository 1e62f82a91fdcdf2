/*
 * Builds one instance of each state in Awake, all sharing this component and its Animator, and
 * starts in ChaseState. Update advances shootTimer before running the current state, so
 * AttackState sees the new time. ShootE fires a single 50-unit hitscan shot from the gun's first
 * child along the enemy's forward direction and counts down a six-shot volley.
 */
using UnityEngine;

/// <summary>
/// Owns the enemy's states and forwards Update, trigger and IK events to whichever one is current.
/// </summary>
public class EnemyStatePattern : MonoBehaviour {

	[HideInInspector]public Transform player;
	[HideInInspector]public Animator enemyAnimator;
	[HideInInspector]public NavMeshAgent navmesh;
	[HideInInspector]public IEnemyState currentState;
	[HideInInspector]public PetrolState petrolState;
	[HideInInspector]public ChaseState chaseState;
	[HideInInspector]public LookState lookState;
	[HideInInspector]public AttackState attackState;
	[HideInInspector]public ParticleSystem gunFlash;
    [HideInInspector]public DeadState deadState;
    [HideInInspector]public PlayerHealth playerHealth;
    [HideInInspector]public int shots;
    [HideInInspector]public bool ikActive;

    /// <summary>
    /// Seconds since the last finished volley; ShootE resets it and AttackState requires it to
    /// exceed 2.
    /// </summary>
    [HideInInspector]public float shootTimer = 0;

    private Transform shotPoint;
    private AudioSource  shootSound;


    public Transform upperLayer;
    public float shootWieght ;
    public EnemyHealth health;
    public GameObject gun;
    public Transform eyes;
    
    void Awake()
    { 
        playerHealth = FindObjectOfType<PlayerHealth>();
        shootSound = GetComponent<AudioSource>();

        shotPoint = gun.transform.GetChild(0);
        gunFlash = gun.GetComponentInChildren<ParticleSystem>();

		navmesh = GetComponent<NavMeshAgent> ();
		enemyAnimator = GetComponent<Animator> ();
		// Throws if no object is tagged Player, since the lookup returns null.
		player = GameObject.FindGameObjectWithTag ("Player").transform;

		petrolState = new PetrolState (this,enemyAnimator);
		chaseState = new ChaseState (this,enemyAnimator);
		attackState = new AttackState (this);
		lookState = new LookState (this,enemyAnimator);
        deadState = new DeadState (this,enemyAnimator);
	}

	void Start()
	{  
        shots = 6;
		currentState = chaseState;
	}

	void Update()
	{
        shootTimer += Time.deltaTime;
		currentState.UpdateEnemyState();
	}
		
	public void OnTriggerStay(Collider other)
	{
		currentState.OnTriggerStay (other);
	}

	void OnAnimatorIK(int layerIndex)
	{
		currentState.OnAnimatorIK ();
	}
		
	public void ShootE()
	{
		if (gunFlash.isPlaying)
		{
			gunFlash.Stop();
		}
		gunFlash.Play ();

        Ray ray = new Ray(shotPoint.position, transform.forward);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 50))
        {
            shootSound.Play();
            // Only a PlayerHealth on the hit collider itself takes the 20 damage; the shot sound
            // plays only when the ray hits something.
            IDamageableI damageable = hit.collider.GetComponent<PlayerHealth>();
            if (damageable != null)
            {
                damageable.TakeDamage(20);
            }

        }
        shots--;
        // After the sixth call shots reaches 0, is refilled to 6 and the timer restarts, which
        // sends AttackState back to chasing for the next two seconds.
        if (shots <= 0)
        {
            enemyAnimator.SetBool("Attack", false);
            shots = 6;
            shootTimer = 0;
            enemyAnimator.SetBool("Attack", true);
        }
	}
}
