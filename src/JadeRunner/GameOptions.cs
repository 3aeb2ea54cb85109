/*
 * Holds the player's sound, music, volume and difficulty choices and pushes the volume choices
 * into XNA's global audio settings. Each volume is kept twice, as an enum level and as the float
 * derived from it. The setters turn the level into the float and write it to
 * SoundEffect.MasterVolume or MediaPlayer.Volume, so after changing a volume enum field the
 * matching setter must be called, or the float and the audible volume keep their old value.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace JadeRunner {
    public class GameOptions {
        public enum SoundOptions { On, Off };
        public enum MusicOptions { On, Off };
        public enum DifficultyOptions { Easy, Medium, Hard };
        public enum ToggleOption { On, Off }
        public enum VolumeOptions { Low, Medium, High, Max }

        public SoundOptions soundOption;
        public MusicOptions musicOption;
        public VolumeOptions soundVolumeOption;
        public VolumeOptions musicVolumeOption;

        public DifficultyOptions difficultyOption;

        /// <summary>
        /// Derived from the enum fields by the setters; writing these floats directly does not
        /// change what is heard.
        /// </summary>
        public float soundVolume;
        public float musicVolume;

        /// <summary>
        /// Defaults are medium sound volume and low music volume, so constructing an instance also
        /// sets SoundEffect.MasterVolume to 0.5 and MediaPlayer.Volume to 0.2.
        /// </summary>
        public GameOptions() {
            soundOption = SoundOptions.On;
            musicOption = MusicOptions.On;
            difficultyOption = DifficultyOptions.Medium;
            soundVolumeOption = VolumeOptions.Medium;
            musicVolumeOption = VolumeOptions.Low;
            setSoundVolume();
            setMusicVolume();
        }

        public void setSoundVolume() {
            // Low, Medium, High and Max map to 0.2, 0.5, 0.75 and 1.0; setMusicVolume uses the
            // same table.
            switch (soundVolumeOption) {
                case (VolumeOptions.Low):
                    soundVolume = .2f;
                    break;
                case (VolumeOptions.Medium):
                    soundVolume = .5f;
                    break;
                case (VolumeOptions.High):
                    soundVolume = .75f;
                    break;
                case (VolumeOptions.Max):
                    soundVolume = 1;
                    break;
            }
            SoundEffect.MasterVolume = soundVolume;
        }

        public void setMusicVolume() {
            switch (musicVolumeOption) {
                case (VolumeOptions.Low):
                    musicVolume = .2f;
                    break;
                case (VolumeOptions.Medium):
                    musicVolume = .5f;
                    break;
                case (VolumeOptions.High):
                    musicVolume = .75f;
                    break;
                case (VolumeOptions.Max):
                    musicVolume = 1;
                    break;
            }
            MediaPlayer.Volume = musicVolume;
        }

    }
}
