using UnityEngine;
using UnityEngine.Advertisements;
public class AdManager : MonoBehaviour
{
    public static AdManager instance = null;
    /// <summary>
    /// Counts calls to ShowAd since the last ad played.
    /// </summary>
    private int showed;

    void Awake ()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        Advertisement.Initialize (Constants.gameID, false);
    }

    public void ShowAd()
    {
        // An ad plays on the first call from the third on that finds an ad ready; the counter
        // restarts then.
        if(showed >= 2 && Advertisement.IsReady())
        {
            Advertisement.Show();
            showed = 0;
        }
        else
            showed++;
    }

    public bool IsShowing()
    {
        return Advertisement.isShowing;
    }
}
