// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad service that is not
// rebuilt: showing an ad prints a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Console.WriteLine("Ad: shown");
        }
    }
}
