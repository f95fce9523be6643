// A stand-in for the SytaVel SDK's gift window (not the real package). The window shows and
// hides, but no gift service can be reached, so it never fires OnCollected by itself.
using System;
using UnityEngine;

namespace SytaVel
{
    public class FetchGifts : MonoBehaviour
    {
        /// <summary>A gift was collected: category index and item.</summary>
        public static event Action<int, int> OnCollected;

        public void Activate()
        {
            gameObject.SetActive(true);
            Debug.Log("gifts: window shown, no gift service to fetch from");
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
