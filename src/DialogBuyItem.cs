/*
 * A confirm-purchase dialog. Show records the yes and no callbacks, sets the item image and price,
 * and slides the dialog to y 0. Either button runs its callback and then Hide snaps the dialog
 * back to where it started.
 */
using UnityEngine;
using DG.Tweening;

public class DialogBuyItem : Singleton<DialogBuyItem>
{
    public ImageChange images;
    System.Action YesAction;
    System.Action NoAction;
    Vector3 savePosition;
    public TextMesh goldText;
    public bool checkShow;
    void Start()
    {
        // This start position is where Hide returns the dialog.
        savePosition = transform.position;
    }
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Hide()
    {
        transform.position = savePosition;
        checkShow = false;
    }
    public void Show(int item, int gold, System.Action OnYesAction, System.Action OnNoAction = null)
    {
        checkShow = true;
        // Only y is tweened, so the dialog keeps its x.
        transform.DOMoveY(0, 0.3f).SetEase(Ease.OutQuad);

        YesAction = OnYesAction;
        // A null callback is skipped when clicked.
        NoAction = OnNoAction;
        images.ChangeImage(item);
        goldText.text = gold.ToString();
    }
    public void OnClickNo()
    {
        // The callback runs before Hide, so it still sees checkShow true.
        if (NoAction != null) NoAction();
        Hide();
    }

    public void OnClickYes()
    {
        if (YesAction != null) YesAction();
        Hide();
    }

}
