namespace GlowEffect
{
    using UnityEngine;
    using SimpleTween;
    using VelnoLia.TunnelRush;

// The glow of the tunnel: fades the shaders' glow colour to the colour of the coming section
public class GlowEffect : MonoBehaviour
{
    public static GlowEffect instance;

    [Tooltip("Time to fade to a new glow colour")]
    public float fadeTime = 1f;

    private Color glowColor;
    private Tween fadeTween;

    void Awake()
    {
        instance = this;
    }

    // Fades to the first of the LevelManager's next glow colours
    public void StartRound()
    {
        if (fadeTween != null)
            SimpleTweener.RemoveTween(fadeTween);

        Color from = glowColor;
        Color to = GameManager.LevelManager.nextGlowColors[0];
        fadeTween = SimpleTweener.AddTween(() => 0f, x =>
        {
            glowColor = Color.Lerp(from, to, x);
            Shader.SetGlobalColor("_GlowColor", glowColor);
        }, 1f, fadeTime);
    }
}

}
