namespace FenveFen
{
    /// <summary>
    /// The game's scenes; each value's name is the scene's name, as SceneLoader loads it.
    /// </summary>
    public enum Scenes { InitScene, OBTAVEL_Splash, Push, MainMenu, Scene }
}
