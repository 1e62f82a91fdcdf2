/*
 * Handles the player's hitscan gun: GameManager calls ShootBTN every frame while firing is held,
 * and a shot goes off only when more than fireRate seconds have passed since the last one and the
 * clip is not empty. Each shot shakes the camera and spends one round. It damages an EnemyHealth
 * found on or above the hit collider, or else plays hit particles at the point, and then refreshes
 * the ammo text.
 */
using UnityEngine;

public class MachineGunController : MonoBehaviour {
	public float range = 100f;
	public int clip = 10;
    public int clipIncreament;
	public Camera firstPersonCamera;
	public int gunPower = 20;
	/// <summary>
	/// Starting above any small fireRate lets the first shot go at once; Shoot sets it back to 0.
	/// </summary>
	private float timer = 3;
	public float fireRate;
    public float shotRoughness;
    public ParticleSystem hitParticles;
    public Transform shootOriginn;
	public ParticleSystem machineGunParticles;
	private AudioSource audioSource;
	private LayerMask enemyMask;
	private Animator machineGunAnimator;


	void Awake()
	{
		audioSource = GetComponent<AudioSource> ();
		machineGunAnimator = GetComponent<Animator> ();
		enemyMask = LayerMask.GetMask (new string[]{"Enemy"});


	}
	void Update()
	{
		timer += Time.deltaTime;
	}
	void GunAnimation(bool shot)
	{ 
		machineGunAnimator.SetBool ("Shoot", shot);
    }

	public void ShootBTN()
	{
		if (timer > fireRate && clip > 0)
		{
			Shoot ();
			GunAnimation (Input.GetButton ("Fire1"));

		}
	}
	void Shoot()
	{
        EZCameraShake.CameraShaker.Instance.ShakeOnce(shotRoughness, 0.1f, 0.0f, 0.5f);
        clip--;

        // A viewport point at depth 0 is the screen centre at the camera itself, so the ray starts
        // at the camera's position.
        Vector3 position = firstPersonCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
        Ray ray;
        if (shootOriginn != null)
        {
            ray = new Ray(position, shootOriginn.forward);
        }
        else {
            ray = new Ray(position, transform.forward);
        }

		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, range))
		{
			IDamageableI damageable = hit.collider.GetComponentInParent<EnemyHealth > ();

			if (damageable != null)
			{ 
				damageable.TakeDamage (gunPower, hit.point);
			}
			else {
                hitParticles.transform.position = hit.point;
               
                if (hitParticles.isPlaying)
				{
					hitParticles.Stop();
				}

				hitParticles.Play();
			}
		}
        audioSource.Play();

        PlayParticle();

        timer = 0;

        GameManager.Instance.UpdateBullets();


	}

    public void IncreamentClip()
    {
        clip += clipIncreament;
    }

    public void PlayParticle()
    {
        if (machineGunParticles.isPlaying)
        {
            machineGunParticles.Stop();
        }
        machineGunParticles.Play();
    }
}
