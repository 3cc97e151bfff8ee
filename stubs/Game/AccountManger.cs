// Stand-in for the game's billing manager (the app store's in-app purchases can't be had here).
// The store here answers that the no-ads product is not paid for; only a test's own call,
// StoreAnswersPaid(true), makes it answer paid.
using UnityEngine;

public class AccountManger : MonoBehaviour
{
    private static AccountManger _instance = null;
    public static AccountManger Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AccountManger)) as AccountManger;
                if (_instance == null)
                    Debug.LogError("not");
            }
            return _instance;
        }
    }

    // What the store answers to a purchase.
    private bool storePaid = false;

    void Start()
    {
        // The no-ads product is not owned yet, so its button shows.
        UImanager.Instance.btn_noAds.gameObject.SetActive(true);
    }

    /// <summary>
    /// Buys the no-ads product: when the store answers paid, ads stop (StopAds hides the button).
    /// </summary>
    public void Purchase()
    {
        if (!storePaid)
        {
            Debug.Log("구매 실패");
            return;
        }
        AdsManager.Instance.isNoAds = true;
        AdsManager.Instance.StopAds();
    }

    /// <summary>
    /// Only tests call this (internal: Game.csproj shows it to the Tests assembly alone, so no
    /// editor event or host call reaches it): sets what the store answers to the next purchases.
    /// </summary>
    internal void StoreAnswersPaid(bool paid)
    {
        storePaid = paid;
    }
}
