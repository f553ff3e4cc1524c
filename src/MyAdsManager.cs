/*
 * Connects the game to ad code on the Android side and translates English UI labels into Chinese.
 * The Instance getter creates the component on a persistent GameObject. Awake then fills the
 * translation map and starts a coroutine that loads several PNG textures one after another. Ad
 * requests go to static Java methods on UnityPlayer. Outcomes come back either from ShowAds
 * itself, when it fails, or through OnAdsCompleted/OnAdsRejected. All outcomes pass through
 * OnAdsResult to the delegate set by SetCallback, so a callback set after a result arrives misses
 * it and the result is only logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace UnityEngine.UI
{
	public partial class MyAdsManager : MonoBehaviour
    {        
        /// <summary>
        /// Lazily builds the singleton on first access. AddComponent runs Awake at once, so the
        /// translation map is already filled when the getter first returns.
        /// </summary>
        public static MyAdsManager Instance
        {
            get {
                if (null == instance)
                {
                    GameObject obj = new GameObject("MyAdsManager");
                    // Keeps the manager, its map and its loaded textures alive across scene loads;
                    // without this the next scene load would destroy it and the getter would build
                    // a fresh one.
                    DontDestroyOnLoad(obj);
                    instance = obj.AddComponent<MyAdsManager>();                    
                }
                return instance;
            }
        }

        
        /// <summary>
        /// Fills the exact-match lookup used by Translate. Keys must match a label's whole text,
        /// including case and punctuation: "Accuracy" and "Accuracy:" are separate entries, and so
        /// are "NO" and "No".
        /// </summary>
        private void Awake()
        {            
            cnMap.Add("Loading...", "加载中...");
            cnMap.Add("Tutorial", "新手引导");

            cnMap.Add("Game Paused", "游戏暂停");
            cnMap.Add("Perfect", "完美");
            cnMap.Add("Day failed", "挑战失败");
            cnMap.Add("Shots", "发射");
            cnMap.Add("Kills", "击杀");
            cnMap.Add("Accuracy", "精准");

            cnMap.Add("Shop", "商店");
            cnMap.Add("Back", "返回");
            cnMap.Add("Aiming Tip OFF", "瞄准提示关闭");
            cnMap.Add("Aiming Tip ON", "瞄准提示打开");
            cnMap.Add("Left Hand", "左手");
            cnMap.Add("Barrel", "枪管");
            cnMap.Add("Buy", "购买");
            cnMap.Add("EQUIP", "装备");
            cnMap.Add("Unlock now!", "立即解锁！");

            cnMap.Add("Big bomb", "大炸弹");
            cnMap.Add("Steel ball", "钢球");
            cnMap.Add("Hardened stone", "硬石头");
            cnMap.Add("Fire stone", "火石");
            cnMap.Add("Acid Barel", "酸钡");
            cnMap.Add("Bomb", "炸弹");
            cnMap.Add("Shooting ball", "射击球");
            cnMap.Add("Tripple Stone", "三棱石");
            cnMap.Add("Simple stone", "普通石头");
            cnMap.Add("FREE", "免费");
            cnMap.Add("Well Done", "干得漂亮");

            cnMap.Add("Packages", "礼包");
            cnMap.Add("Daily Reward", "每日奖励");
            cnMap.Add("Free Spin","免费轮盘");
            cnMap.Add("Free Gift","免费礼物");
            cnMap.Add("Choose Your Reward","选择奖励");
            cnMap.Add("Double Coins","金币翻倍");

            cnMap.Add("Classic","经典模式");
            cnMap.Add("Campaign","战役");
            
            cnMap.Add("Rain of Bombs", "炸弹雨");

            cnMap.Add("Rain of Fire Arrows", "火剑雨" );

            cnMap.Add("Tower Heal", "塔疗");

            cnMap.Add("Area Storm", "区域风暴");

            cnMap.Add("Water Whirlpool", "水漩涡");

            cnMap.Add("Full Map Storm", "全图风暴");

            cnMap.Add("Mega Shield", "巨型盾构");

            cnMap.Add("Energy Arcs", "能量弧" );

            cnMap.Add("Reflect Shield", "反射罩");

            cnMap.Add("Reflect Sphere", "反射球" );

            cnMap.Add("Reflect Arcs", "反射弧" );

            cnMap.Add("Spikes", "尖锥" );

            cnMap.Add("WaterMine", "小精灵" );

            cnMap.Add("Iron hat", "铁帽");
            cnMap.Add("Steel hat","钢帽");
            cnMap.Add("Iron sallet","铁砂");
            cnMap.Add("Siege helmet","攻城头盔");
            cnMap.Add("Kettle Helmet","水壶头盔");
            cnMap.Add("Steel Sallet","钢砂");
            cnMap.Add("Bascinet","中头盔");
            cnMap.Add("Barbuta Helmet","巴布塔头盔");
            cnMap.Add("European Barbute","欧洲巴布特");

            cnMap.Add("Trebuchet","投石器");
            cnMap.Add("Double catapult","双弹射器");
            cnMap.Add("Right Hand","右手");
            
            cnMap.Add("SETTINGS","设置");
            cnMap.Add("OK","好的");

            cnMap.Add("ENDLESS MODE IS LOCKED","无尽模式未解锁");
            // Rich-text tags are part of the key, so a label only matches if its markup is
            // identical character for character.
            cnMap.Add("You need to reach level <size=80><color=#2dce42>10</color></size> to unlock Endless mode","你需要到达第<size=80><color=#2dce42>10</color></size>关来解锁无尽模式");
            
            cnMap.Add("Statistics","统计");
            cnMap.Add("crows kills","击杀乌鸦");
            cnMap.Add("money spend","金币消耗");
            cnMap.Add("earned money","金币赚取");
            cnMap.Add("tower destroyed","塔被摧毁");
            cnMap.Add("Ships killed:","销毁船只：");
            cnMap.Add("Deaths:","死亡：");
            cnMap.Add("Tower destroyed:","塔被摧毁：");
            cnMap.Add("Crows killed:","消灭乌鸦：");
            cnMap.Add("Total shots:","总投射：");
            cnMap.Add("Accuracy:","精准：");
            cnMap.Add("Money earned:","赚取金币：");
            cnMap.Add("Money spent:","消耗金币：");

            cnMap.Add("Rain of Arrows", "箭雨" );
            cnMap.Add("Rain of stones","石头雨");
            cnMap.Add("UPGRADE","升级");
            cnMap.Add("Energy Sphere","能量球");
            cnMap.Add("Energy Shield","能量盾");
            cnMap.Add("Tower","塔");
            cnMap.Add("Simple catapult","简易弹射器");
            cnMap.Add("Leather Cap","皮帽");
            cnMap.Add("YES","好的");
            cnMap.Add("NO","不了");

            cnMap.Add("Off notifications","关闭通知");
            cnMap.Add("Disable Notifications?","是否关闭？");
            cnMap.Add("More coins","更多金币");
            cnMap.Add("Skip Story","跳过剧情");
            cnMap.Add("Watch ad and get","观看广告获取");

            cnMap.Add("Reward","奖励");
            cnMap.Add("You have successfully doubled your coins","你成功获得双倍奖励");
            cnMap.Add("You have successfully doubled your coins!","你成功获得双倍奖励！");
            cnMap.Add("You have successfully get your bonus!","你成功获得了奖励");
            cnMap.Add("Watch ad to spin again","观看广告再次转动");

            cnMap.Add("Continue?","继续？");

            cnMap.Add("Double Kill!","双杀!");
            cnMap.Add("Triple Kill!","三杀!");
            
            cnMap.Add("No","不了");
            cnMap.Add("Thanks","谢谢");
            cnMap.Add("Maximum","上限");



            // Starts texture loading after the map is filled; Awake returns before any texture has
            // arrived.
            StartCoroutine(LoadTextures());
        }	

        
        /// <summary>
        /// Replaces any earlier callback rather than adding to it; only one listener receives ad
        /// results.
        /// </summary>
        public void SetCallback(Action<eMyAdsTypes, bool> val) => callback = val;


        /// <summary>
        /// Rewrites the Text component's string in place. An exact map hit wins. Otherwise two
        /// phrase replacements are applied: "Watch ad and continue" becomes "观看广告 立即复活", while
        /// "Watch ad and get" is a map key and is taken whole.
        /// </summary>
        public void Translate(Text text)
        {
            // Re-entry guard: if setting text.text leads back into Translate, the nested call
            // returns without changing anything.
            if (isProcess)
                return;
            
            isProcess = true;
            
            if (cnMap.ContainsKey(text.text))
                text.text = cnMap[text.text];
            else
            {
                text.text = text.text.Replace("Watch ad", "观看广告");
                text.text = text.text.Replace("and continue", "立即复活");

                // With the "debug" PlayerPref above zero, logs labels that found no map entry so
                // they can be added. Text ending in a digit is skipped, so "Level" is logged but
                // "Level 12" is not.
                if (PlayerPrefs.GetInt("debug", 0) > 0 && !text.text.EndsWith("0") && !text.text.EndsWith("1") && !text.text.EndsWith("2") && !text.text.EndsWith("3") && !text.text.EndsWith("4") && !text.text.EndsWith("5") && !text.text.EndsWith("6") && !text.text.EndsWith("7") && !text.text.EndsWith("8") && !text.text.EndsWith("9"))
                    Debug.Log("##:" + text.text);
            }

            // Clears the guard so the next label can be translated; an exception before this point
            // would leave every later call returning early.
            isProcess = false;
        }
        
        /// <summary>
        /// Shows an ad of the given type and passes arg through to Java. Every failure path reports
        /// false through OnAdsResult. A successful native call reports nothing here, and its
        /// outcome arrives later through OnAdsCompleted or OnAdsRejected.
        /// </summary>
        public void ShowAds(eMyAdsTypes adsType, string arg)
        {
            try
            {   
                Debug.Log("####################ShowAds, adsType: " + adsType + ", " + arg);

                // If the availability check throws, it yields false, so away from a working Java
                // bridge this branch is taken and the caller gets an immediate false result.
                if(false == IsAdsAvailable(adsType, arg))
                {
                    // Asks the native side to load an ad of this type for a later attempt; the
                    // returned bool is ignored, and the current request still fails.
                    RequestAds(adsType, arg);
                    OnAdsResult(adsType, false);
                    return;
                }
            
                using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    jc.CallStatic("showAds", (int)adsType, arg);
                }                
            }
            catch(Exception e)
            {
                // Exceptions from the Java bridge are logged and turned into a false result, so
                // callers waiting on the callback are never left without an answer.
                Debug.Log("##: " + e.Message + ", " + e.StackTrace);
                OnAdsResult(adsType, false);
            }
        }

        /// <summary>
        /// Hides an ad of the given type; no result is sent to the callback on success or failure.
        /// </summary>
        public void HideAds(eMyAdsTypes adsType)
        {
            Debug.Log("####################HideAds, adsType: " + adsType);

            try
            {
                using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {

                    jc.CallStatic("hideAds", (int)adsType);
                }
            }
            catch(Exception e)
            {
                Debug.Log("##: " + e.Message + ", " + e.StackTrace);                
                // Failure is only logged; the caller has no way to learn the hide did not happen.
                Debug.Log("#No hideAds" );
            }
        }  


        /// <summary>
        /// Queries the Java side for a ready ad; the enum is passed as its integer value, so Java
        /// must use the same numbering.
        /// </summary>
        public bool IsAdsAvailable(eMyAdsTypes adsType, string arg)
        {           
            try
            {                
                using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                     return jc.CallStatic<bool>("isAdsAvailable", (int)adsType, arg);
                }                
            }
            catch(Exception e)
            {
                Debug.Log("##: " + e.Message + ", " + e.StackTrace);
            }

            // Reached only when the bridge threw, so an error reads the same as "no ad available".
            return false;    
        }  

        /// <summary>
        /// Asks the Java side to load an ad and returns its answer, or false when the call throws.
        /// </summary>
        public bool RequestAds(eMyAdsTypes adsType, string arg)
        {            
            try
            {                
                using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    return jc.CallStatic<bool>("requestAds", (int)adsType, arg);
                }                                
            }
            catch(Exception e)
            {
                Debug.Log("##: " + e.Message + ", " + e.StackTrace);
            }
            
            return false;
        }      
        
        /// <summary>
        /// Receives a finished ad with its type written as a decimal string. For example, "3"
        /// becomes (eMyAdsTypes)3 and is reported as true.
        /// </summary>
        public void OnAdsCompleted(string adsType)
        {           
            int type = -1;
            // A string that is not an integer ends the call with no callback at all; a number
            // outside the enum's defined values is still cast and forwarded.
            if (false == Int32.TryParse(adsType, out type))
                return;

            OnAdsResult((eMyAdsTypes)type, true);
        }

        /// <summary>
        /// Same parsing as OnAdsCompleted, but the result is reported as false, for an ad that was
        /// declined or failed on the native side.
        /// </summary>
        public void OnAdsRejected(string adsType)
        {            
            int type = -1;
            if (false == Int32.TryParse(adsType, out type))
                return;

            OnAdsResult((eMyAdsTypes) type, false);
        }

        /// <summary>
        /// Single exit point for all ad outcomes, whether reported from C# or from Java.
        /// </summary>
        public void OnAdsResult(eMyAdsTypes adsType, bool result)
        {            
            if (null != callback)
                callback(adsType, result);
            else
                Debug.Log("##RegisterCallback");
        }   

        /// <summary>
        /// Loads each texture from StreamingAssets in turn. Each request finishes before the next
        /// starts, and a failed one is skipped without stopping the rest.
        /// </summary>
        IEnumerator LoadTextures()
        {                        
            UnityWebRequest www;                        
                        
            www = new UnityWebRequest(Application.streamingAssetsPath + "/selnono_logo.png", UnityWebRequest.kHttpVerbGET);
            // Passing true to DownloadHandlerTexture keeps the texture readable from scripts after
            // download.
            DownloadHandlerTexture downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            // Suspends the coroutine until the request finishes, so the texture is only read once
            // the download is done.
            yield return www.SendWebRequest();

            // On an HTTP or network error the field keeps its previous value, which may be unset;
            // code that uses these textures must allow for that.
            if (!www.isHttpError && !www.isNetworkError)
                selnonoLogo = downloadTexture.texture;
            // Releases the request before the variable is reused for the next file; the texture
            // already taken from the handler stays in the field.
            www.Dispose();
            
            www = new UnityWebRequest(Application.streamingAssetsPath + "/flat_promo_4_no_blood.png", UnityWebRequest.kHttpVerbGET);
            downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            yield return www.SendWebRequest();

            if (!www.isHttpError && !www.isNetworkError)
                flatPromo = downloadTexture.texture;
            www.Dispose();
            
            www = new UnityWebRequest(Application.streamingAssetsPath + "/gunners_promo_1024x500.png", UnityWebRequest.kHttpVerbGET);
            downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            yield return www.SendWebRequest();
                                    
            if (!www.isHttpError && !www.isNetworkError)
                gunnerPromo = downloadTexture.texture;
            www.Dispose();
            
            // Four files share this name and differ only in their _d1 to _d4 suffix; each is
            // stored in its own field.
            www = new UnityWebRequest(Application.streamingAssetsPath + "/sactx-2048x2048-Crunch-UI-b840ec6b_d1.png", UnityWebRequest.kHttpVerbGET);
            downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            yield return www.SendWebRequest();
            
            if (!www.isHttpError && !www.isNetworkError)
                sactxd1 = downloadTexture.texture;
            www.Dispose();
            
            www = new UnityWebRequest(Application.streamingAssetsPath + "/sactx-2048x2048-Crunch-UI-b840ec6b_d2.png", UnityWebRequest.kHttpVerbGET);
            downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            yield return www.SendWebRequest();
            
            if (!www.isHttpError && !www.isNetworkError)
                sactxd2 = downloadTexture.texture;
            www.Dispose();

            www = new UnityWebRequest(Application.streamingAssetsPath + "/sactx-2048x2048-Crunch-UI-b840ec6b_d3.png", UnityWebRequest.kHttpVerbGET);
            downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            yield return www.SendWebRequest();
            
            if (!www.isHttpError && !www.isNetworkError)
                sactxd3 = downloadTexture.texture;
            www.Dispose();
            
            www = new UnityWebRequest(Application.streamingAssetsPath + "/sactx-2048x2048-Crunch-UI-b840ec6b_d4.png", UnityWebRequest.kHttpVerbGET);
            downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            yield return www.SendWebRequest();
            
            if (!www.isHttpError && !www.isNetworkError)
                sactxd4 = downloadTexture.texture;
            www.Dispose();

            www = new UnityWebRequest(Application.streamingAssetsPath + "/TheCatapult2_promo_512_2.png", UnityWebRequest.kHttpVerbGET);
            downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            yield return www.SendWebRequest();
            
            if (!www.isHttpError && !www.isNetworkError)
                cata2 = downloadTexture.texture;
            www.Dispose();

            www = new UnityWebRequest(Application.streamingAssetsPath + "/TNT_old.png", UnityWebRequest.kHttpVerbGET);
            downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            yield return www.SendWebRequest();
            
            if (!www.isHttpError && !www.isNetworkError)
                tntOld = downloadTexture.texture;
            www.Dispose();

            www = new UnityWebRequest(Application.streamingAssetsPath + "/tutorialHands.png", UnityWebRequest.kHttpVerbGET);
            downloadTexture = new DownloadHandlerTexture(true);
            www.downloadHandler = downloadTexture;
            yield return www.SendWebRequest();
            
            if (!www.isHttpError && !www.isNetworkError)
                tutorialHands = downloadTexture.texture;                                                                                                                
            // Last load in the sequence; once it finishes the coroutine ends, and nothing signals
            // that loading is complete.
            www.Dispose();
        }    
    }
}
