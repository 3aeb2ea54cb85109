/*
 * Carries the player index of the controller that raised an event; the value is fixed at
 * construction and read-only afterwards.
 */
using System;

using Microsoft.Xna.Framework;


namespace JadeRunner
{
    internal class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex playerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
