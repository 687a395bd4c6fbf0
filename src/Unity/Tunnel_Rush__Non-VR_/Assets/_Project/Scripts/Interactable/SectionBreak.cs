namespace VelnoLia.TunnelRush
{
    using UnityEngine;
    using GlowEffect;

public class SectionBreak : Interactable
{
    [Tooltip("Message to display")]
    public string message = string.Empty;

    [Tooltip("Optional factor to increase the speed by")]
    public float increaseFactor = 1f;

      void Awake ()
    {
        if (GameManager.CurrentState == GameManager.GameState.Playing)
        {
            // stop generating more blocks until the player collects this break
            GameManager.LevelManager.EnableGeneration = false;
        }
    }

    protected override void Apply ()
    {
        // Begin generating level blocks again
        GameManager.LevelManager.EnableGeneration = true;

        // Increase the player speed
        GameManager.Player.SpeedMultiplier *= increaseFactor;

        if (message != string.Empty)
        {
            GameManager.ShowInfo(message);
        }

            // Move the glow effects on to the next level
            EffectsController.instance.GoToNextLevel();

    }
}

}
