/*
 * Two game variants; code elsewhere checks these to choose dice textures.
 */
namespace CasinoDice
{
    public enum GameMode { CasinoGame, ClassicGame };
}
