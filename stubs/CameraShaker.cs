// Stand-in for the camera shake asset: jolts the camera's local position, easing in and out.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        Vector3 rest;
        // Each shake: magnitude, fade-in time, fade-out time, age.
        List<float[]> shakes = new List<float[]>();

        void Awake()
        {
            Instance = this;
            rest = transform.localPosition;
        }

        /// <summary>
        /// Roughness is ignored and nothing is returned, unlike the asset, whose ShakeOnce uses
        /// roughness and returns the shake instance.
        /// </summary>
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            shakes.Add(new float[] { magnitude, fadeInTime, fadeOutTime, 0 });
        }

        void Update()
        {
            Vector3 offset = Vector3.zero;
            foreach (float[] shake in shakes)
            {
                shake[3] += Time.deltaTime;
                float ease = shake[3] < shake[1] ? shake[3] / shake[1] : 1 - (shake[3] - shake[1]) / shake[2];
                offset += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * (0.02f * shake[0] * Mathf.Clamp01(ease));
            }
            shakes.RemoveAll(shake => shake[3] >= shake[1] + shake[2]);
            transform.localPosition = rest + offset;
        }
    }
}
