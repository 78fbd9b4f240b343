// Tests of the difficulty, chosen by the game overs of this level and the last one.
using System.IO;
using UnityEngine;
using Xunit;

public class DifficultyTests
{
    /// <summary>
    /// Set afresh by each Helper call, so the asserts after a Scene.New always look at the newest
    /// scene's objects.
    /// </summary>
    static GameObject high, medium, easyEnemy;

    /// <summary>
    /// Builds a helper for level 1 with one object in each list. It steps once so that start-up has
    /// already chosen the difficulty before the caller asserts.
    /// </summary>
    static GameOverCounterAndHelper Helper()
    {
        high = Scene.Make("HighHeart");
        medium = Scene.Make("MediumHeart");
        easyEnemy = Scene.Make("EasyEnemy");
        GameOverCounterAndHelper helper = Scene.Make("GameOverCounterAndHelper").Add<GameOverCounterAndHelper>(h =>
        {
            h.actualLevel = 1;
            h.HeartListDifficultyHigh = new[] { high };
            h.HeartListDifficultyMedium = new[] { medium };
            h.EnemyListDifficultyEasy = new[] { easyEnemy };
        });
        Host.Step();
        return helper;
    }

    [Fact]
    public void GameOversChooseTheDifficultyAndLowHeartsBringTheHeartsBack()
    {
        Scene.New();
        GameOverCounterAndHelper helper = Helper();
        // With no game overs stored, the difficulty is 2. That keeps both heart lists hidden and
        // the easy enemy shown.
        Assert.Equal(2, Cheese.gameDifficulty);
        Assert.False(high.activeSelf);
        Assert.False(medium.activeSelf);
        Assert.True(easyEnemy.activeSelf);

        // The asserts describe a step-down. Arguments (2, 5) give difficulty 1 and show the medium
        // hearts. Arguments (1, 9) give difficulty 0, also show the high hearts and hide the easy
        // enemy.
        helper.SetHeartOfActualLevel(2, 5);
        Assert.True(medium.activeSelf);
        Assert.False(high.activeSelf);
        Assert.Equal(1, Cheese.gameDifficulty);
        helper.SetHeartOfActualLevel(1, 9);
        Assert.True(high.activeSelf);
        Assert.False(easyEnemy.activeSelf);
        Assert.Equal(0, Cheese.gameDifficulty);

        Scene.New();
        helper = Helper();
        // From a fresh scene, (1, 0) goes straight to difficulty 0 and shows both heart lists at
        // once.
        helper.SetHeartOfActualLevel(1, 0);
        Assert.True(high.activeSelf && medium.activeSelf);
        Assert.Equal(0, Cheese.gameDifficulty);

        Scene.New();
        // A game over stored for level 0, the level before actualLevel 1, also counts. With 3
        // hearts stored the difficulty drops to 1; with 2 hearts it drops to 0.
        PlayerPrefs.SetInt("GameOverFails0", 1);
        PlayerPrefs.SetInt("nrOfHearts", 3);
        Helper();
        Assert.Equal(1, Cheese.gameDifficulty);
        Assert.True(high.activeSelf);
        Assert.False(medium.activeSelf);

        Scene.New();
        PlayerPrefs.SetInt("GameOverFails0", 1);
        PlayerPrefs.SetInt("nrOfHearts", 2);
        Helper();
        Assert.Equal(0, Cheese.gameDifficulty);

        Scene.New();
        // A game over stored for the current level gives difficulty 0 at start-up.
        // IncrementgameOversOfActualLevel then raises the stored count from 1 to 2.
        PlayerPrefs.SetInt("GameOverFails1", 1);
        helper = Helper();
        Assert.Equal(0, Cheese.gameDifficulty);
        Assert.False(easyEnemy.activeSelf);
        Assert.True(medium.activeSelf);
        helper.IncrementgameOversOfActualLevel();
        Assert.Equal(2, PlayerPrefs.GetInt("GameOverFails1"));
    }

    [Fact]
    public void CheeseComesBackAfterTheHelpTimeOfTheDifficulty()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        GameObject coin = Scene.Make("Coin", null, "Coin");
        coin.AddComponent<Cheese>().type = Cheese.TYPE.CHEESE_COIN;
        StringWriter log = new StringWriter();
        TextWriter output = System.Console.Out;
        // The help return time can only be seen on standard output. Console.Out is therefore
        // captured around the touch and restored before asserting, so a failing assert still
        // leaves the console usable.
        System.Console.SetOut(log);
        Scene.Touch(coin, tiger.Player());
        System.Console.SetOut(output);
        Assert.Contains("helpReturnTime 4", log.ToString());
        Assert.Equal(0f, coin.transform.localScale.x);
        // Collected cheese shrinks to scale 0 and stays there for 199 steps. By step 404 (199 +
        // 205) it has begun to grow back, and 200 steps later it is at its full scale of 1.
        Host.Step(199);
        Assert.Equal(0f, coin.transform.localScale.x);
        Host.Step(205);
        Assert.True(coin.transform.localScale.x > 0);
        Host.Step(200);
        Assert.Equal(1f, coin.transform.localScale.x);
    }
}
