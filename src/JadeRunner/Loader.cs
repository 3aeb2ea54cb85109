/*
 * Loads the game's textures and fonts through the game's content manager as soon as a Loader is
 * constructed. It groups them into holder objects for backgrounds, platforms, sprites, HUD and
 * menu art, fonts and particles, which other code reads through public fields. LoadContent runs
 * six load steps in a fixed order, and each step builds a new holder and fills it with assets
 * named by folder paths. Some lists are filled in nested loops, so their entry order follows the
 * loop order. SpriteTextures and ParticleTextures pick random textures by index ranges that depend
 * on that order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    /// <summary>
    /// Sprite holder for bugs, the sidekick and the player. LoadSpriteTextures creates it and
    /// assigns each field, so any field read before then is null.
    /// </summary>
    public class SpriteTextures
    {
        /// <summary>
        /// Filled size by size: Small1 to Small3 sit at indices 0 to 2, Med1 to Med3 at 3 to 5 and
        /// Large1 to Large3 at 6 to 8, the three bands GetButterfly picks from.
        /// </summary>
        public List<Texture2D> ButterflyList; // 9

        public Texture2D Butterfly1Texture, Butterfly2Texture;
        public Texture2D WaspTexture;
        public Texture2D AntTexture;

        public Texture2D SidekickTexture, SidekickRunTexture, SidekickIdleTexture;
        public Texture2D PlayerRunTexture, PlayerRunJumpTexture, PlayerIdleTexture;
        public Texture2D PlayerHurtTexture, PlayerFallTexture, PlayerJumpTexture, PlayerArm, PlayerFlyTexture, PlayerWaspSprayTexture;
        public Texture2D ShadowTexture;

        /// <summary>
        /// Maps value to a size band, then picks one of that band's three textures at random.
        /// Random.Next excludes its upper bound, so Next(3, 6) returns 3, 4 or 5. Example: value 12
        /// is not below 5 but is below 20, so a medium texture comes back; negative values fall in
        /// the small band and anything from 20 up in the large one.
        /// </summary>
        public Texture2D GetButterfly(int value, Random r)
        {
            if (value < 5)
            {
                return ButterflyList[r.Next(0,3)];
            }
            else if (value < 20)
            {
                return ButterflyList[r.Next(3,6)];
            }
            else
            {
                return ButterflyList[r.Next(6, 9)];
            }
        }
    }
    /// <summary>
    /// Particle holder created and filled by LoadParticleTextures.
    /// </summary>
    public class ParticleTextures
    {
        public Texture2D WhiteDot, LeafTexture, RainTexture, SnowTexture, BangTexture, RunBlastTexture;

        public List<Texture2D> NoteTextures;
        /// <summary>
        /// Next(4) returns 0 to 3, so only the first four notes can be chosen, and the list must
        /// hold at least four entries or the indexing throws.
        /// </summary>
        public Texture2D GetNote(Random r)
        {
            return NoteTextures[r.Next(4)];
        }
    }
    /// <summary>
    /// Central asset loader: keeps the game reference and one field per asset holder, each replaced
    /// by its own load method.
    /// </summary>
    public class Loader
    {
        /// <summary>
        /// Supplies the ContentManager that every load method reads from; the constructor sets it
        /// before any loading starts.
        /// </summary>
        public Game1 game;
        public BackgroundTextures backgroundTextures;
        public PlatformTextures platformTextures;
        public SpriteTextures spriteTextures;
        public HUDTextures hudTextures;
        public Fonts fonts;
        public ParticleTextures particleTextures;

        /// <summary>
        /// Everything is loaded before the constructor returns, so a new Loader is ready to use,
        /// and the game's content manager must already be able to load assets at this point.
        /// </summary>
        public Loader(Game1 game)
        {
            this.game = game;
            LoadContent();
        }

        /// <summary>
        /// Runs the steps in sequence. If Content.Load throws for a missing or unreadable asset,
        /// the remaining steps do not run and their holders keep whatever value they had before.
        /// </summary>
        public void LoadContent()
        {
            LoadBackgroundTextures();
            LoadPlatformTextures();
            LoadSpriteTextures();
            LoadHUDTextures();
            LoadFontTextures();
            LoadParticleTextures();
        }

        /// <summary>
        /// Builds the background holder: single summer and winter layers, floor pieces, trees for
        /// four seasons and the menu backdrops.
        /// </summary>
        private void LoadBackgroundTextures()
        {
            backgroundTextures = new BackgroundTextures();

            backgroundTextures.Backdrop = game.Content.Load<Texture2D>("Background/BackDrop");
            backgroundTextures.SummerClouds = game.Content.Load<Texture2D>("Background/SummerClouds");
            backgroundTextures.WinterClouds = game.Content.Load<Texture2D>("Background/WinterClouds");
            backgroundTextures.SummerHill1 = game.Content.Load<Texture2D>("Background/SummerMountains");
            backgroundTextures.WinterHill1 = game.Content.Load<Texture2D>("Background/WinterMountains");
            backgroundTextures.SummerGrass = game.Content.Load<Texture2D>("Background/SummerGrass1");
            backgroundTextures.WinterGrass = game.Content.Load<Texture2D>("Background/WinterGrass1");

            // Both seasons use the same order (Both, Left, None, Right, Solid), so one index picks
            // the matching floor shape in either list.
            backgroundTextures.SummerFloors = new List<Texture2D>();
            backgroundTextures.SummerFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Summer/Both"));
            backgroundTextures.SummerFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Summer/Left"));
            backgroundTextures.SummerFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Summer/None"));
            backgroundTextures.SummerFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Summer/Right"));
            backgroundTextures.SummerFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Summer/Solid"));

            backgroundTextures.WinterFloors = new List<Texture2D>();
            backgroundTextures.WinterFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Winter/Both"));
            backgroundTextures.WinterFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Winter/Left"));
            backgroundTextures.WinterFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Winter/None"));
            backgroundTextures.WinterFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Winter/Right"));
            backgroundTextures.WinterFloors.Add(game.Content.Load<Texture2D>("Background/Floors/Winter/Solid"));

            // Trees are named 1 to 6 and stored at indices 0 to 5, and the four seasonal lists
            // share this layout.
            backgroundTextures.SummerTrees = new List<Texture2D>();
            for (int i = 1; i <= 6; i++)
            {
                backgroundTextures.SummerTrees.Add(game.Content.Load<Texture2D>("Background/Trees/Summer/"+i));
            }

            backgroundTextures.FallTrees = new List<Texture2D>();
            for (int i = 1; i <= 6; i++)
            {
                backgroundTextures.FallTrees.Add(game.Content.Load<Texture2D>("Background/Trees/Fall/" + i));
            }

            backgroundTextures.SpringTrees = new List<Texture2D>();
            for (int i = 1; i <= 6; i++)
            {
                backgroundTextures.SpringTrees.Add(game.Content.Load<Texture2D>("Background/Trees/Spring/" + i));
            }

            backgroundTextures.WinterTrees = new List<Texture2D>();
            for (int i = 1; i <= 6; i++)
            {
                backgroundTextures.WinterTrees.Add(game.Content.Load<Texture2D>("Background/Trees/Winter/" + i));
            }

            // Menu backdrops come from the Menu folder but are stored in the background holder.
            backgroundTextures.HighScoreBG1 = game.Content.Load<Texture2D>("Menu/HighScoreBG1");
            backgroundTextures.OptionsBG1 = game.Content.Load<Texture2D>("Menu/OptionsBG1");
            backgroundTextures.TitleBG1 = game.Content.Load<Texture2D>("Menu/TitleBG1");
            backgroundTextures.TitleBG2 = game.Content.Load<Texture2D>("Menu/TitleBG2");
            backgroundTextures.ShopBG1 = game.Content.Load<Texture2D>("Menu/ShopBG1");
        }

        private void LoadPlatformTextures()
        {
            // Builds the platform holder: single block, plank, log and stand textures first, then
            // the combined BlockTextures list.
            platformTextures = new PlatformTextures();

            platformTextures.Block1Texture = game.Content.Load<Texture2D>("Platforms/Block1");
            platformTextures.Block2Texture = game.Content.Load<Texture2D>("Platforms/Block2");
            platformTextures.Block3Texture = game.Content.Load<Texture2D>("Platforms/Block3");

            platformTextures.Plank1Texture = game.Content.Load<Texture2D>("Platforms/Plank1");
            platformTextures.Plank2Texture = game.Content.Load<Texture2D>("Platforms/Plank2");
            platformTextures.Log1Texture = game.Content.Load<Texture2D>("Platforms/Log1");
            platformTextures.Stand1Texture = game.Content.Load<Texture2D>("Platforms/PlatformStand1");

            // Receives 2 colours times 3 lengths times 5 ends, 30 textures in all. Colour is the
            // outer loop and end the inner one, so index = colour*15 + length*5 + end; Brown6Up,
            // for example, lands at 1*15 + 1*5 + 1 = 21.
            platformTextures.BlockTextures = new List<Texture2D>();
            List<string> colors = new List<string>() { "Black", "Brown" };
            List<string> numbers = new List<string>() { "3", "6", "12" };
            // The empty end gives the bare name, such as Black3, which takes the first slot of
            // each group of five.
            List<string> ends = new List<string>() { "", "Up", "Down", "LeftRight", "UpDown" };

            foreach (string color in colors)
            {
                foreach (string number in numbers)
                {
                    foreach (string end in ends)
                    {
                        platformTextures.BlockTextures.Add(game.Content.Load<Texture2D>("Platforms/" + color + number + end));
                    }
                }
            }
        }
        private void LoadSpriteTextures()
        {
            // Single sprite textures are loaded first, then the nine butterfly textures.
            spriteTextures = new SpriteTextures();

            spriteTextures.Butterfly1Texture = game.Content.Load<Texture2D>("Sprites/Bugs/Butterfly1");
            spriteTextures.Butterfly2Texture = game.Content.Load<Texture2D>("Sprites/Bugs/Butterfly2");
            spriteTextures.WaspTexture = game.Content.Load<Texture2D>("Sprites/Bugs/WaspFly1");
            spriteTextures.AntTexture = game.Content.Load<Texture2D>("Sprites/Bugs/AntWalk");

            spriteTextures.SidekickTexture = game.Content.Load<Texture2D>("Sprites/Sidekick/Sidekick1");
            spriteTextures.SidekickRunTexture = game.Content.Load<Texture2D>("Sprites/Sidekick/SidekickRun");
            spriteTextures.SidekickIdleTexture = game.Content.Load<Texture2D>("Sprites/Sidekick/SidekickIdle");

            spriteTextures.PlayerRunTexture = game.Content.Load<Texture2D>("Sprites/Player/JadeRun");
            spriteTextures.PlayerRunJumpTexture = game.Content.Load<Texture2D>("Sprites/Player/JadeRunJump");
            spriteTextures.PlayerIdleTexture = game.Content.Load<Texture2D>("Sprites/Player/JadeIdle");
            spriteTextures.PlayerHurtTexture = game.Content.Load<Texture2D>("Sprites/Player/JadeHurt");
            spriteTextures.PlayerFallTexture = game.Content.Load<Texture2D>("Sprites/Player/JadeFalling");
            spriteTextures.PlayerJumpTexture = game.Content.Load<Texture2D>("Sprites/Player/JadeJump");
            spriteTextures.PlayerArm = game.Content.Load<Texture2D>("Sprites/Player/PlayerArm");
            spriteTextures.PlayerFlyTexture = game.Content.Load<Texture2D>("Sprites/Player/JadeFly");
            spriteTextures.PlayerWaspSprayTexture = game.Content.Load<Texture2D>("Sprites/Player/WaspSpray");
            spriteTextures.ShadowTexture = game.Content.Load<Texture2D>("Sprites/Player/Shadow");

            // Size is the outer loop and number the inner one, so each size fills three
            // consecutive slots. Reordering the sizes or the loops would shift the bands
            // GetButterfly relies on.
            spriteTextures.ButterflyList = new List<Texture2D>();
            List<string> sizes = new List<string>() { "Small","Med","Large"};
            foreach (string size in sizes)
            {
                for (int i = 1; i <= 3; i++)
                {
                    spriteTextures.ButterflyList.Add(game.Content.Load<Texture2D>("Sprites/Bugs/Butterfly/"+size+i));
                }
            }
        }
        private void LoadHUDTextures()
        {
            // Builds the HUD holder; besides HUD bars and powerup icons, it also takes menu
            // widgets and controller button images from the Menu folder.
            hudTextures = new HUDTextures();

            hudTextures.HUDBar = game.Content.Load<Texture2D>("HUD/HUDBar");
            hudTextures.HUDTimeBar = game.Content.Load<Texture2D>("HUD/HUDTimeBar");
            hudTextures.HUDRedArrow = game.Content.Load<Texture2D>("HUD/HUDRedArrow");
            hudTextures.HUDWaspCounter = game.Content.Load<Texture2D>("HUD/HUDWaspCounter");
            hudTextures.HUDWhiteArrow = game.Content.Load<Texture2D>("HUD/HUDWhiteArrow");

            hudTextures.HighScoreSelectionBar = game.Content.Load<Texture2D>("Menu/HighScoreSelectionBar");
            hudTextures.OptionsGuageBar = game.Content.Load<Texture2D>("Menu/OptionsGuageBar");
            hudTextures.OptionsLine = game.Content.Load<Texture2D>("Menu/OptionsLine");
            hudTextures.OptionsSelectionBar = game.Content.Load<Texture2D>("Menu/OptionsSelectionBar");
            hudTextures.OptionsTitle = game.Content.Load<Texture2D>("Menu/OptionsTitle");
            hudTextures.PopUpBox = game.Content.Load<Texture2D>("Menu/PopUpBox");
            hudTextures.AwardmentPopUpBox = game.Content.Load<Texture2D>("Menu/AwardmentPopup2");
            hudTextures.SelectionBar = game.Content.Load<Texture2D>("Menu/SelectionBar");
            hudTextures.Title = game.Content.Load<Texture2D>("Menu/Title1");
            hudTextures.TitleSmall = game.Content.Load<Texture2D>("Menu/TitleSmall");

            hudTextures.IconAlly = game.Content.Load<Texture2D>("HUD/IconAlly");
            hudTextures.IconDoubleScore = game.Content.Load<Texture2D>("HUD/IconDoubleScore");
            hudTextures.IconMonarchSong = game.Content.Load<Texture2D>("HUD/IconMonarchSong");
            hudTextures.IconRepellant = game.Content.Load<Texture2D>("HUD/IconRepellant");
            hudTextures.IconSidekick = game.Content.Load<Texture2D>("HUD/IconSidekick");
            hudTextures.IconSpeed = game.Content.Load<Texture2D>("HUD/IconSpeed");
            hudTextures.IconSwatter = game.Content.Load<Texture2D>("HUD/IconSwatter");
            hudTextures.IconWings = game.Content.Load<Texture2D>("HUD/IconWings");
            hudTextures.IconGray = game.Content.Load<Texture2D>("HUD/IconGray");
            hudTextures.Fairy = game.Content.Load<Texture2D>("HUD/Fairy");

            hudTextures.AButton = game.Content.Load<Texture2D>("Menu/AButton");
            hudTextures.BButton = game.Content.Load<Texture2D>("Menu/BButton");
            hudTextures.BackButton = game.Content.Load<Texture2D>("Menu/BackButton");
            hudTextures.ShopSelector = game.Content.Load<Texture2D>("Menu/ShopSelector");
            hudTextures.ShopBFly = game.Content.Load<Texture2D>("Menu/ShopBFly1");
        }

        private void LoadFontTextures()
        {
            // Five fonts; Popup reads Hobo18 from this holder when it is constructed.
            fonts = new Fonts();

            fonts.Hobo9 = game.Content.Load<SpriteFont>("Fonts/Hobo9");
            fonts.Hobo14 = game.Content.Load<SpriteFont>("Fonts/Hobo14");
            fonts.Hobo18 = game.Content.Load<SpriteFont>("Fonts/Hobo18");
            fonts.Hobo28 = game.Content.Load<SpriteFont>("Fonts/Hobo28");
            fonts.Hobo36 = game.Content.Load<SpriteFont>("Fonts/Hobo36");
        }
        private void LoadParticleTextures()
        {
            // Builds the particle holder: single textures first, then the note list.
            particleTextures = new ParticleTextures();

            particleTextures.WhiteDot = game.Content.Load<Texture2D>("Particles/whiteSpot");
            particleTextures.LeafTexture = game.Content.Load<Texture2D>("Particles/leaf");
            particleTextures.RainTexture = game.Content.Load<Texture2D>("Particles/Raindrop");
            particleTextures.SnowTexture = game.Content.Load<Texture2D>("Particles/snowflake");
            particleTextures.BangTexture = game.Content.Load<Texture2D>("Particles/Bang");
            particleTextures.RunBlastTexture = game.Content.Load<Texture2D>("Particles/RunBlast");

            // Note1 to Note4 land at indices 0 to 3, exactly the range GetNote draws from.
            particleTextures.NoteTextures = new List<Texture2D>();
            for (int i = 1; i <= 4; i++)
            {
                particleTextures.NoteTextures.Add(game.Content.Load<Texture2D>("Particles/Note" + i));
            }
        }
    }
}
