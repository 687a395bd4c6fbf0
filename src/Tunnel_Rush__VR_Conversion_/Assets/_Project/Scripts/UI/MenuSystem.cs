namespace VelnoLia.TunnelRush
{
    using UnityEngine;
    using System.Collections.Generic;

// Holds the menu screens (its children, shown or hidden) and the HUD, and moves between the screens
public class MenuSystem : MonoBehaviour
{
    private List<MenuScreen> screens = new List<MenuScreen>();
    private HUD hud;

    public HUD HUD { get { return hud; } }

    void Awake()
    {
        MenuScreen[] children = GetComponentsInChildren<MenuScreen>(true);
        for (int i = 0; i < children.Length; ++i)
        {
            if (children[i] is HUD)
                hud = (HUD)children[i];
            else
                screens.Add(children[i]);
        }
    }

    // Finds a screen by the name of its GameObject
    public MenuScreen GetScreen(string name)
    {
        return screens.Find(screen => screen.gameObject.name == name);
    }

    public void ShowScreen(MenuScreen screen, float time)
    {
        screen.Show(time);
    }

    // Hides every screen that is showing
    public void ExitAll(float time)
    {
        for (int i = 0; i < screens.Count; ++i)
        {
            screens[i].Hide(time, MenuScreen.TransitionDirection.Back);
        }
    }
}

}
