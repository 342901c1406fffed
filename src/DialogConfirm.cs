/*
 * Show sets the message, slides the dialog to y = 0 in 0.3 s and keeps both callbacks; either
 * button puts it back at its Start position, then runs its own callback if one was given.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Shared message dialog with yes and no; slides in like DialogBuyItem and snaps back.
/// </summary>
public class DialogConfirm : Singleton<DialogConfirm>
{
    public TextMesh message;
    System.Action YesAction;
    System.Action NoAction;
    Vector3 savePosition;

    void Start()
    {
        // Hide returns the dialog to this spot, the position it had when Start ran.
        savePosition = transform.position;
    }

    public void Hide()
    {
        transform.position = savePosition;
    }

    public void Show(string mes, System.Action OnYesAction, System.Action OnNoAction)
    {
        message.text = mes;
        transform.DOMoveY(0, 0.3f).SetEase(Ease.OutQuad);
        YesAction = OnYesAction;
        NoAction = OnNoAction;
    }

    public void OnClickNo()
    {
        Hide();
        if (NoAction != null) NoAction();
    }

    public void OnClickYes()
    {
        Hide();
        if (YesAction != null) YesAction();
    }
}
