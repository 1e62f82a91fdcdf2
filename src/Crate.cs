/*
 * A spinning pickup: when a Player-tagged collider enters its trigger, it raises OnPicked, adds
 * health, refills the selected gun's clip, refreshes the bullet count and deactivates itself.
 */
using UnityEngine;

public class Crate : MonoBehaviour
{
    Rigidbody crateRigid;
    public delegate void Picked();
    public static event Picked OnPicked;

    private void Awake()
    {
        // Cached here so Start can set the spin.
        crateRigid = GetComponent<Rigidbody>();
    }

    private void Start()
    {
        crateRigid.angularVelocity = Vector3.up * 3;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            OnPicked();
            PlayerHealth.instance.IncrementHealth();
            // gunNumber counts from 1, so gun 1 maps to guns[0].
            GameManager.Instance.guns[GunSelection.gunNumber - 1].GetComponentInChildren<MachineGunController>().IncreamentClip();
            GameManager.Instance.UpdateBullets();
            gameObject.SetActive(false);

        }
    }
}
