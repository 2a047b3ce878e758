// Stand-in for the advert service: there is no ad network here, so no rewarded video is shown and
// the callback hears false, unless videoWatched is set (a test, or `set` in the example), when it
// hears true as a fully watched video would.
using System;
using UnityEngine;

public class AdvertsHandler : MonoBehaviour
{
    public static AdvertsHandler instance;
    public bool videoWatched;

    void Awake()
    {
        instance = this;
    }

    public void ShowRewardedVideoCallback(Action<bool> callback, int rewardID, string placement)
    {
        callback(videoWatched);
    }
}
