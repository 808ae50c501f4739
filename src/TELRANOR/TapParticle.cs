/*
 * Spawns a pooled particle at each new touch. Awake registers the prototype with the general pool.
 * Every LateUpdate walks all touches and, for those in the Began phase, takes an instance, moves
 * it to the touch's world position from the main camera with z replaced by zPosition, and
 * activates it. A missing pool or an empty take skips the spawn.
 */
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;

namespace TELRANOR
{
    public class TapParticle : MonoBehaviour
    {
        [SerializeField] private GeneralPoolMember particlePrototype;
        /// <summary>
        /// The world z given to each particle, replacing the z returned by ScreenToWorldPoint.
        /// </summary>
        [SerializeField] private float zPosition;

        private GeneralPool generalPool;

        public void Awake()
        {
            this.generalPool = GameEntry.Instance.GeneralPool;
            this.generalPool.PushPrototype(particlePrototype);
        }

        public void LateUpdate()
        {
            SpawnParticlesAtTouchPositions();
        }

        private void SpawnParticlesAtTouchPositions()
        {
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    // Only the first frame of a touch spawns, so a held finger yields a single
                    // particle.
                    if (touch.phase == TouchPhase.Began)
                    {
                        SpawnParticleAtScreenPoint(touch.position);
                    }
                }
            }
        }

        private void SpawnParticleAtMousePosition()
        {
            if (Input.GetMouseButtonDown(0))
            {
                SpawnParticleAtScreenPoint(Input.mousePosition);
            }
        }

        private void SpawnParticleAtScreenPoint(Vector3 screenPoint)
        {
            if (this.generalPool == null)
            {
                return;
            }

            GeneralPoolMember instance = this.generalPool.TakeInstance(this.particlePrototype.PrototypeId);
            if (instance == null) return;

            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(screenPoint);
            touchPosition.z = this.zPosition;

            instance.transform.position = touchPosition;
            instance.gameObject.SetActive(true);
        }
    }
}
