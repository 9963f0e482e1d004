/// <summary>
/// Holds the game's shared enumerations for player actions, dragon moves and obstacles.
/// </summary>
public static class GameEnums
{
    /// <summary>
    /// Each value indexes buttonList in MovePlayer.showBotonera.
    /// </summary>
    public enum Actions
    {
        Attack=0,
        Defense=1,
        Jump = 2,
        Crouch=3,
        Stop=4
    }
    public enum DragonMovements
    {
        Fuego,
        Garra,
        Colazo,
        Espera

    }

    public enum Obstaculos
    {
        Charco,
        RocaTirada,
        Tronco,
        Signal,
        Fire,
        Fall,
        Rama,
        Agua
    }
}
