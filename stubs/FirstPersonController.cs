// Stand-in for the first-person controller of Unity's standard assets: walks by the input axes.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float walkSpeed = 5;

        void Update()
        {
            Vector3 move = transform.forward * Input.GetAxis("Vertical") + transform.rotation * Vector3.right * Input.GetAxis("Horizontal");
            transform.position += move * walkSpeed * Time.deltaTime;
        }
    }
}
