// A stand-in for the SytaVel SDK's gift window and service (not the real package). No gift
// service can be reached: the only gifts it holds are those a test records (RecordGiftForTests),
// kept in a file as the service would keep them; the window hands them over when it shows.
using System;
using System.IO;
using UnityEngine;

namespace SytaVel
{
    public class FetchGifts : MonoBehaviour
    {
        const string GiftsFileName = "gifts-waiting.txt";

        /// <summary>A gift was collected: category index and item.</summary>
        public static event Action<int, int> OnCollected;

        /// <summary>For tests only: a gift the service holds for this player until the window shows.</summary>
        public static void RecordGiftForTests(int categoryIndex, int item)
        {
            File.AppendAllText(_GiftsPath(), categoryIndex + " " + item + "\n");
        }

        public void Activate()
        {
            gameObject.SetActive(true);
            Debug.Log("gifts: window shown");
            if (!File.Exists(_GiftsPath()))
                return;
            string[] gifts = File.ReadAllLines(_GiftsPath());
            File.Delete(_GiftsPath());
            foreach (string gift in gifts)
            {
                string[] parts = gift.Split(' ');
                Debug.Log("gifts: collected " + gift);
                if (OnCollected != null)
                    OnCollected(int.Parse(parts[0]), int.Parse(parts[1]));
            }
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
        }

        static string _GiftsPath()
        {
            return Path.Combine(Application.persistentDataPath, GiftsFileName);
        }
    }
}
