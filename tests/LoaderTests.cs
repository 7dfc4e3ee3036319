/*
 * Tests of the scene loader, run through the game. Each test boots to the menu with ToMenu and
 * drives waits, keys, taps and presses through Play. It then checks the printed lines together
 * with the engine's state: the active scene, the fade image, the kept objects and the music
 * source. Switch starts a transition directly on SceneLoader.Instance and then lets time pass, so
 * transitions can be checked part-way.
 */
using System.IO;
using System.Text.RegularExpressions;
using FenveFen;
using pooling;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoaderTests : PlayTest
{
    static string Active => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The result joins what SwitchToScene prints when it is called with what the following wait
    /// prints, so one string holds both the immediate analytics line and the later load lines.
    /// </summary>
    string Switch(Scenes to, float wait = 3, SceneLoader.TransitionMethod method = SceneLoader.TransitionMethod.Default) =>
        Printed(() => SceneLoader.Instance.SwitchToScene(to, method)) + Play("wait " + wait);

    [Fact]
    public void Boot_reaches_the_menu_by_way_of_the_splash()
    {
        string shown = ToMenu();
        // The menu line's index is the upper bound, so this passes only if both lines are printed
        // and the splash comes first; a missing menu line gives an upper bound of -1, and a
        // missing splash line gives -1 below the lower bound of 0.
        Assert.InRange(shown.IndexOf("[scene] OBTAVEL_Splash loaded"), 0, shown.IndexOf("[scene] MainMenu loaded"));
        Assert.Contains("[analytics] event StartApplication", shown);
        Assert.Equal("MainMenu", Active);
        Assert.False(SceneLoader.Instance.IsLoadingLevel());
    }

    [Fact]
    public void Start_up_keeps_the_screen_on_sets_the_language_and_keeps_the_music_stream()
    {
        ToMenu();
        // The stub's Screen.sleepTimeout starts at SystemSetting, so NeverSleep here shows that
        // start-up set it.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(SystemLanguage.English, Languages.language);
        AudioSource stream = SceneLoader.Instance.GetComponent<AudioSource>();
        Assert.True(stream.isPlaying && stream.loop);
        Assert.Equal("GameBackground", stream.clip.name);
    }

    [Fact]
    public void Quit_logs_the_close()
    {
        ToMenu();
        Assert.Contains("[analytics] event CloseApplication", Play("quit"));
    }

    [Fact]
    public void Escape_on_the_menu_reloads_it_without_asking_for_a_rating()
    {
        ToMenu();
        string shown = Play("key Escape", "wait 3");
        Assert.Contains("[scene] MainMenu loaded", shown);
        Assert.Contains("[sound] GameBackground (looped)", shown);
        // Reloading the menu with Escape must print no rating line, unlike leaving Scene for the
        // menu in the banner test.
        Assert.DoesNotContain("[rate]", shown);
    }

    [Fact]
    public void With_news_the_splash_leads_to_Push_and_Escape_there_to_the_menu()
    {
        Assert.Contains("[scene] Push loaded", ToMenu(news: true));
        Assert.Equal("Push", Active);
        Assert.Contains("[scene] MainMenu loaded", Play("key Escape", "wait 3"));
    }

    [Fact]
    public void F12_saves_a_screenshot_at_twice_the_screen_size()
    {
        ToMenu();
        // The stub prints the screen size times superSize; 1280x720 doubled gives 2560x1440, so
        // the match also proves a superSize of 2.
        Match shot = Regex.Match(Play("key F12"), @"\[screenshot\] (Sccreenshot_\d+-\d+-\d+\.png) 2560x1440");
        Assert.True(shot.Success && File.Exists(shot.Groups[1].Value));
        // The stub writes an empty file under that name in the working directory, so it is removed
        // here.
        File.Delete(shot.Groups[1].Value);
    }

    [Fact]
    public void A_switch_fades_out_loads_and_fades_in_or_loads_at_once()
    {
        ToMenu();
        Image fade = SceneLoader.Instance.fadeScreen.GetComponent<Image>();
        Assert.Contains("[analytics] screen Scene", Switch(Scenes.Scene, 0.5f));
        // Half a second into the default transition the screen is about half faded and the scene
        // is unchanged. Another 0.6 seconds passes the load, and a further second ends the fade-in
        // with alpha 0 and the fade object off.
        Assert.InRange(fade.color.a, 0.4f, 0.6f);
        Assert.Equal("MainMenu", Active);
        Assert.Contains("[scene] Scene loaded", Play("wait 0.6"));
        Play("wait 1");
        Assert.True(fade.color.a == 0 && !fade.gameObject.activeSelf && !SceneLoader.Instance.IsLoadingLevel());
        // With TransitionMethod.None a wait of 0.02 seconds is enough for the load, and the fade
        // object is never switched on.
        Assert.Contains("[scene] MainMenu loaded", Switch(Scenes.MainMenu, 0.02f, SceneLoader.TransitionMethod.None));
        Assert.False(fade.gameObject.activeSelf);
    }

    [Fact]
    public void A_switch_asked_for_during_another_is_dropped()
    {
        ToMenu();
        // This first switch uses the default fade and is still running when the next one is asked
        // for, so Push must not appear in the next three seconds. Only after it finishes does a
        // switch to Push go through.
        SceneLoader.Instance.SwitchToScene(Scenes.Scene);
        string shown = Switch(Scenes.Push, 3, SceneLoader.TransitionMethod.None);
        Assert.Contains("[scene] Scene loaded", shown);
        Assert.DoesNotContain("Push", shown);
        Assert.Contains("[scene] Push loaded", Switch(Scenes.Push, 0.02f, SceneLoader.TransitionMethod.None));
    }

    [Fact]
    public void Loading_InitScene_again_keeps_one_of_each_kept_object()
    {
        ToMenu();
        Switch(Scenes.InitScene);
        // After InitScene loads again, each of these names must belong to exactly one object in
        // the engine, beside those kept across loads.
        Assert.All(new[] { "SceneLoader", "ManagerGoogle", "KeyListener", "ScreenShotTaker", "PromoModule" },
            name => Assert.Single(Engine.All, o => o.name == name));
    }

    [Fact]
    public void Interstitials_show_where_allowed_and_40_seconds_apart()
    {
        ToMenu(news: true);
        Play("wait 40");
        // After 40 seconds on Push, going back to the menu shows no interstitial, but the next
        // Escape on the menu does.
        Assert.DoesNotContain("[ad] interstitial", Play("key Escape", "wait 3"));
        Assert.Contains("[ad] interstitial shown", Play("key Escape", "wait 3"));
        // About 3 seconds after that ad, plus 33 and the 3-second load, comes to under 40 seconds,
        // so none is shown. The extra second in the next step reaches the 40-second gap.
        Assert.DoesNotContain("[ad] interstitial", Play("wait 33", "key Escape", "wait 3"));
        Assert.Contains("[ad] interstitial shown", Play("wait 1", "key Escape", "wait 3"));
    }

    [Fact]
    public void Banners_follow_each_scene_and_a_rating_is_asked_when_leaving_Scene()
    {
        ToMenu();
        // small_banner_override is static, so the entry is removed right after the switch. The
        // third switch to Scene then shows the banner at Bottom_Centered.
        SceneLoaderSettings.small_banner_override[Scenes.Scene] = AdmobAd.AdLayout.Top_Centered;
        string toScene = Switch(Scenes.Scene);
        SceneLoaderSettings.small_banner_override.Remove(Scenes.Scene);
        Assert.Contains("[ad] banner shown at Top_Centered", toScene);
        Assert.DoesNotContain("[rate]", toScene);
        string toMenu = Switch(Scenes.MainMenu);
        Assert.Contains("[ad] banner hidden", toMenu);
        Assert.Contains("[rate] rating dialogue shown", toMenu);
        Assert.Contains("[ad] banner shown at Bottom_Centered", Switch(Scenes.Scene));
    }

    [Fact]
    public void The_banner_moves_to_the_top_and_back()
    {
        ToMenu();
        Play("tap ButPlay", "wait 2.5");
        // Trim drops the line end, so Equal asserts that each press prints exactly this one line
        // and nothing else.
        Assert.Equal("[ad] banner moved to Top_Centered", Play("press BannerMover MoeToTop").Trim());
        Assert.Equal("[ad] banner moved to Bottom_Centered", Play("press BannerMover MoeToBottom").Trim());
    }

    [Fact]
    public void Ads_bought_off_show_no_banner_and_no_interstitial()
    {
        // The admob key is set before boot; the run then covers the 40-second gap, the banner
        // mover and a scene change, and must print no ad line while the game music still loops.
        PlayerPrefs.SetInt("admob", 0);
        ToMenu();
        string shown = Play("wait 40", "tap ButPlay", "wait 2.5", "press BannerMover MoeToTop", "tap ButBack", "key Escape", "wait 3");
        Assert.DoesNotContain("[ad]", shown);
        Assert.Contains("[sound] GameMusic (looped)", shown);
    }
}
