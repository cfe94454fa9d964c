/// <summary>
/// Phases of a level, from intro animation through play, death and victory.
/// </summary>
public enum GameState
{

    Animation,
    Playing,
    Die,
    PreVictory,
    Victory,
    AfterVictory
}
