/*
 * Loads the menu scene, clicks its buttons or presses its inputs, and checks which panels show,
 * which entry is highlighted and how many music players remain. The music player is checked across
 * a load of the level and a return to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The menu scene: MenuCode's buttons and panels, StartMenu's highlight and the one music player.
/// </summary>
public class MenuTests
{
    [Fact]
    public void StartLoadsTheLevelAndQuitEndsTheProgram()
    {
        Play.Menu();
        Play.Lines("click=StartGame");
        Assert.NotNull(Play.Find("PlayerOne"));
        Assert.Null(Play.Find("Menu"));

        Play.Menu();
        Play.Lines("click=QuitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PanelsCloseOnHarvestOnlyFromThreeTenthsOfASecond()
    {
        Play.Menu();
        MenuCode menu = Play.Find("Menu").GetComponent<MenuCode>();
        // Two frames pass between the click and the press, well under 0.3 s, so the credits stay
        // open.
        Play.Lines("click=Credit", "", "Harvest1");
        Assert.True(menu.credits.activeSelf);
        Assert.False(menu.menuScreen.activeSelf);
        // Fifteen frames later make 0.3 s, and this press closes the panel.
        Play.Lines("*15", "Harvest2");
        Assert.False(menu.credits.activeSelf);
        Assert.True(menu.menuScreen.activeSelf);

        Play.Lines("click=Controls", "*15");
        Assert.True(menu.controls.activeSelf);
        Play.Lines("Harvest1");
        Assert.False(menu.controls.activeSelf);
        Assert.True(menu.menuScreen.activeSelf);
    }

    [Fact]
    public void HighlightMovesOneEntryAPressAndWrapsWithOnlyTheSelectedButtonRed()
    {
        Play.Menu();
        StartMenu startMenu = Play.Find("Menu").GetComponent<StartMenu>();
        // Holding down for three frames counts as one move, from entry 0 to entry 1.
        Play.Lines("Vertical=-1 *3", "");
        Assert.Equal(1, startMenu.currentButton);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i == 1 ? Color.red : Color.white, startMenu.buttons[i].color);
        }

        // Each up press moves back one entry, so 1 goes to 0 and then wraps to 3. The next down
        // press wraps 3 to 0, even with no release frame in between.
        Play.Lines("Vertical=1", "", "Vertical=1");
        Assert.Equal(3, startMenu.currentButton);
        Play.Lines("Vertical=-1");
        Assert.Equal(0, startMenu.currentButton);
    }

    [Fact]
    public void TheMusicPlayerLivesOnAndASecondOneDestroysItself()
    {
        Play.Menu();
        Play.Lines("");
        BackGroundMusic music = Object.FindObjectOfType<BackGroundMusic>();
        Play.Lines("click=StartGame", "");
        Assert.Same(music, Object.FindObjectOfType<BackGroundMusic>());

        // Returning to the menu must leave exactly one music player, the first one.
        SceneManager.LoadScene(0);
        Play.Lines("");
        Assert.Same(music, Assert.Single(Object.FindObjectsOfType<BackGroundMusic>()));
    }
}
