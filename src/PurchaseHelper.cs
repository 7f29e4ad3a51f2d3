/*
 * Gives UI buttons one method per store action; each finds the GameManagers object and forwards to
 * the matching Purchaser method. Start asks Purchaser to refresh its prices only once a Price1 key
 * has been saved.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using CompleteProject;


public class PurchaseHelper : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.HasKey("Price1"))
            {
                    GameObject.Find("GameManagers").GetComponent<Purchaser>().UpdatePrice();
            }
    }

	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Each of these methods looks up GameManagers by name on every press, so that object must
    /// exist in the loaded scene.
    /// </summary>
    public void BuyNonConsumableUnlimited()
    {
        GameObject.Find("GameManagers").GetComponent<Purchaser>().BuyNonConsumableUnlimited();
    }

    public void BuyNonConsumableDiscount()
    {
        GameObject.Find("GameManagers").GetComponent<Purchaser>().BuyNonConsumableDiscount();
    }



    public void BuyConsumable40()
    {
        GameObject.Find("GameManagers").GetComponent<Purchaser>().BuyConsumable40();
    }

    public void BuyConsumable100()
    {
        GameObject.Find("GameManagers").GetComponent<Purchaser>().BuyConsumable100();
    }


    public void RestorePurchases()
    {
        GameObject.Find("GameManagers").GetComponent<Purchaser>().RestorePurchases();
    }

}
