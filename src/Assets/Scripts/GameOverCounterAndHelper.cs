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
		this.ActualLevelKey = "GameOverFails" + this.actualLevel.ToString();
		if (!PlayerPrefs.HasKey(this.ActualLevelKey))
		{
			PlayerPrefs.SetInt(this.ActualLevelKey, 0);
		}
		this.gameOversOfActualLevel = PlayerPrefs.GetInt(this.ActualLevelKey);
		if (this.actualLevel > 0)
		{
			this.LastLevelKey = "GameOverFails" + (this.actualLevel - 1).ToString();
			if (PlayerPrefs.HasKey(this.LastLevelKey))
			{
				this.gameOversOfLastLevel = PlayerPrefs.GetInt(this.LastLevelKey);
			}
		}
		if (PlayerPrefs.HasKey("Coins"))
		{
			this.coins = PlayerPrefs.GetInt("Coins");
		}
		if (PlayerPrefs.HasKey("nrOfHearts"))
		{
			this.nrOfHearts = PlayerPrefs.GetInt("nrOfHearts");
		}
		this.gameDifficulty = 0;
		if (gameOversOfActualLevel > 0)
		{
			this.gameDifficulty = 0;
		} else if (this.gameOversOfLastLevel > 1)
		{
			this.gameDifficulty = 0;
		} else if (this.gameOversOfLastLevel > 0)
		{
			this.gameDifficulty = 1;
			if (this.nrOfHearts <= 2)
			{
				this.gameDifficulty = 0;
			}
		} else
		{
			this.gameDifficulty = 2;
		}
		Cheese.gameDifficulty = this.gameDifficulty;
		if (this.gameDifficulty == 2)
		{
			foreach (GameObject obj in this.HeartListDifficultyHigh)
			{
				if (obj != null)
				{
					obj.SetActive(false);
				}
			}
			Debug.Log("Delete cheese for highest difficulty");
		}
		if (this.gameDifficulty >= 1)
		{
			foreach (GameObject obj2 in this.HeartListDifficultyMedium)
			{
				if (obj2 != null)
				{
					obj2.SetActive(false);
				}
			}
			Debug.Log("Delete cheese for higher difficulty");
		}
		if (this.gameDifficulty == 0)
		{
			foreach (GameObject obj3 in this.EnemyListDifficultyEasy)
			{
				if (obj3 != null)
				{
					obj3.SetActive(false);
				}
			}
			Debug.Log("Delete enemis for lowest difficulty");
		}
	}

	public void IncrementgameOversOfActualLevel()
	{
		this.gameOversOfActualLevel++;
		PlayerPrefs.SetInt(this.ActualLevelKey, this.gameOversOfActualLevel);
	}

	public void SetHeartOfActualLevel(int nrOfHearts, int coins)
	{
		this.nrOfHearts = nrOfHearts;
		this.coins = coins;
		PlayerPrefs.SetInt("nrOfHearts", nrOfHearts);
		if (!this.HeartListDifficultyHighReactivated && nrOfHearts + coins / 10 <= 1)
		{
			this.HeartListDifficultyHighReactivated = true;
			Cheese.gameDifficulty = this.gameDifficulty = 0;
			foreach (GameObject obj in this.HeartListDifficultyHigh)
			{
				if (obj != null)
				{
					obj.SetActive(true);
				}
			}
			foreach (GameObject obj2 in this.EnemyListDifficultyEasy)
			{
				if (obj2 != null)
				{
					obj2.SetActive(false);
				}
			}
			Debug.Log("Reactivate cheese for lower difficulty");
		}
		if (!this.HeartListDifficultyMediumReactivated && nrOfHearts + coins / 10 <= 2)
		{
			this.HeartListDifficultyMediumReactivated = true;
			Cheese.gameDifficulty = this.gameDifficulty = Mathf.Min(this.gameDifficulty, 1);
			foreach (GameObject obj3 in this.HeartListDifficultyMedium)
			{
				if (obj3 != null)
				{
					obj3.SetActive(true);
				}
			}
			Debug.Log("Reactivate cheese for lowest difficulty");
		}
	}
}
