// A plain stand-in for the game's Java side, com.unity3d.player.UnityPlayer, and the ad service
// behind it: an ad of a type is loaded on request, shown once, and reported back to the script
// through UnitySendMessage. It shows nothing.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        private static readonly HashSet<int> loaded = new HashSet<int>();

        public static bool requestAds(int adsType, string arg)
        {
            loaded.Add(adsType);
            return true;
        }

        public static bool isAdsAvailable(int adsType, string arg) => loaded.Contains(adsType);

        public static void showAds(int adsType, string arg)
        {
            UnitySendMessage("MyAdsManager", loaded.Remove(adsType) ? "OnAdsCompleted" : "OnAdsRejected", adsType.ToString());
        }

        public static void hideAds(int adsType) => loaded.Remove(adsType);

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject.Find(objectName).SendMessage(methodName, message);
        }
    }
}
