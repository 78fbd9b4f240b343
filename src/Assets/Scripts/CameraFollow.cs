using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public float xOffset;
	private Transform player;
	public bool fixY;
	public float xMargin = 1f;
	public float yMargin = 1f;
	public float xSmooth = 8f;
	public float ySmooth = 8f;
	public float minY = -10000f;
	public float maxY = 10000f;

	private void Awake()
	{
		player = GameObject.FindGameObjectWithTag("PlayerScript").transform;
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicSlider");
	}

	private bool CheckXMargin()
	{
		return Mathf.Abs(transform.position.x - xOffset - player.position.x) > xMargin;
	}

	private bool CheckYMargin()
	{
		return Mathf.Abs(transform.position.y - player.position.y) > yMargin;
	}

	private void FixedUpdate()
	{
		TrackPlayer();
	}

	private void TrackPlayer()
	{
		float num = transform.position.x - xOffset;
		float num2 = transform.position.y;
		if (CheckXMargin())
		{
			num = Mathf.Lerp(num, player.position.x, xSmooth * Time.deltaTime);
		}
		if (CheckYMargin())
		{
			num2 = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.deltaTime);
		}
		num2 = Mathf.Clamp(num2, minY, maxY);

		if (!fixY)
		{
			transform.position = new Vector3(num + xOffset, num2, transform.position.z);
		} else
		{
			transform.position = new Vector3(num + xOffset, transform.position.y, transform.position.z);
		}
	}
}
