using System;

namespace JadeRunner
{
    /// <summary>
    /// One powerup's running state. activeTimer counts down from activeTime seconds while it is
    /// active; the HUD shades the share already used.
    /// </summary>
    public class ActivePowerup
    {
        public PowerupType type;
        public bool isActive = false;
        public TimeSpan activeTimer = TimeSpan.Zero;
        public float activeTime;

        public ActivePowerup(PowerupType type, float activeTime)
        {
            this.type = type;
            this.activeTime = activeTime;
        }
    }
}
