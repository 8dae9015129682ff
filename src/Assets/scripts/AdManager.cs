/*
 * Shows Unity Ads placements on request and reports the outcome to callers. SkippableAd and
 * InterstitialAd share one pattern: check that the placement is ready, show it if so, and wrap the
 * new ShowOptions with a failure flag in an AdResult. isAdRewardReady only checks the rewarded
 * placement and shows nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public AdResult SkippableAd()
    {
        ShowOptions options = new ShowOptions();
        bool AdFailed = false;
        string placementId = "skippableVideo";

        // AdFailed becomes true only when the placement isn't ready. A false value means Show was
        // called, not that the ad finished, since no result callback is set on options.
        if (Advertisement.IsReady(placementId))
        {
            Advertisement.Show(placementId, options);
        }
        else
        {
            AdFailed = true;
        }
        return new AdResult(options, AdFailed);
    }

    public AdResult InterstitialAd()
    {
        ShowOptions options = new ShowOptions();
        bool AdFailed = false;
        string placementId = "fullscreen";

        if (Advertisement.IsReady(placementId))
        {
            Advertisement.Show(placementId, options);
        }
        else
        {
            AdFailed = true;
        }
        return new AdResult(options, AdFailed);
    }

    /// <summary>
    /// Reports whether the rewarded placement is ready.
    /// </summary>
    public bool isAdRewardReady()
    {

        bool wantsDoublePresents;
        string placementId = "rewardedVideo";

        if (Advertisement.IsReady(placementId))
        {
            wantsDoublePresents = true;
        }
        else
        {
            wantsDoublePresents = false;
        }

        return wantsDoublePresents;
    }
}

public class AdResult
{
    private ShowOptions options;
    private bool AdFailed;

    public AdResult()
    {

    }
    public AdResult(ShowOptions options, bool AdFailed)
    {
        this.options = options;
        this.AdFailed = AdFailed;
    }


    public bool getAdFailed()
    {
        return AdFailed;
    }

    public ShowOptions getOptions()
    {
        return options;
    }

}
