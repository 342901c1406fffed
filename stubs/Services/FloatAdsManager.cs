// Stand-in for the cross-promotion ad service (the floating ad the CrossAds button touches),
// which cannot run here: it logs the click.
using UnityEngine;

public class FloatAdsManager : MonoBehaviour
{
    void OnClickFloatAds() { Debug.Log("FloatAdsManager.OnClickFloatAds"); }
}
