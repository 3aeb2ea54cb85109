/*
 * Holds the textures for the heads-up display and for the menu, options, high-score and shop
 * screens, and maps each powerup type to its icon. The fields are public and read directly by
 * screens. The store screen looks icons up through GetPowerupIcon rather than reading the Icon
 * fields itself.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace JadeRunner
{
    public class HUDTextures
    {
        public Texture2D HUDBar;
        public Texture2D HUDTimeBar;
        public Texture2D HUDRedArrow;
        public Texture2D HUDWaspCounter;
        public Texture2D HUDWhiteArrow;

        public Texture2D HighScoreSelectionBar;

        public Texture2D OptionsGuageBar;
        public Texture2D OptionsLine;
        public Texture2D OptionsSelectionBar;
        public Texture2D OptionsTitle;

        public Texture2D PopUpBox;
        public Texture2D AwardmentPopUpBox;

        public Texture2D SelectionBar;
        public Texture2D Title;
        public Texture2D TitleSmall;

        public Texture2D AButton;
        public Texture2D BButton;
        public Texture2D BackButton;

        public Texture2D ShopSelector;
        public Texture2D ShopBFly;

        public Texture2D IconAlly;
        public Texture2D IconDoubleScore;       
        public Texture2D IconMonarchSong;
        public Texture2D IconRepellant;        
        public Texture2D IconSidekick;
        public Texture2D IconSpeed;
        public Texture2D IconSwatter;
        public Texture2D IconWings;

        public Texture2D IconGray;

        public Texture2D Fairy;

        /// <summary>
        /// Each of the eight named PowerupType values has its own icon. Any other value falls back
        /// to IconWings, the same icon as ButterflyWings, so an unknown type shows wings rather
        /// than a null texture.
        /// </summary>
        public Texture2D GetPowerupIcon(PowerupType type)
        {
            switch (type)
            {
                case PowerupType.ButterflyWings:
                    return IconWings;

                case PowerupType.DoubleScore:
                    return IconDoubleScore;

                case PowerupType.FairyAlly:
                    return IconAlly;

                case PowerupType.MonarchSong:
                    return IconMonarchSong;

                case PowerupType.PowerSwatter:
                    return IconSwatter;

                case PowerupType.SideKick:
                    return IconSidekick;

                case PowerupType.SpeedBoost:
                    return IconSpeed;

                case PowerupType.WaspRepellant:
                    return IconRepellant;

                default:
                    return IconWings;
            }
        }
    }
}
