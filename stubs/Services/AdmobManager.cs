// Stand-in for the ad service (AdMob), which cannot run here. It logs the ads it is asked to
// request or show; a rewarded video "plays" at once, and its reward is the coroutines queued
// with AddAction.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdmobManager : Singleton<AdmobManager>
{
    public bool videoReady = true;
    // Whether to offer a sale before the next scene.
    public bool showInapp;
    readonly List<IEnumerator> actions = new List<IEnumerator>();

    public void RequestInterstitial() { Debug.Log("AdmobManager.RequestInterstitial"); }
    public void RequestVideo() { Debug.Log("AdmobManager.RequestVideo"); }
    public void ShowInterstitial() { Debug.Log("AdmobManager.ShowInterstitial"); }
    public bool CheckVideo() { return videoReady; }
    public bool ShowInapp() { return showInapp; }
    public void AddAction(IEnumerator action) { actions.Add(action); }

    public void ShowVideo()
    {
        Debug.Log("AdmobManager.ShowVideo");
        foreach (var action in actions) StartCoroutine(action);
        actions.Clear();
    }
}
