// A stand-in for the SytaVel ad SDK's ads between rounds (not the real package): no ad service
// is reached, so none is ever loaded and showing one goes straight on.
using System;

namespace SytaVel
{
    public static class SytaVelProduct
    {
        public static bool IsLoaded
        {
            get { return false; }
        }

        public static void ShowProduct(Action onDone)
        {
            onDone();
        }
    }
}
