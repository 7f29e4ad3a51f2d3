/*
 * Plays the win or coin clip once through the object's own AudioSource.
 */
using UnityEngine;

public class soundclips : MonoBehaviour
{
	public AudioClip winclip;
	public AudioClip coinclip;

	public void WinSound()
	{
		GetComponent<AudioSource>().PlayOneShot(winclip);
	}

	public void CoinsEarnSound()
	{
		GetComponent<AudioSource>().PlayOneShot(coinclip);
	}
}
