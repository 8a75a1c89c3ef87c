/// <summary>
/// Two values for menu or playing; Menu, being zero, is the default.
/// </summary>
public enum GameState
{
    Menu,
    Playing,
}
