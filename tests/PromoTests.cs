/*
 * Drives the promo strip as a player would: tests boot to the menu, then issue wait, swipe and
 * press commands and check the printed log and where the icon objects sit. Speed is measured from
 * one icon across a single 0.02 s wait, and order from the icon labels read top to bottom each
 * frame. The last three tests call the mover, the store-link builder and the weighted picker
 * directly on values they set up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PromoPlugin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromoTests : PlayTest
{
    /// <summary>
    /// Promo buttons ordered highest first, so index 0 is the top icon.
    /// </summary>
    static PromoButton[] Icons => Engine.All.Select(o => o.GetComponent<PromoButton>()).Where(b => b != null).OrderByDescending(b => b.transform.position.y).ToArray();
    static string Label(PromoButton icon) => icon.GetComponentInChildren<Text>().text;

    /// <summary>The strip's speed in multiples of its normal speed (25 units a second), up positive.</summary>
    float Speed()
    {
        // Divides one icon's rise over 0.02 s by 0.005, the rise expected at normal speed: a rise
        // of 0.005 gives 1 and a drop of 0.025 gives -5. A jump of over one unit means the icon
        // wrapped mid-sample, so the sample is retaken.
        Transform icon = Find("Icon");
        float y = icon.position.y;
        Play("wait 0.02");
        float moved = icon.position.y - y;
        return Math.Abs(moved) > 1 ? Speed() : moved / (25 * 0.01f * 0.02f);
    }

    [Fact]
    public void The_strip_shows_each_app_by_name_and_icon_in_a_weighted_order()
    {
        string shown = ToMenu();
        var seen = new List<string>();
        // 1500 steps of 0.02 s cover 30 s of scrolling. A label is recorded unless it is among the
        // last two recorded, so each appearance counts once however many frames it stays visible.
        for (int frame = 0; frame < 1500; frame++)
        {
            foreach (PromoButton icon in Icons)
                if (!seen.Skip(seen.Count - 2).Contains(Label(icon))) seen.Add(Label(icon));
            shown += Play("wait 0.02");
        }
        Assert.Equal(3, seen.Take(3).Distinct().Count());
        // The second three appearances must repeat the first three in the same order;
        // Take(seen.Count) keeps the comparison valid if fewer than six were seen.
        Assert.Equal(seen.Take(3).Concat(seen.Take(3)).Take(seen.Count), seen.Take(6));
        Assert.Equal(new[] { "Boats", "Racing", "Trucks" }, seen.Distinct().OrderBy(n => n));
        Assert.Contains("PromoModule: com.example.boats has null icon", shown);
        Assert.All(Icons.Where(i => Label(i) != "Boats"), i => Assert.Equal(Label(i).ToLower(), i.GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void A_swipe_turns_and_speeds_the_scroll_which_eases_back_to_normal()
    {
        ToMenu();
        Assert.Equal(1, Speed(), 2);
        // Normal speed is 1, upwards. A swipe of -500 reverses it past five times normal, and
        // after 30 s it eases back to normal speed while keeping the downward direction.
        Play("swipe PromoStrip -500");
        Assert.True(Speed() < -5);
        Play("wait 30");
        Assert.Equal(-1, Speed(), 2);
    }

    [Fact]
    public void Wrapped_icons_take_the_next_item_either_way_so_the_strip_reads_in_order()
    {
        ToMenu();
        List<string> order = Icons.Select(Label).ToList();
        // Two apps are visible at the start; adding the third gives the cyclic order, and on each
        // frame the lower icon must hold the app after the upper one.
        order.Add(new[] { "Boats", "Racing", "Trucks" }.Except(order).Single());
        string[] before = Icons.Select(Label).ToArray();
        int up = 0, down = 0;
        for (int frame = 0; frame < 1000; frame++)
        {
            if (frame == 500) Play("swipe PromoStrip -1000");
            Play("wait 0.02");
            string[] now = Icons.Select(Label).ToArray();
            Assert.Equal((order.IndexOf(now[0]) + 1) % 3, order.IndexOf(now[1]));
            if (!now.SequenceEqual(before)) { if (frame < 500) up++; else down++; }
            before = now;
        }
        Assert.True(up > 0 && down > 0);
    }

    [Fact]
    public void A_swipe_under_the_threshold_does_nothing_and_strong_ones_are_capped()
    {
        ToMenu();
        Play("swipe PromoStrip -10");
        Assert.Equal(1, Speed(), 2);
        Play("swipe PromoStrip -15");
        Assert.True(Speed() < 0);
        // A second strong swipe cannot push past the cap, leaving the speed between -10 and -9.5.
        Play("swipe PromoStrip -1000", "swipe PromoStrip -1000");
        Assert.InRange(Speed(), -10, -9.5f);
    }

    [Fact]
    public void Pressing_an_icon_opens_its_store_page_and_an_empty_alias_only_logs()
    {
        ToMenu();
        PromoButton icon = Find("Icon").GetComponent<PromoButton>();
        Assert.Contains("[url] market://details?id=" + icon.GetAppBundle(), Play("press Icon"));
        // An empty second field in PackageData makes the press log an error and open no URL.
        icon.Init(new PackageData("com.example.blank", ""), 0);
        string shown = Play("press Icon");
        Assert.DoesNotContain("[url]", shown);
        Assert.Contains("ERROR: PromoModule: Action error: package_name is empty", shown);
    }

    [Fact]
    public void The_publisher_button_opens_the_publishers_page()
    {
        ToMenu();
        Assert.Equal("[url] market://search?q=pub:Example+Studio", Play("press Publisher").Trim());
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("[url] itms-apps://itunes.apple.com/developer/Example+Studio", Play("press Publisher").Trim());
        Application.platform = RuntimePlatform.WP8Player;
        Assert.Equal("[url] ms-windows-store:search?publisher=Example+Studio", Play("press Publisher").Trim());
    }

    [Theory]
    [InlineData(MovableObject.Directions.Horizontal, 1)]
    [InlineData(MovableObject.Directions.Horizontal, -1)]
    [InlineData(MovableObject.Directions.Vertical, 1)]
    [InlineData(MovableObject.Directions.Vertical, -1)]
    public void An_item_past_the_mask_edge_wraps_behind_the_last(MovableObject.Directions direction, float speed)
    {
        var mask = (RectTransform)new GameObject("mask", typeof(RectTransform)).transform;
        var item = (RectTransform)new GameObject("item", typeof(RectTransform)).transform;
        item.SetParent(mask);
        var mover = mask.gameObject.AddComponent<MovableObject>();
        mover.direction = direction;
        mover.obj = item;
        mover.mask = mask;
        Engine.Frame();
        Func<Transform, float> along = t => direction == MovableObject.Directions.Horizontal ? t.position.x : t.position.y;
        // The first frame gives the mask a second child, 100 units behind the item on the chosen
        // axis.
        Transform clone = mask.GetChild(1);
        Assert.Equal(-100, along(clone) - along(item));
        mover.SetSpeed(speed);
        int wraps = 0;
        for (int frame = 0; frame < 150; frame++)
        {
            float item_at = along(item), clone_at = along(clone);
            Engine.Frame();
            // A jump of over 50 units in one frame means that object wrapped to the far end.
            wraps += Math.Abs(along(item) - item_at) > 50 || Math.Abs(along(clone) - clone_at) > 50 ? 1 : 0;
            Assert.Equal(100, Math.Abs(along(clone) - along(item)), 3);
            Assert.InRange(along(mask), Math.Min(along(item), along(clone)) - 50, Math.Max(along(item), along(clone)) + 50);
        }
        Assert.True(wraps > 0);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "market://details?id=app")]
    [InlineData(RuntimePlatform.IPhonePlayer, "itms-apps://itunes.apple.com/app/app")]
    [InlineData(RuntimePlatform.WP8Player, "ms-windows-store:navigate?appid=app")]
    [InlineData(RuntimePlatform.LinuxPlayer, "")]
    public void Store_links_follow_the_platform(RuntimePlatform platform, string url)
    {
        Application.platform = platform;
        Assert.Equal(url, MarketBridge.GetAppMarketURL("app"));
    }

    [Fact]
    public void Weighted_picks_follow_the_weights()
    {
        // Lookups are running totals over the weight sum: for 1 and 3 the sum is 4, giving 1/4 =
        // 0.25 then 4/4 = 1.
        Assert.Equal(new[] { 0.25f, 1f }, WeightedRandom.CalcLookups(new[] { 1f, 3f }));
        int[] picks = new int[5];
        for (int i = 0; i < 5000; i++) picks[WeightedRandom.RandomW(new[] { 1f, 2f, 0f, 3f, 4f })]++;
        Assert.Equal(0, picks[2]);
        // The weights sum to 10, so 5000 picks expect 500 per unit of weight; each index must land
        // within 20% of that, for example 1200 to 1800 for weight 3.
        Assert.All(new[] { 1, 2, 3, 4 }, w => Assert.InRange(picks[w == 1 ? 0 : w == 2 ? 1 : w], 400 * w, 600 * w));
        Assert.Equal(0, WeightedRandom.RandomW(new[] { 5f }));
        Assert.Equal(-1, WeightedRandom.RandomW(new float[0]));
    }
}
