/*
 * At level start, picks a difficulty from 0 to 2 using game-over counts and hearts saved in
 * PlayerPrefs, and publishes it to Cheese.gameDifficulty. Difficulty 2 hides both heart lists, 1
 * hides only the medium list, and 0 hides the easy-mode enemies. When hearts plus coin-equivalents
 * run low, SetHeartOfActualLevel lowers the difficulty, at most once per threshold, and shows the
 * hidden hearts again. IncrementgameOversOfActualLevel relies on the key built in Start, so Start
 * must run first.
 */
using UnityEngine;

public class GameOverCounterAndHelper : MonoBehaviour
{
	public GameObject[] HeartListDifficultyHigh;
	public GameObject[] HeartListDifficultyMedium;
	public GameObject[] EnemyListDifficultyEasy;
	public int actualLevel;
	public int gameOversOfActualLevel;
	public int gameOversOfLastLevel;
	public int gameDifficulty;
	public int coins;
	public int nrOfHearts;
	private string ActualLevelKey;
	private string LastLevelKey;
	private bool HeartListDifficultyHighReactivated;
	private bool HeartListDifficultyMediumReactivated;

	private void Start()
	{
		// Each level gets its own counter key; a missing key is created as 0.
		ActualLevelKey = "GameOverFails" + actualLevel;
		if (!PlayerPrefs.HasKey(ActualLevelKey))
		{
			PlayerPrefs.SetInt(ActualLevelKey, 0);
		}
		gameOversOfActualLevel = PlayerPrefs.GetInt(ActualLevelKey);
		if (actualLevel > 0)
		{
			LastLevelKey = "GameOverFails" + (actualLevel - 1);
			if (PlayerPrefs.HasKey(LastLevelKey))
			{
				gameOversOfLastLevel = PlayerPrefs.GetInt(LastLevelKey);
			}
		}
		if (PlayerPrefs.HasKey("Coins"))
		{
			coins = PlayerPrefs.GetInt("Coins");
		}
		if (PlayerPrefs.HasKey("nrOfHearts"))
		{
			nrOfHearts = PlayerPrefs.GetInt("nrOfHearts");
		}
		gameDifficulty = 0;
		// Any game over on this level, or more than one on the previous level, gives 0. Exactly
		// one on the previous level gives 1, or 0 with two or fewer hearts. None gives 2. On level
		// 0, gameOversOfLastLevel keeps its serialized value.
		if (gameOversOfActualLevel > 0)
		{
			gameDifficulty = 0;
		} else if (gameOversOfLastLevel > 1)
		{
			gameDifficulty = 0;
		} else if (gameOversOfLastLevel > 0)
		{
			gameDifficulty = 1;
			if (nrOfHearts <= 2)
			{
				gameDifficulty = 0;
			}
		} else
		{
			gameDifficulty = 2;
		}
		Cheese.gameDifficulty = gameDifficulty;
		if (gameDifficulty == 2)
		{
			foreach (GameObject heart in HeartListDifficultyHigh)
			{
				if (heart != null)
				{
					heart.SetActive(false);
				}
			}
			Debug.Log("Delete cheese for highest difficulty");
		}
		if (gameDifficulty >= 1)
		{
			foreach (GameObject heart in HeartListDifficultyMedium)
			{
				if (heart != null)
				{
					heart.SetActive(false);
				}
			}
			Debug.Log("Delete cheese for higher difficulty");
		}
		if (gameDifficulty == 0)
		{
			foreach (GameObject enemy in EnemyListDifficultyEasy)
			{
				if (enemy != null)
				{
					enemy.SetActive(false);
				}
			}
			Debug.Log("Delete enemis for lowest difficulty");
		}
	}

	public void IncrementgameOversOfActualLevel()
	{
		gameOversOfActualLevel++;
		PlayerPrefs.SetInt(ActualLevelKey, gameOversOfActualLevel);
	}

	public void SetHeartOfActualLevel(int nrOfHearts, int coins)
	{
		this.nrOfHearts = nrOfHearts;
		this.coins = coins;
		PlayerPrefs.SetInt("nrOfHearts", nrOfHearts);
		// Coins count as hearts by integer division. For example, 1 heart plus fewer coins than
		// COINS_PER_HEART sums to 1, which drops the difficulty to 0. Each Reactivated flag lets
		// its block run once per level.
		if (!HeartListDifficultyHighReactivated && nrOfHearts + coins / StatusPanel.COINS_PER_HEART <= 1)
		{
			HeartListDifficultyHighReactivated = true;
			Cheese.gameDifficulty = gameDifficulty = 0;
			foreach (GameObject heart in HeartListDifficultyHigh)
			{
				if (heart != null)
				{
					heart.SetActive(true);
				}
			}
			foreach (GameObject enemy in EnemyListDifficultyEasy)
			{
				if (enemy != null)
				{
					enemy.SetActive(false);
				}
			}
			Debug.Log("Reactivate cheese for lower difficulty");
		}
		if (!HeartListDifficultyMediumReactivated && nrOfHearts + coins / StatusPanel.COINS_PER_HEART <= 2)
		{
			HeartListDifficultyMediumReactivated = true;
			// Min keeps 0 if the block above has already set it.
			Cheese.gameDifficulty = gameDifficulty = Mathf.Min(gameDifficulty, 1);
			foreach (GameObject heart in HeartListDifficultyMedium)
			{
				if (heart != null)
				{
					heart.SetActive(true);
				}
			}
			Debug.Log("Reactivate cheese for lowest difficulty");
		}
	}
}
