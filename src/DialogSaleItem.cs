using UnityEngine;
using DG.Tweening;

/// <summary>
/// Shows one of the twelve sale offers; closing it runs the action given to ShowRandom.
/// </summary>
public class DialogSaleItem : Singleton<DialogSaleItem>
{
    public ImageChange images;
    // Shown when the offer is the day's sale.
    public GameObject saleTag;
    System.Action CloseAction;
    Vector3 savePosition;

    void Start()
    {
        savePosition = transform.position;
    }

    public void Show(int item, bool sale)
    {
        images.ChangeImage(item);
        saleTag.SetActive(sale);
        transform.DOMoveY(0, 0.3f).SetEase(Ease.OutQuad);
    }

    public void ShowRandom(System.Action OnCloseAction)
    {
        CloseAction = OnCloseAction;
        Show(Random.Range(0, 12), false);
    }

    public void OnClickNo()
    {
        transform.position = savePosition;
        System.Action action = CloseAction;
        CloseAction = null;
        if (action != null) action();
    }
}
