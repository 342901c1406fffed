/*
 * Plays a gift reveal: Show sets both images and the text, scales the icon up and spins the light.
 * When the spin completes, the object is hidden.
 */
using UnityEngine;
using DG.Tweening;

public class GiftSpinController : Singleton<GiftSpinController>
{
    public Transform icon;
    public ImageChange iconChange;
    public ImageChange iconGift;
    public TextMesh txtGift;
    public Transform light;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Show(int index, string messs)
    {
        iconChange.ChangeImage(index);
        iconGift.ChangeImage(index);
        txtGift.text = messs;
        icon.DOScale(new Vector3(3, 3, 0), 1).SetEase(Ease.OutQuint);
        light.DOLocalRotate(new Vector3(0, 0, -360), 3, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(End);
    }
    void End()
    {
        gameObject.SetActive(false);
        // Resets the scale so the next Show grows the icon from 1 again.
        icon.localScale = Vector3.one;
    }
}
