namespace VelnoLia.TunnelRush
{
    using UnityEngine;

// Moves the glow effects through the levels of a run: each level has its glow colour, handed on to the
// LevelManager for the next section and faded in by the GlowEffect
public class EffectsController : MonoBehaviour
{
    public static EffectsController instance;

    [Tooltip("Glow colour of each level, from the first")]
    public Color[] levelColors = { new Color(0f, 1f, 1f), new Color(1f, 0f, 1f), new Color(1f, 1f, 0f) };

    private int level;

    void Awake()
    {
        instance = this;
    }

    // Back to the first level
    public void Reset()
    {
        level = 0;
        GameManager.LevelManager.SetNextGlowColors(new Color[] { levelColors[level] });
    }

    public void GoToNextLevel()
    {
        level = (level + 1) % levelColors.Length;
        GameManager.LevelManager.SetNextGlowColors(new Color[] { levelColors[level] });
        GlowEffect.GlowEffect.instance.StartRound();
    }
}

}
