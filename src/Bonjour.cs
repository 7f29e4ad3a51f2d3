using UnityEngine;

public class Bonjour : MonoBehaviour
{
	/// <summary>
	/// Asks the device for its store review prompt.
	/// </summary>
	public void CallMethod1()
	{
		UnityEngine.iOS.Device.RequestStoreReview();
	}
}
