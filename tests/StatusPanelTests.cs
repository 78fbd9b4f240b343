// Tests of the status panel.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StatusPanelTests
{
    /// <summary>
    /// The name "HearthImage" matches the objects Scene.Panel makes. A heart counts as shown while
    /// its Image is enabled.
    /// </summary>
    static bool Heart(int i)
    {
        return GameObject.Find("HearthImage" + i).GetComponent<Image>().enabled;
    }

    static void Collect(TigerControl tiger, Cheese.TYPE type)
    {
        // Cheese is tagged "Coin" and reaches the tiger through a trigger touch, as it would on
        // the level.
        GameObject cheese = Scene.Make(type.ToString(), null, "Coin");
        cheese.AddComponent<Cheese>().type = type;
        Scene.Touch(cheese, tiger.Player());
    }

    [Fact]
    public void CoinsAndItemsAreCountedTheCtrlKeyThrowsABombAndTheQuitBoxShows()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        StatusPanel panel = Scene.Panel();
        Collect(tiger, Cheese.TYPE.CHEESE_COIN);
        Collect(tiger, Cheese.TYPE.CHEESE_COIN);
        Assert.Equal("2", panel.cheeseText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Coins"));

        // Find sees only active objects, so the banana button is hidden until an item for it is
        // collected.
        Assert.Null(GameObject.Find("ItemButton2"));
        Collect(tiger, Cheese.TYPE.BANAN);
        // Both BANAN and COIN count on the second button, which gives 2. With nothing to receive
        // it, clicking the banana keeps the count.
        Collect(tiger, Cheese.TYPE.COIN);
        Assert.Equal("2", panel.itemButton2.GetComponentInChildren<Text>().text);
        panel.ClickItemBanana();
        Assert.Equal("2", panel.itemButton2.GetComponentInChildren<Text>().text);

        Collect(tiger, Cheese.TYPE.CHEESE_BOMB_ITEM1);
        Input.PressKey(KeyCode.LeftControl);
        Host.Step();
        // LeftControl throws the collected bomb to the right and hides the bomb button.
        Assert.False(panel.itemButton1.gameObject.activeSelf);
        Assert.True(GameObject.Find("CheeseBomb(Clone)").GetComponent<Rigidbody2D>().velocity.x > 0);
        // A second LeftControl with no bomb left makes no new bomb.
        Input.PressKey(KeyCode.LeftControl);
        Host.Step();
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "CheeseBomb(Clone)");

        panel.ShowGiveUpMessageBox();
        Assert.True(panel.quitMessageBox.activeSelf);
        panel.GoBackToGame();
        Assert.False(panel.quitMessageBox.activeSelf);
        Assert.Null(Application.loadedLevelName);
    }

    [Fact]
    public void TenCoinsBuyTheLastHeartBackAndWithFewerTheGameIsOver()
    {
        Scene.New();
        // Twelve coins are saved before the tiger and panel start.
        PlayerPrefs.SetInt("Coins", 12);
        TigerControl tiger = Scene.Tiger();
        StatusPanel panel = Scene.Panel();
        // Each catch clears one heart, from 4 down to 0. Every catch is followed by 101 steps.
        for (int i = 4; i >= 0; i--)
        {
            tiger.Catched(new Vector3());
            Assert.False(Heart(i));
            Host.Step(101);
        }
        // After the last heart goes, ten coins buy it back: 12 - 10 leaves 2, in the text and in
        // the prefs.
        Host.Step(10);
        Assert.True(Heart(0));
        Assert.Equal("2", panel.cheeseText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Coins"));
        Assert.False(panel.gameOverText.enabled);

        // With 2 coins left, losing the last heart ends the game. It plays the gameOver clip,
        // shows the text and counts a fail in "GameOverFails0".
        tiger.Catched(new Vector3());
        Assert.False(Heart(0));
        Assert.Same(tiger.gameOver, tiger.GetComponent<AudioSource>().clip);
        Assert.True(panel.gameOverText.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("GameOverFails0"));
        // MainMap is loaded on the 200th step after game over, not before.
        Host.Step(199);
        Assert.Null(Application.loadedLevelName);
        Host.Step();
        Assert.Equal("MainMap", Application.loadedLevelName);
    }
}
