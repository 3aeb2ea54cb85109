/*
 * Options menu whose entries cycle the settings held in game.gameOption: sound and music on or
 * off, their volume levels and difficulty, plus a confirmed clear of saved data and a Back entry.
 * Each setting handler steps its enum forward by one, wraps past the last value back to the first,
 * and rewrites every label from the current settings; the volume and music handlers then push the
 * change to the audio side. Labels use the enum value names, so renaming a value changes what the
 * menu shows.
 */
using Microsoft.Xna.Framework;


namespace JadeRunner
{
    class OptionsMenuScreen : MenuScreen
    {
        #region Entries

        MenuEntry soundOptionMenuEntry;
        MenuEntry soundVolumeOptionMenuEntry;
        MenuEntry musicOptionMenuEntry;
        MenuEntry musicVolumeOptionMenuEntry;
        MenuEntry difficultyOptionMenuEntry;
        MenuEntry clearDataEntry;
        private enum Toggle
        {
            On,
            Off
        }

        static Toggle soundToggle = Toggle.On;
        static Toggle musicToggle = Toggle.On;

        #endregion

        public OptionsMenuScreen(Game1 game) : base("Options", game)
        {
            #region Menu Items
            // Entries start blank and SetMenuEntryText fills them, so all six must exist before it
            // runs, as it writes to each.
            soundOptionMenuEntry = new MenuEntry(string.Empty);
            soundVolumeOptionMenuEntry = new MenuEntry(string.Empty);
            musicOptionMenuEntry = new MenuEntry(string.Empty);
            musicVolumeOptionMenuEntry = new MenuEntry(string.Empty);
            difficultyOptionMenuEntry = new MenuEntry(string.Empty);
            clearDataEntry = new MenuEntry(string.Empty);
            SetMenuEntryText();

            MenuEntry back = new MenuEntry("Back");
            #endregion
            #region Hooks
            soundOptionMenuEntry.Selected += SoundMenuEntrySelected;
            soundVolumeOptionMenuEntry.Selected += SoundVolumeEntrySelected;
            musicOptionMenuEntry.Selected += MusicMenuEntrySelected;
            musicVolumeOptionMenuEntry.Selected += MusicVolumeEntrySelected;
            difficultyOptionMenuEntry.Selected += difficultyOptionMenuEntry_Selected;
            clearDataEntry.Selected += clearDataEntry_Selected;

            back.Selected += OnCancel;
            #endregion
            #region MenuEntries
            // The order of these adds is the order of MenuEntries.
            MenuEntries.Add(soundOptionMenuEntry);
            MenuEntries.Add(soundVolumeOptionMenuEntry);
            MenuEntries.Add(musicOptionMenuEntry);
            MenuEntries.Add(musicVolumeOptionMenuEntry);
            MenuEntries.Add(difficultyOptionMenuEntry);
            MenuEntries.Add(clearDataEntry);
            MenuEntries.Add(back);
            #endregion
        }

        /// <summary>
        /// Only opens a confirmation box; data is cleared solely by the Accepted handler, so
        /// declining leaves it alone.
        /// </summary>
        void clearDataEntry_Selected(object sender, PlayerIndexEventArgs e)
        {

            MessageBoxScreen confirmDeleteDialog = new MessageBoxScreen("Are you sure you want to delete all saved data?");
            confirmDeleteDialog.Accepted += ClearDataConfirm;

            ScreenManager.AddScreen(confirmDeleteDialog, e.PlayerIndex);

        }

        void ClearDataConfirm(object sender, PlayerIndexEventArgs e)
        {
            game.ClearSaveData();

        }

        /// <summary>
        /// Enum values print by name, e.g. "Sound: On"; all labels are rebuilt on each call, not
        /// just the changed one.
        /// </summary>
        void SetMenuEntryText()
        {
            soundOptionMenuEntry.Text = "Sound: " + game.gameOption.soundOption;
            soundVolumeOptionMenuEntry.Text = "Sound Volume: " + game.gameOption.soundVolumeOption;
            musicOptionMenuEntry.Text = "Music: " + game.gameOption.musicOption;
            musicVolumeOptionMenuEntry.Text = "Music Volume: " + game.gameOption.musicVolumeOption;
            difficultyOptionMenuEntry.Text = "Difficulty: " + game.gameOption.difficultyOption;
            clearDataEntry.Text = "Clear Saved Data";
        }

        void difficultyOptionMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Stepping past Hard wraps to Easy; from Hard, ++ gives a value above Hard, which the
            // check resets.
            game.gameOption.difficultyOption++;

            if (game.gameOption.difficultyOption > GameOptions.DifficultyOptions.Hard)
                game.gameOption.difficultyOption = GameOptions.DifficultyOptions.Easy;

            SetMenuEntryText();
        }

        void SoundMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Any step past Off goes back to On.
            game.gameOption.soundOption++;

            if (game.gameOption.soundOption > GameOptions.SoundOptions.Off)
                game.gameOption.soundOption = GameOptions.SoundOptions.On;

            SetMenuEntryText();
        }

        void SoundVolumeEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Steps the level and wraps past High to Low; the label is updated, then
            // setSoundVolume applies the new level.
            game.gameOption.soundVolumeOption++;

            if (game.gameOption.soundVolumeOption > GameOptions.VolumeOptions.High)
                game.gameOption.soundVolumeOption = GameOptions.VolumeOptions.Low;

            SetMenuEntryText();

            game.gameOption.setSoundVolume();
        }

        void MusicMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The new value is stored before toggleMusic, which pauses or resumes according to the
            // music option it holds.
            game.gameOption.musicOption++;
            if (game.gameOption.musicOption > GameOptions.MusicOptions.Off)
                game.gameOption.musicOption = GameOptions.MusicOptions.On;
            game.gameAudio.toggleMusic();

            SetMenuEntryText();
        }

        void MusicVolumeEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            game.gameOption.musicVolumeOption++;

            // Same step-and-wrap as sound volume, applied through setMusicVolume.
            if(game.gameOption.musicVolumeOption > GameOptions.VolumeOptions.High)
                game.gameOption.musicVolumeOption = GameOptions.VolumeOptions.Low;

            SetMenuEntryText();

            game.gameOption.setMusicVolume();
        }
    }
}
