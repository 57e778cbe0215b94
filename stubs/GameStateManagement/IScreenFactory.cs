// Stand-in for the GameStateManagement library: the factory the manager asks, through
// Game.Services, to rebuild the screens it recorded in Deactivate.
using System;

namespace GameStateManagement
{
    public interface IScreenFactory
    {
        GameScreen CreateScreen(Type screenType);
    }
}
