using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public partial class MyAdsManager
    {
        private static MyAdsManager instance;

        // English label to its Chinese text, filled by Awake.
        private Dictionary<string, string> cnMap = new Dictionary<string, string>();

        private Action<eMyAdsTypes, bool> callback;

        private bool isProcess;

        // Set by LoadTextures for the game's other scripts.
        public Texture2D selnonoLogo;
        public Texture2D flatPromo;
        public Texture2D gunnerPromo;
        public Texture2D sactxd1;
        public Texture2D sactxd2;
        public Texture2D sactxd3;
        public Texture2D sactxd4;
        public Texture2D cata2;
        public Texture2D tntOld;
        public Texture2D tutorialHands;
    }
}
