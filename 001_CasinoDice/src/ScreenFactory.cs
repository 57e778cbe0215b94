/*
 * Builds game screens from a type: both gameplay screens are built with a true constructor
 * argument, and every other screen type through its parameterless constructor via Activator.
 */
using System;
using CasinoDice.Screens;
using GameStateManagement;
using Microsoft.Xna.Framework;

namespace CasinoDice
{
    public class ScreenFactory : IScreenFactory
    {
        public GameScreen CreateScreen(Type screenType)
        {
            if (screenType == typeof(ClassicGameplayScreen))
            {
                return new ClassicGameplayScreen(true);
            }
            if (screenType == typeof(CasinoGameplayScreen))
            {
                return new CasinoGameplayScreen(true);
            }
            return Activator.CreateInstance(screenType) as GameScreen;
        }
    }
}
