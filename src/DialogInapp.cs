using UnityEngine;
using DG.Tweening;

/// <summary>
/// The gold shop; tabs are its pages.
/// </summary>
public class DialogInapp : Singleton<DialogInapp>
{
    public GameObject[] tabs;

    public void Show(int tab)
    {
        for (int i = 0; i < tabs.Length; i++)
            tabs[i].SetActive(i == tab);
        transform.DOMoveY(0, 0.3f).SetEase(Ease.OutQuad);
    }
}
