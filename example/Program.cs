// Plays the host's part that Unity and the game's other scripts play: reads
// MyAdsManager.Instance, translates the labels given on the command line, asks for an ad twice,
// hides it, then runs frames until the textures are loaded.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

MyAdsManager ads = MyAdsManager.Instance;

foreach (string label in args)
{
    Text text = new GameObject("Label").AddComponent<Text>();
    text.text = label;
    ads.Translate(text);
    Console.WriteLine(label + " => " + text.text);
}

eMyAdsTypes adsType = (eMyAdsTypes)1;
ads.SetCallback((type, result) => Console.WriteLine("ad " + (int)type + " result: " + result));
ads.ShowAds(adsType, "example");
ads.ShowAds(adsType, "example");
ads.HideAds(adsType);

while (MonoBehaviour.RunFrame())
{
}

foreach (FieldInfo field in typeof(MyAdsManager).GetFields())
{
    if (typeof(Texture2D) == field.FieldType)
        Console.WriteLine(field.Name + ": " + (null != field.GetValue(ads) ? "loaded" : "not loaded"));
}
