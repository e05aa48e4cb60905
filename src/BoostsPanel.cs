/*
 * Shows only the boost items whose boost is available, once the boosts list has loaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
  public class BoostsPanel : MonoBehaviour
  {
    [SerializeField] private List<UIBoostItem> boostItems;

    System.Collections.IEnumerator Start()
    {
      // Checks once per frame until the list exists and has entries.
      while(BoostsManager.I.boosts == null || BoostsManager.I.boosts.Count == 0)
      {
        yield return null;
      }

      foreach(var boost in boostItems)
      {
        boost.gameObject.SetActive(boost.boost.isAvailable);
      }
    }
  }
}
