/// <summary>
/// Holds the game-state enum and the three difficulty levels.
/// </summary>
public class Structs
{
    public enum GameState
    {
        MainMenu, PlayingPuzzle
    }

    public enum Dificulty
    {
        Easy, Medium, Hard
    }
}
