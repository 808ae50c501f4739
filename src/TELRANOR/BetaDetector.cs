/*
 * Fires the inspector-wired onBeta actions once on Awake when VersionManager reports a beta build.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
  public class BetaDetector : MonoBehaviour
  {
    [SerializeField]
    UnityEvent onBeta = new UnityEvent();

    public void Awake()
    {
      if (VersionManager.Instance.IsBeta)
      {
        this.onBeta.Invoke();
      }
    }
  }
}
