using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace JadeRunner
{
    /// <summary>
    /// The heroine's powerups: which owned ones can be chosen, which is selected, and the timers of
    /// the active ones. Stock lives in the saved list game.mySaveGame.powerups.
    /// </summary>
    public class PlayerPowerup
    {
        public Player player;

        /// <summary>
        /// Seconds every powerup lasts once activated.
        /// </summary>
        public float ActiveTime = 10f;

        /// <summary>
        /// One entry per PowerupType from the start, added in enum order so the HUD draws them in
        /// the same order as powerupList.
        /// </summary>
        public Dictionary<PowerupType, ActivePowerup> ActivePowerupDictionary = new Dictionary<PowerupType, ActivePowerup>();

        /// <summary>
        /// The distinct owned types that can be activated. FairyAlly is left out: it is spent by
        /// Player.UpdateDead, never activated.
        /// </summary>
        public List<PowerupType> powerupList = new List<PowerupType>();
        public int selectedPowerup = 0;

        public PlayerPowerup(Player player)
        {
            this.player = player;

            foreach (PowerupType type in Enum.GetValues(typeof(PowerupType)))
            {
                ActivePowerupDictionary.Add(type, new ActivePowerup(type, ActiveTime));
            }

            SetPowerupList();
        }

        /// <summary>
        /// Rebuilds powerupList from the saved list, which is kept sorted. The selector stays on
        /// the same type while any of it is left; otherwise it keeps its slot, within the list.
        /// </summary>
        public void SetPowerupList()
        {
            List<PowerupType> list = player.level.game.mySaveGame.powerups.Distinct().Where(type => type != PowerupType.FairyAlly).ToList();
            int index = powerupList.Count > 0 ? list.IndexOf(powerupList[selectedPowerup]) : -1;
            powerupList = list;

            selectedPowerup = index >= 0 ? index : Math.Max(0, Math.Min(selectedPowerup, powerupList.Count - 1));
        }

        public void SelectUp()
        {
            if (powerupList.Count > 0)
            {
                selectedPowerup = (selectedPowerup + 1) % powerupList.Count;
            }
        }

        public void SelectDown()
        {
            if (powerupList.Count > 0)
            {
                selectedPowerup = (selectedPowerup + powerupList.Count - 1) % powerupList.Count;
            }
        }

        /// <summary>
        /// Spends one of the selected type and starts its timer. A type that is already active is
        /// not spent again.
        /// </summary>
        public void ActivateSelected()
        {
            if (powerupList.Count == 0)
                return;

            ActivePowerup ap = ActivePowerupDictionary[powerupList[selectedPowerup]];
            if (ap.isActive)
                return;

            Game1 game = player.level.game;
            game.mySaveGame.powerups.Remove(ap.type);

            ap.isActive = true;
            ap.activeTimer = TimeSpan.FromSeconds(ap.activeTime);

            switch (ap.type)
            {
                case PowerupType.MonarchSong:
                    game.gameAudio.playSound("PowerSong");
                    break;
                case PowerupType.SpeedBoost:
                    game.gameAudio.playSound("PowerSpeed");
                    break;
                case PowerupType.WaspRepellant:
                    game.gameAudio.playSound("PowerSpray");
                    break;
                case PowerupType.SideKick:
                    // SpawnSidekick plays the sidekick's own sound.
                    player.level.SpawnSidekick();
                    break;
            }

            game.achievements.CheckPowerupUse(ap.type);
            game.achievements.CheckPowerupActive(ActivePowerupDictionary);

            SetPowerupList();
        }

        public bool CheckActive(PowerupType type)
        {
            return ActivePowerupDictionary[type].isActive;
        }

        /// <summary>
        /// Counts the active timers down and ends each one that runs out.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            foreach (ActivePowerup ap in ActivePowerupDictionary.Values)
            {
                if (ap.isActive)
                {
                    ap.activeTimer -= gameTime.ElapsedGameTime;
                    if (ap.activeTimer <= TimeSpan.Zero)
                    {
                        EndPowerup(ap);
                    }
                }
            }
        }

        public void ResetActivePowerups()
        {
            foreach (ActivePowerup ap in ActivePowerupDictionary.Values)
            {
                if (ap.isActive)
                {
                    EndPowerup(ap);
                }
            }
        }

        private void EndPowerup(ActivePowerup ap)
        {
            ap.isActive = false;
            ap.activeTimer = TimeSpan.Zero;
            player.level.game.gameAudio.playSound("PowerOff");

            if (ap.type == PowerupType.SideKick)
            {
                player.level.DespawnSidekick();
            }
        }
    }
}
