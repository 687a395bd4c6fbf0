namespace VelnoLia.TunnelRush
{
    using UnityEngine;
    using SimpleTween;

// One screen of the menus (e.g. the main menu), faded in and out through its CanvasGroup.
// A hidden screen is inactive, so 'isActiveAndEnabled' tells whether it is showing.
public class MenuScreen : MonoBehaviour
{
    public enum TransitionDirection
    {
        Forward,
        Back
    }

    private Tween fadeTween;

    public void Show(float time)
    {
        if (!gameObject.activeSelf)
        {
            GetComponent<CanvasGroup>().alpha = 0f;
            gameObject.SetActive(true);
        }
        Fade(1f, time, null);
    }

    public void Hide(float time, TransitionDirection direction)
    {
        if (!gameObject.activeSelf)
            return;

        Fade(0f, time, delegate ()
        {
            gameObject.SetActive(false);
        });
    }

    void Fade(float alpha, float time, Callback onCompletedCB)
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        if (fadeTween != null)
            SimpleTweener.RemoveTween(fadeTween);

        fadeTween = SimpleTweener.AddTween(() => canvasGroup.alpha, x => canvasGroup.alpha = x, alpha, time).OnCompleted(onCompletedCB);
    }
}

}
