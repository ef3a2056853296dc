/*
 * Lists ad networks; mainmenu passes Admob, which is 0, to ShowInterstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Ads
{
    Admob,
    Unity,
    Chartboost,
    Applovin
}
