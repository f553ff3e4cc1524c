using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The singleton lives for the whole run, so these tests share one class and run one at a time.
public class MyAdsManagerTests
{
    /// <summary>
    /// Each call adds a fresh "Label" object whose Text is then translated in place, so the result
    /// is read back from that same Text.
    /// </summary>
    private static string Translated(string label)
    {
        Text text = new GameObject("Label").AddComponent<Text>();
        text.text = label;
        MyAdsManager.Instance.Translate(text);
        return text.text;
    }

    private static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Debug.Log writes to Console, so swapping Console.Out captures the log; the finally block
        // restores it even when the action throws.
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    private static void RunFrames()
    {
        // Spins until every coroutine has finished, since RunFrame passes over any routine still
        // waiting on an unfinished file read.
        while (MonoBehaviour.RunFrame())
        {
        }
    }

    [Fact]
    public void InstanceCreatesOneKeptObject()
    {
        MyAdsManager ads = MyAdsManager.Instance;

        Assert.Same(ads, MyAdsManager.Instance);
        Assert.Equal("MyAdsManager", ads.gameObject.name);
        Assert.Same(ads.gameObject, GameObject.Find("MyAdsManager"));
    }

    [Fact]
    public void TranslateUsesExactEntryElsePhrases()
    {
        Assert.Equal("商店", Translated("Shop"));
        Assert.Equal("精准：", Translated("Accuracy:"));
        Assert.Equal("购买", Translated("Buy"));
        Assert.Equal("shop", Translated("shop"));
        Assert.Equal("观看广告 立即复活", Translated("Watch ad and continue"));
    }

    [Fact]
    public void DebugLogsUntranslatedLabelsNotEndingInDigit()
    {
        Assert.Equal("", Logged(() => Translated("Hello")));

        // PlayerPrefs is static for the whole run, so the finally block resets the key and later
        // tests see the default again.
        PlayerPrefs.SetInt("debug", 1);
        try
        {
            Assert.Equal("##:Hello" + Environment.NewLine, Logged(() => Translated("Hello")));
            // "Level 7" ends in a digit and "Shop" has an entry, so neither is expected in the
            // log.
            Assert.Equal("", Logged(() => Translated("Level 7")));
            Assert.Equal("", Logged(() => Translated("Shop")));
        }
        finally
        {
            PlayerPrefs.SetInt("debug", 0);
        }
    }

    [Fact]
    public void ShowAdsFailsThenShowsLoadedAd()
    {
        List<string> results = new List<string>();
        MyAdsManager.Instance.SetCallback((type, result) => results.Add((int)type + ":" + result));

        MyAdsManager.Instance.ShowAds((eMyAdsTypes)2, "test");
        MyAdsManager.Instance.ShowAds((eMyAdsTypes)2, "test");

        Assert.Equal(new[] { "2:False", "2:True" }, results);
    }

    [Fact]
    public void HideAdsTakesTheAdDown()
    {
        Assert.True(MyAdsManager.Instance.RequestAds((eMyAdsTypes)4, "test"));
        Assert.True(MyAdsManager.Instance.IsAdsAvailable((eMyAdsTypes)4, "test"));

        MyAdsManager.Instance.HideAds((eMyAdsTypes)4);

        Assert.False(MyAdsManager.Instance.IsAdsAvailable((eMyAdsTypes)4, "test"));
    }

    [Fact]
    public void ResultsReachOnlyTheLastCallback()
    {
        List<string> first = new List<string>();
        List<string> results = new List<string>();
        MyAdsManager.Instance.SetCallback((type, result) => first.Add((int)type + ":" + result));
        MyAdsManager.Instance.SetCallback((type, result) => results.Add((int)type + ":" + result));

        // Only the numeric "3" is expected to reach the callback; "three" and "" produce nothing,
        // and the replaced first callback gets nothing at all.
        MyAdsManager.Instance.OnAdsRejected("3");
        MyAdsManager.Instance.OnAdsCompleted("three");
        MyAdsManager.Instance.OnAdsRejected("");

        Assert.Equal(new[] { "3:False" }, results);
        Assert.Empty(first);

        MyAdsManager.Instance.SetCallback(null);
        Assert.Contains("##RegisterCallback", Logged(() => MyAdsManager.Instance.OnAdsCompleted("3")));
    }

    [Fact]
    public void LoadTexturesFillsTheTenFields()
    {
        MyAdsManager ads = MyAdsManager.Instance;
        RunFrames();

        foreach (FieldInfo field in typeof(MyAdsManager).GetFields())
            Assert.NotNull(field.GetValue(ads));
    }

    [Fact]
    public void MissingFileLeavesItsFieldAsItWas()
    {
        // The singleton's own loading must be over before its file goes away.
        Assert.NotNull(MyAdsManager.Instance);
        // The singleton's own reads must finish first, or moving the file would also change what
        // it loads.
        RunFrames();
        string file = Application.streamingAssetsPath + "/tutorialHands.png";
        File.Move(file, file + ".away");
        try
        {
            MyAdsManager ads = new GameObject("Missing").AddComponent<MyAdsManager>();
            Texture2D before = new Texture2D(1, 1);
            ads.tutorialHands = before;
            RunFrames();

            Assert.Same(before, ads.tutorialHands);
            Assert.NotNull(ads.tntOld);
        }
        finally
        {
            File.Move(file + ".away", file);
        }
    }
}
