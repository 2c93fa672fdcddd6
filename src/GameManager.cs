/// <summary>
/// Estado del juego que comparten las escenas: el director, la dificultad, la máscara de uniones y el sonido.
/// </summary>
public class GameManager
{
    public static GameManager Instance = new GameManager();

    public GameDirector gameDirector;

    //Índice de la máscara de uniones del puzzle actual
    public int currentJointMaskType;
    public Structs.Dificulty Dificulty;

    public bool isMusicOn = true;
    public bool isSoundOn = true;
}
