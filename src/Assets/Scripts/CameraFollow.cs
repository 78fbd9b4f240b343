/*
 * Each physics step, moves the camera toward the object tagged PlayerScript, but only on an axis
 * where the player has drifted past xMargin or yMargin. The camera eases by a Lerp fraction on
 * each step. It tracks the player horizontally, shifted by xOffset. Vertically it clamps to
 * minY..maxY, unless fixY keeps the current height.
 */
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
		float targetX = transform.position.x - xOffset;
		float targetY = transform.position.y;
		if (CheckXMargin())
		{
			// The fraction is xSmooth times the step time. For example, 8 × 0.02 s closes 16% of
			// the remaining gap on each step.
			targetX = Mathf.Lerp(targetX, player.position.x, xSmooth * Time.deltaTime);
		}
		if (CheckYMargin())
		{
			targetY = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.deltaTime);
		}
		targetY = Mathf.Clamp(targetY, minY, maxY);

		if (!fixY)
		{
			transform.position = new Vector3(targetX + xOffset, targetY, transform.position.z);
		} else
		{
			transform.position = new Vector3(targetX + xOffset, transform.position.y, transform.position.z);
		}
	}
}
