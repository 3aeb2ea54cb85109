using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace JadeRunner
{
    /// <summary>
    /// The trial simulation started by the "trial" argument. It keeps the game in trial mode for
    /// as long as the simulation is on.
    /// </summary>
    public class TrialModeCounter : GameComponent
    {
        public TrialModeCounter(Game game) : base(game) { }

        public bool IsTrialMode { get { return Guide.SimulateTrialMode; } }
    }
}
