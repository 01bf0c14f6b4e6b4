/*
 * Drives the game the way a player would. Each step is a Program.Run line, and state is read back
 * through FindObjectsOfType, which sees active objects only. The constructor resets the static
 * state that pausing, dying and quitting change, rebuilds "Scene" and runs one frame, so every
 * behaviour has had Start before a test acts. A frame is 0.02 s of game time, so 50 frames make
 * one second. Until steps single frames for events whose frame is not fixed in advance.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in is global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// GamePaused, timeScale and quitCalled are static, so a test that pauses, dies or quits would
    /// otherwise leak into the next test.
    /// </summary>
    public GameTests()
    {
        Program.Register();
        Time.timeScale = 1f;
        Pause_Menu.GamePaused = false;
        Application.quitCalled = false;
        SceneManager.LoadSceneAsync("Scene");
        Program.Run("");
    }

    static T[] All<T>() => Object.FindObjectsOfType<T>();
    static Player_Movement Player() => All<Player_Movement>()[0];
    static Pause_Menu Menus() => All<Pause_Menu>()[0];

    /// <summary>
    /// The condition is checked before each frame, so nothing runs if it already holds. The cap of
    /// 5000 frames is 100 s of game time at timeScale 1.
    /// </summary>
    static void Until(Func<bool> condition)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 5000, "never happened");
            Program.Run("");
        }
    }

    static void AssertAt(float x, float y, Vector3 position)
    {
        Assert.Equal(x, position.x, 3);
        Assert.Equal(y, position.y, 3);
    }

    [Fact]
    public void Menu_plays_the_scene_with_time_running_and_quits()
    {
        SceneManager.LoadSceneAsync("Menu");
        // timeScale is zeroed first, so the test shows that play sets it back to 1.
        Time.timeScale = 0f;
        Program.Run("play");
        Assert.Equal("Scene", SceneManager.loaded);
        Assert.Equal(1f, Time.timeScale);
        SceneManager.LoadSceneAsync("Menu");
        Program.Run("quit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void Held_axes_walk_the_player_at_velocidad_and_set_direction_and_flip()
    {
        // Ten frames are 0.2 s, so reaching x = -1 means a speed of 5 units a second.
        Program.Run("a 10");
        AssertAt(-1, 0, Player().transform.position);
        Assert.Equal(2, Player().animator.GetInteger("Movement_Direction"));
        Assert.True(Player().sr.flipX);
        Program.Run("d s 10");
        AssertAt(0, -1, Player().transform.position);
        Assert.Equal(0, Player().animator.GetInteger("Movement_Direction"));
        Assert.False(Player().sr.flipX);
        Program.Run("");
        Assert.Equal(-1, Player().animator.GetInteger("Movement_Direction"));
    }

    [Fact]
    public void Fire_spawns_an_arrow_one_unit_away_that_flies_each_of_eight_ways_or_the_last_facing()
    {
        // An empty line fires idle, toward the last facing; on a diagonal the vertical one.
        var shots = new[] { ("d", 1, 0, 1), ("a", -1, 0, -1), ("", -1, 0, -1), ("w", 0, 1, 2), ("s", 0, -1, -2),
            ("w d", 1, 1, 3), ("w a", -1, 1, -3), ("s a", -1, -1, -4), ("s d", 1, -1, 4), ("", 0, -1, -2) };
        // Each tuple holds the keys to press, the arrow's expected offset from the player and its
        // direction value. Each fire line runs one frame.
        foreach (var (keys, x, y, direction) in shots)
        {
            Vector3 from = Player().transform.position;
            Program.Run(keys + " fire");
            Arrow_Behabiour arrow = All<Arrow_Behabiour>().Last();
            AssertAt(from.x + x, from.y + y, arrow.transform.position);
            Assert.Equal(direction, arrow.direction);
        }
        // A clone made during Update is not in that frame's behaviour list, so the arrows get
        // their first Start and Update on this frame, before their velocities are read.
        Program.Run("");
        // All keeps Engine.objects order, which is creation order, so Zip pairs each shot with its
        // own arrow.
        foreach (var ((_, x, y, _), arrow) in shots.Zip(All<Arrow_Behabiour>()))
        {
            Assert.Equal(5f * x, arrow.rb.velocity.x);
            Assert.Equal(5f * y, arrow.rb.velocity.y);
        }
    }

    [Fact]
    public void Arrow_is_removed_by_an_enemy_or_after_five_seconds()
    {
        // The arrow is fired on the first of 2 frames. After 240 more it is 4.84 s old and still
        // there; 20 more bring it to 5.24 s.
        Program.Run("w a fire 2");
        Program.Run("240");
        Assert.Single(All<Arrow_Behabiour>());
        Program.Run("20");
        Assert.Empty(All<Arrow_Behabiour>());

        Until(() => All<Eagle_Behaviour>().Any());
        Eagle_Behaviour eagle = All<Eagle_Behaviour>()[0];
        // Fires toward the side the eagle came from, and 60 frames give the arrow 1.2 s to meet
        // it.
        Program.Run((eagle.transform.position.x < 0 ? "a" : "d") + " fire 60");
        Assert.Empty(All<Arrow_Behabiour>());
    }

    // Waits under the right side of the wall block, facing up, and fires four arrows five frames
    // apart as the beetle crawls down it.
    static void ShootBeetle()
    {
        // 40 frames at 5 units a second end at x = 4, the block's right side, where the beetle
        // crawls down from (4, 10) to (4, 4).
        Program.Run("d 40");
        // One frame moving up leaves the last facing up, so the idle shots below fly up.
        Program.Run("w");
        Until(() => All<Beetle_Behaviour>().Any(b => b.rb.velocity.y < 0));
        for (int i = 0; i < 4; i++)
        {
            Program.Run("fire 5");
        }
    }

    [Fact]
    public void Beetle_crawls_round_the_wall_block_and_dies_on_the_fourth_arrow()
    {
        Until(() => All<Beetle_Behaviour>().Any());
        Beetle_Behaviour beetle = All<Beetle_Behaviour>()[0];
        // Up the left side, then right at Col1, down at Col2, left at Col3 and up again at Col4.
        foreach (var (x, y, cornerX, cornerY) in new[] { (1, 0, -4, 10), (0, -1, 4, 10), (-1, 0, 4, 4), (0, 1, -4, 4) })
        {
            // The corner check allows 0.2 because the turn comes on the trigger frame, just past
            // the corner.
            Until(() => beetle.rb.velocity.x == 5 * x && beetle.rb.velocity.y == 5 * y);
            Assert.Equal(cornerX, beetle.transform.position.x, 0.2);
            Assert.Equal(cornerY, beetle.transform.position.y, 0.2);
        }
        ShootBeetle();
        Until(() => All<Arrow_Behabiour>().Length == 1);
        // Engine.objects is checked here instead of All, so this asks whether the beetle is still
        // in the scene at all.
        Assert.Contains(beetle.gameObject, Engine.objects);
        Until(() => All<Arrow_Behabiour>().Length == 0);
        Program.Run("");
        Assert.Empty(All<Beetle_Behaviour>());
    }

    [Fact]
    public void Beetle_spawner_sends_one_beetle_after_delay_and_the_next_delay_after_it_dies()
    {
        // Counting the constructor's frame, 146 frames (2.92 s) show no beetle and 156 frames
        // (3.12 s) show one, so the delay lies between the two.
        Program.Run("145");
        Assert.Empty(All<Beetle_Behaviour>());
        Program.Run("10");
        Assert.Single(All<Beetle_Behaviour>());
        ShootBeetle();
        Until(() => All<Beetle_Behaviour>().Length == 0);
        Program.Run("145");
        Assert.Empty(All<Beetle_Behaviour>());
        Program.Run("10");
        Assert.Single(All<Beetle_Behaviour>());
    }

    [Fact]
    public void Eagle_chases_the_player_facing_its_heading_and_dies_on_the_second_arrow()
    {
        Until(() => All<Eagle_Behaviour>().Any());
        Eagle_Behaviour eagle = All<Eagle_Behaviour>()[0];
        bool fromLeft = eagle.transform.position.x < 0;
        Program.Run("2");
        Assert.Equal(fromLeft, eagle.sp.flipX);
        // AIPath's last step lands exactly on its destination, so exact equality is reached once
        // the eagle reaches the still player at (0, 0).
        Until(() => eagle.transform.position.x == 0 && eagle.transform.position.y == 0);
        Program.Run((fromLeft ? "a" : "d") + " 40");
        Assert.Equal(!fromLeft, eagle.sp.flipX);
        // The first arrow, fired back toward the eagle's side, leaves it in the scene; the second
        // removes it.
        Program.Run((fromLeft ? "d" : "a") + " fire");
        Assert.Contains(eagle.gameObject, Engine.objects);
        Program.Run("fire 2");
        Assert.DoesNotContain(eagle.gameObject, Engine.objects);
    }

    [Fact]
    public void Eagle_spawner_sends_an_eagle_every_delay_from_a_spawn_point_after_the_player()
    {
        Program.Run("145");
        Assert.Empty(All<Eagle_Behaviour>());
        Until(() => All<Eagle_Behaviour>().Any());
        Eagle_Behaviour eagle = All<Eagle_Behaviour>()[0];
        Assert.Contains(eagle.transform.position.x, new[] { -8f, 8f });
        Assert.Same(Player().transform, eagle.GetComponent<Pathfinding.AIDestinationSetter>().target);
        // After the first eagle, 2.8 s pass with no second one, and 3.1 s bring it.
        Program.Run("140");
        Assert.Single(All<Eagle_Behaviour>());
        Program.Run("15");
        Assert.Equal(2, All<Eagle_Behaviour>().Length);
    }

    [Fact]
    public void Each_enemy_contact_costs_ten_and_at_zero_the_death_menu_stops_time()
    {
        Vida vida = Player().GetComponent<Vida>();
        Until(() => vida.vida < 100);
        Assert.Equal(90, vida.vida);
        Until(() => Menus().DeathMenu.activeSelf);
        Assert.Equal(0, vida.vida);
        Assert.Equal(0f, Time.timeScale);
        int eagles = All<Eagle_Behaviour>().Length;
        // At timeScale 0 each frame lasts 0 s, so 200 frames move nothing and spawn nothing.
        Program.Run("d 200");
        Assert.Equal(eagles, All<Eagle_Behaviour>().Length);
        AssertAt(0, 0, Player().transform.position);

        // Two hits in one frame from 10 step past 0 and still kill.
        SceneManager.LoadSceneAsync("Scene");
        Program.Run("");
        vida = Player().GetComponent<Vida>();
        vida.vida = 10;
        vida.bajarVida();
        vida.bajarVida();
        Program.Run("");
        Assert.True(Menus().DeathMenu.activeSelf);
    }

    [Fact]
    public void HUD_fills_to_vida_over_100_and_follows_the_player()
    {
        Player().GetComponent<Vida>().vida = 70;
        // Ten frames to the right leave the player at x = 1. The empty line runs one more frame
        // with nothing held, so the HUD updates again at that spot.
        Program.Run("d 10");
        Program.Run("");
        HUD hud = All<HUD>()[0];
        Assert.Equal(0.7f, hud.verde.fillAmount, 3);
        AssertAt(1, 0, hud.transform.position);
    }

    [Fact]
    public void Escape_pauses_and_escape_or_resume_resumes_and_menu_leaves_with_time_running()
    {
        // esc is pressed on the first frame only, so one line pauses and the next one resumes.
        Program.Run("esc");
        Assert.True(Menus().PauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Program.Run("d 200");
        AssertAt(0, 0, Player().transform.position);
        Assert.Empty(All<Eagle_Behaviour>());
        Program.Run("esc");
        Assert.False(Menus().PauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Program.Run("esc");
        // resume can be clicked only because the esc line has just shown the pause panel.
        Program.Run("resume");
        Assert.False(Menus().PauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Program.Run("esc");
        Program.Run("menu");
        Assert.Equal("Menu", SceneManager.loaded);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Camera_follows_the_player_at_its_offset()
    {
        Program.Run("w 10");
        Program.Run("");
        Camera camera = All<Camera>()[0];
        AssertAt(0, 1, camera.transform.position);
        Assert.Equal(-10f, camera.transform.position.z);
    }

    [Fact]
    public void Fire_before_any_move_spawns_no_arrow()
    {
        Program.Run("fire");
        Assert.Empty(All<Arrow_Behabiour>());
    }

    [Fact]
    public void After_death_neither_escape_nor_resume_starts_time_again()
    {
        Player().GetComponent<Vida>().vida = 0;
        Program.Run("");
        Program.Run("esc");
        Program.Run("esc");
        Assert.Equal(0f, Time.timeScale);
        Program.Run("esc");
        Program.Run("resume");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Menus().DeathMenu.activeSelf);
    }

    [Fact]
    public void A_line_with_an_unknown_word_or_a_hidden_button_runs_nothing()
    {
        // Run rejects the line before setting anything, so even the valid d never moves the
        // player.
        Assert.False(Program.Run("d jump"));
        Assert.False(Program.Run("d resume"));
        AssertAt(0, 0, Player().transform.position);
    }
}
