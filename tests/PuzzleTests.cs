/*
 * Plays the puzzle game from the menu: ToGame taps Play and waits 2.5 s for the fade, then the
 * scene is the first object with a C_Location and its pieces are the C_ItemScale objects under
 * mh_items. Tests drag pieces onto targets, other pieces or screen points, then check the exact
 * printed sound, ad, analytics and URL lines, which objects are active, where pieces sit and when
 * the scene object changes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : PlayTest
{
    static C_Location Current => Engine.All.Select(o => o.GetComponent<C_Location>()).FirstOrDefault(l => l != null);
    static C_ItemScale[] Pieces(C_Location location) => location.mh_items.GetComponentsInChildren<C_ItemScale>();
    static bool Active(string name) => Engine.Find(name) != null;

    C_Location ToGame()
    {
        ToMenu();
        Play("tap ButPlay", "wait 2.5");
        return Current;
    }

    /// <summary>
    /// Drags the piece onto its own target, the drop the game should accept.
    /// </summary>
    string Place(C_ItemScale piece) => Play("drag " + piece.name + " " + piece.mh_Point.name);

    [Fact]
    public void Play_fades_into_a_scene_with_its_music_and_the_banner()
    {
        ToMenu();
        string shown = Play("tap ButPlay", "wait 2.5");
        Assert.Equal(new[] { "[analytics] screen game", "[animation] ButPlay", "[sound] PlayClick", "[ad] banner shown at Bottom_Centered", "[sound] GameMusic (looped)" },
            shown.Trim().Split('\n'));
        Assert.False(Active("Menu"));
        Assert.NotNull(Current);
        Assert.True(Camera.main.GetComponentInChildren<Renderer>().material.GetColor("_Color").a <= 0);
    }

    [Fact]
    public void Menu_opens_links_clicks_swaps_the_music_and_quits()
    {
        ToMenu();
        Assert.Contains("[url] http://www.studio.example/", Play("tap ButStudio"));
        Assert.Contains("[url] market://details?id=com.examplestudio.PuzzleCar", Play("tap ButLike"));
        Assert.Equal("[sound] Click", Play("tap ButBuy").Trim());
        Assert.Equal("[sound] MenuMusic stopped", Play("tap MusicOn").Trim());
        // Turning music off swaps the MusicOn button for MusicOff; turning it back on restarts the
        // menu music before the click sound.
        Assert.True(Active("MusicOff") && !Active("MusicOn"));
        Assert.Equal("[sound] MenuMusic (looped)\n[sound] Click", Play("tap MusicOff").Trim());
        Assert.True(Active("MusicOn") && !Active("MusicOff"));
        Assert.Contains("[quit]", Play("tap ButQuit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void A_piece_snaps_onto_its_target_eases_back_elsewhere_and_stays_once_placed()
    {
        C_ItemScale[] pieces = Pieces(ToGame());
        Vector3 home = pieces[0].transform.localPosition;
        // Dropping on another piece is wrong, and after 1 s the piece must be back within 0.05 of
        // where it started.
        Assert.Equal("[sound] WrongDrop", Play("drag " + pieces[0].name + " " + pieces[1].name).Trim());
        Play("wait 1");
        Assert.True(Vector3.Distance(home, pieces[0].transform.localPosition) <= 0.05f);
        Assert.Equal("[sound] RightDrop", Place(pieces[0]).Trim());
        Assert.Equal(pieces[0].mh_Point.position, pieces[0].transform.position);
        // A placed piece no longer responds: it prints nothing and stays on its target.
        Assert.Equal("", Play("drag " + pieces[0].name + " " + pieces[1].name));
        Assert.Equal(pieces[0].mh_Point.position, pieces[0].transform.position);
    }

    [Fact]
    public void A_finished_scene_plays_its_end_then_fades_to_another()
    {
        C_Location first = ToGame();
        string end = Place(Pieces(first)[0]) + Place(Pieces(first)[1]);
        Assert.Contains("[sound] SceneFinished", end);
        // Each background part animates only if the scene has it; the trailing newline stops 1
        // from matching inside 1_2.
        foreach (string part in new[] { "bg/sun", "bg/sea/1", "bg/sea/2", "bg/sea/3", "bg/sea/1_2", "bg/sea/3_2" })
            Assert.Equal(first.transform.Find(part) != null, end.Contains("[animation] " + part.Split('/').Last() + "\n"));
        // The scene is still shown after 2.9 s and has been replaced by 4.4 s.
        Play("wait 2.9");
        Assert.Same(first, Current);
        Play("wait 1.5");
        Assert.NotSame(first, Current);
    }

    [Fact]
    public void Next_scenes_skip_the_last_three_and_come_back_reset_with_an_interstitial_every_40_seconds()
    {
        C_Location current = ToGame();
        var finished = new List<C_Location>();
        var homes = new Dictionary<C_ItemScale, Vector3>();
        int revisits = 0, interstitials = 0;
        for (int round = 0; round < 9; round++)
        {
            foreach (C_ItemScale piece in Pieces(current))
            {
                // Start positions are recorded before placing, so a revisited scene can be checked
                // for a full reset.
                homes[piece] = piece.transform.localPosition;
                Place(piece);
            }
            finished.Add(current);
            Play("wait 3");
            // Waits in 0.02 s steps, up to 2 s, until the scene changes, counting interstitials
            // printed along the way.
            for (int frame = 0; Current == current && frame < 100; frame++)
                interstitials += Play("wait 0.02").Split("[ad] interstitial shown").Length - 1;
            current = Current;
            Assert.DoesNotContain(current, finished.Skip(finished.Count - 3));
            // A revisited scene has unplaced pieces back home, its sea's first child at the
            // screen's left edge and its items off to the right; after 2 s more the items sit at
            // 8.89 in every round.
            if (finished.Contains(current))
            {
                revisits++;
                Assert.All(Pieces(current), p => Assert.True(!p.m_SetOnMaket && p.transform.localPosition.Equals(homes[p])));
                Assert.Equal(Camera.main.ScreenToWorldPoint(Vector3.zero).x, current.mh_sea.transform.GetChild(0).position.x);
                Assert.True(current.mh_items.transform.position.x > 10);
            }
            Play("wait 2");
            Assert.Equal(8.89f, current.mh_items.transform.position.x, 2);
        }
        Assert.True(revisits > 0);
        Assert.Equal(1, interstitials);
    }

    [Fact]
    public void Back_returns_to_the_menu_asking_for_a_rating_once_then_showing_the_interstitial()
    {
        ToGame();
        string back = Play("tap ButBack");
        // The first return from the game prints this exact sequence, ending with a rating request.
        Assert.Equal(new[] { "[sound] BackClick", "[sound] GameMusic stopped", "[analytics] screen menu", "[sound] MenuMusic (looped)", "[ad] banner hidden", "[rate] rating dialogue shown" },
            back.Trim().Split('\n'));
        Assert.True(Active("Menu") && !Active("View"));
        Play("tap ButPlay", "wait 2.5");
        // A return 2.5 s after playing again shows no interstitial; one after 30 s of play does.
        Assert.DoesNotContain("[ad] interstitial", Play("tap ButBack"));
        Play("tap ButPlay", "wait 30");
        Assert.Contains("[ad] interstitial shown", Play("tap ButBack"));
    }

    [Fact]
    public void Borders_hold_to_the_screen_edges_and_GetScreen_reads_the_GUI_camera()
    {
        C_Location location = ToGame();
        Assert.Equal(-8.89f, Find("ButBack").position.x, 2);
        Assert.Equal(8.89f, Find("Frame").position.x, 2);
        Assert.Equal(8.89f, location.mh_items.transform.position.x, 2);
        // The asserted GUI camera bounds are centred at x = 20 with half-height 3 and a 16:9
        // aspect, so the sides lie 16/3 from 20, and that centre maps to (640, 360).
        Assert.Equal(new[] { 20 - 3 * 16 / 9f, -3, 20 + 3 * 16 / 9f, 3 }, new[] { GetScreen.left, GetScreen.bottom, GetScreen.right, GetScreen.top });
        Assert.Equal(new Vector2(640, 360), GetScreen.WorldToScreenPoint(new Vector3(20, 0, 0)));
    }

    [Fact]
    public void A_drop_snaps_only_within_0_8_of_the_target()
    {
        C_ItemScale piece = Pieces(ToGame())[0];
        Vector3 target = Camera.main.WorldToScreenPoint(piece.mh_Point.position);
        // A tenth of the screen height is taken as one world unit, so a drop 0.81 units off misses
        // the 0.8 snap radius and one 0.79 units off still snaps.
        float unit = Screen.height / 10f;
        Assert.Contains("WrongDrop", Play($"drag {piece.name} {target.x + 0.81f * unit} {target.y}"));
        Assert.Contains("RightDrop", Play($"drag {piece.name} {target.x} {target.y - 0.79f * unit}", "wait 1"));
        Assert.Equal(piece.mh_Point.position, piece.transform.position);
    }

    [Fact]
    public void A_scene_is_finished_only_when_every_piece_is_placed()
    {
        C_Location location = ToGame();
        // Placing only the second piece and waiting 4 s must neither finish nor change the scene.
        Assert.DoesNotContain("SceneFinished", Place(Pieces(location)[1]) + Play("wait 4"));
        Assert.Same(location, Current);
    }

    [Fact]
    public void With_sound_off_actions_and_music_are_silent()
    {
        ToMenu();
        // Tapping MusicOn switches sound off, after which neither starting the game nor a correct
        // drop prints anything.
        Play("tap MusicOn");
        Assert.DoesNotContain("[sound]", Play("tap ButPlay", "wait 2.5"));
        C_ItemScale piece = Pieces(Current)[0];
        Assert.Equal("", Play("drag " + piece.name + " " + piece.mh_Point.name));
    }
}
