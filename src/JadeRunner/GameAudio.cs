/*
 * Loads every sound effect and the four level songs at construction and plays them by key,
 * honouring the sound and music on/off settings in the GameOptions it was given. A sound key maps
 * to a list of variants and playSound picks one at random on each call. Music goes through
 * MediaPlayer with repeat turned on, and playLevelMusic picks one of the Level keys at random.
 * Update must run every frame so the cooldown that playBFlyCollect uses for butterfly sounds keeps
 * counting down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace JadeRunner
{
    public class GameAudio
    {
        /// <summary>
        /// Each key maps to one or more effects; playSound chooses among them with equal chance.
        /// </summary>
        Dictionary<string, List<SoundEffect>> SoundLibrary;
        Dictionary<string, Song> musicLibrary;

        ContentManager content;
        GameOptions options;
        private Random r;

        public TimeSpan CollectTimer;  // Only one buttefly can be collected every 0.1 sec
        public float CollectTime = 0.1f;// Allotted time to collect butterfly.

        /// <summary>
        /// Loading happens here, so a missing asset makes construction fail; music and sounds share
        /// one ContentManager rooted at Content.
        /// </summary>
        public GameAudio(IServiceProvider serviceProvider, ref GameOptions options)
        {

            this.options = options;
            // Seeded from the current time's hash, so track and variant choices differ between
            // runs.
            r = new Random(DateTime.Now.GetHashCode());
            content = new ContentManager(serviceProvider, "Content");

            musicLibrary = new Dictionary<string, Song>();
            LoadMusic();

            SoundLibrary = new Dictionary<string, List<SoundEffect>>();
            LoadSounds();
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so every key here must be new. Coin1 to Coin3
        /// each hold just one of the Pickup assets so playBFlyCollect can choose a specific one,
        /// while Pickup picks among all three.
        /// </summary>
        private void LoadSounds()
        {
            List<SoundEffect> se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/Death1"));
            se.Add(content.Load<SoundEffect>("Sounds/Death2"));
            se.Add(content.Load<SoundEffect>("Sounds/Death3"));
            SoundLibrary.Add("Hit", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/DeathPit"));
            SoundLibrary.Add("DeathPit", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/Jump1"));
            SoundLibrary.Add("Jump", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/Pickup1"));
            se.Add(content.Load<SoundEffect>("Sounds/Pickup2"));
            se.Add(content.Load<SoundEffect>("Sounds/Pickup3"));
            SoundLibrary.Add("Pickup", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/Pickup1"));
            SoundLibrary.Add("Coin1", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/Pickup2"));
            SoundLibrary.Add("Coin2", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/Pickup3"));
            SoundLibrary.Add("Coin3", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/WaspAlert"));
            SoundLibrary.Add("WaspAlert", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/WaspSwarm"));
            SoundLibrary.Add("WaspSwarm", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/WaspSingle"));
            SoundLibrary.Add("WaspSingle", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/Achievement"));
            SoundLibrary.Add("Achievement", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerAllyCall"));
            SoundLibrary.Add("PowerAllyCall", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerAllyHarp"));
            SoundLibrary.Add("PowerAllyHarp", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerAllyThanks"));
            SoundLibrary.Add("PowerAllyThanks", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerCollect"));
            SoundLibrary.Add("PowerCollect", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerOff"));
            SoundLibrary.Add("PowerOff", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerSidekickAttack1"));
            se.Add(content.Load<SoundEffect>("Sounds/PowerSidekickAttack2"));
            SoundLibrary.Add("PowerSidekickAttack", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerSidekickHelp"));
            SoundLibrary.Add("PowerSidekickHelp", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerSidekickThanks"));
            SoundLibrary.Add("PowerSidekickThanks", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerSong"));
            SoundLibrary.Add("PowerSong", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerSpeed"));
            SoundLibrary.Add("PowerSpeed", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerSpray"));
            SoundLibrary.Add("PowerSpray", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/PowerSwat1"));
            se.Add(content.Load<SoundEffect>("Sounds/PowerSwat2"));
            SoundLibrary.Add("PowerSwat", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/TitleJade"));
            SoundLibrary.Add("Title", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/MenuCongrats"));
            SoundLibrary.Add("MenuCongrats", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/MenuExitPause"));
            SoundLibrary.Add("MenuExitPause", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/MenuHighScore"));
            SoundLibrary.Add("MenuHighScore", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/MenuPlay"));
            SoundLibrary.Add("MenuPlay", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/MenuPurchase"));
            SoundLibrary.Add("MenuPurchase", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/MenuQuit"));
            SoundLibrary.Add("MenuQuit", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/MenuSwitch"));
            SoundLibrary.Add("MenuSwitch", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/EnvMorning"));
            SoundLibrary.Add("EnvMorning", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/EnvNight"));
            SoundLibrary.Add("EnvNight", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/EnvRain"));
            SoundLibrary.Add("EnvRain", se);

            se = new List<SoundEffect>();
            se.Add(content.Load<SoundEffect>("Sounds/EnvWindy2"));
            SoundLibrary.Add("EnvWindy", se);
        }

        /// <summary>
        /// Keys must run Level1 to Level4 without gaps, since playLevelMusic builds names from a
        /// random number in that range.
        /// </summary>
        private void LoadMusic()
        {
            musicLibrary.Add("Level1", content.Load<Song>("Music/JadeMusic3"));
            musicLibrary.Add("Level2", content.Load<Song>("Music/Trepidation"));
            musicLibrary.Add("Level3", content.Load<Song>("Music/Urgencey"));
            musicLibrary.Add("Level4", content.Load<Song>("Music/Jade4"));
        }

        /// <summary>
        /// CollectTimer is allowed to go below zero here; playBFlyCollect reloads it when it next
        /// plays.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            CollectTimer -= gameTime.ElapsedGameTime;
        }

        private Song getRandomSong()
        {
            return null;
        }

        public void playLevelMusic()
        {
            // Random.Next's upper bound is exclusive, so r.Next(1, 5) yields 1 to 4, e.g. 3 gives
            // Level3. A number is drawn even when music is off.
            string trackName = "Level" + r.Next(1, 5);
            if (options.musicOption == GameOptions.MusicOptions.On)
            {
                // The song is swapped while paused and set to repeat, then playback resumes.
                MediaPlayer.Pause();
                MediaPlayer.IsRepeating = true;
                playSong(trackName);
                MediaPlayer.Resume();
            }
        }

        public void playMusic(string name)
        {
            // Same sequence as playLevelMusic but with a caller-chosen key; nothing happens while
            // music is off.
            if (options.musicOption == GameOptions.MusicOptions.On)
            {
                MediaPlayer.Pause();
                MediaPlayer.IsRepeating = true;
                playSong(name);
                MediaPlayer.Resume();
            }
        }

        /// <summary>
        /// An unknown name makes the dictionary lookup throw, and the empty catch swallows that or
        /// any MediaPlayer error, so a failed request plays nothing new and raises nothing.
        /// </summary>
        private void playSong(string name)
        {
            try
            {
                MediaPlayer.Play(musicLibrary[name]);
            }

            catch { }

        }
        /// <summary>
        /// Reads the option after the caller has changed it, and only pauses or resumes the current
        /// song; it never starts one.
        /// </summary>
        public void toggleMusic()
        {
            if (options.musicOption == GameOptions.MusicOptions.On)
                MediaPlayer.Resume();
            else
                MediaPlayer.Pause();
        }

        /// <summary>
        /// SoundEffect.MasterVolume is global, from 0 for silence to 1 for full volume, and scales
        /// every effect.
        /// </summary>
        public void setSoundVolume(float volume)
        {
            SoundEffect.MasterVolume = volume;
        }

        /// <summary>
        /// MediaPlayer.Volume is also global and runs from 0 to 1.
        /// </summary>
        public void setMusicVolume(float volume)
        {
            MediaPlayer.Volume = volume;
        }

        /// <summary>
        /// Plays at most one collect sound per 0.1 s; calls inside the cooldown are dropped, not
        /// queued. The cooldown is restarted even when sound is off, since playSound checks that
        /// later.
        /// </summary>
        public void playBFlyCollect(int value)
        {
            if (CollectTimer <= TimeSpan.Zero)
            {
                CollectTimer = TimeSpan.FromSeconds(CollectTime);
                // Chooses by value: below 10 plays Coin3, 10 to 49 plays Coin1, 50 and up plays
                // Coin2; e.g. 25 gives Coin1.
                if (value < 10)
                {
                    playSound("Coin3");
                }
                else if (value < 50)
                {
                    playSound("Coin1");
                }
                else
                {
                    playSound("Coin2");
                }
            }
        }
        /// <summary>
        /// An unknown key throws KeyNotFoundException. Random.Next(0, Count) gives an index from 0
        /// to Count - 1, so Hit, with three variants, plays one of indices 0, 1 or 2.
        /// </summary>
        public void playSound(string soundName)
        {
            if (options.soundOption == GameOptions.SoundOptions.On)
            {
                List<SoundEffect> list = SoundLibrary[soundName];
                list[r.Next(0, list.Count)].Play();
            }
        }

        private void playSound2(SoundEffect SE)
        {
            if (options.soundOption == GameOptions.SoundOptions.On)
            {
                SE.Play();
            }
        }
    }
}
