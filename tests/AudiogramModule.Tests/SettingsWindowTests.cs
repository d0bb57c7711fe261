/*
 * Checks that the settings window's page commands act as one choice: running any command checks
 * its own page and unchecks all the others, starting from the graph settings page the window opens
 * on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using AudiogramModule.ViewModel;
using Xunit;

namespace AudiogramModule.Tests
{
    public class SettingsWindowTests
    {
        [Fact]
        public void EachPageCommandSelectsItsPageOnly()
        {
            AudiogramSettingsWindowViewModel window = new AudiogramSettingsWindowViewModel();
            // Each pair joins a page command to the flag that shows that page as checked.
            var pages = new List<Tuple<ICommand, Func<bool>>>
            {
                Tuple.Create(window.GraphSettingsCommand, () => window.IsGraphSettingsChecked),
                Tuple.Create(window.TestTypeSettingsCommand, () => window.IsTestTypeSettingsChecked),
                Tuple.Create(window.PrintConfigurationCommand, () => window.IsPrintConfigurationChecked),
                Tuple.Create(window.PureToneAverageSettingsCommand, () => window.IsPureToneAverageSettingsChecked),
                Tuple.Create(window.ImmittanceSettingsCommand, () => window.IsImmittanceSettingsChecked),
                Tuple.Create(window.AudiometerSettingsCommand, () => window.IsAudiometerSettingsChecked),
                Tuple.Create(window.ModulePreferencesCommand, () => window.IsModulePreferencesChecked),
            };
            // The window opens on the graph settings page.
            Assert.True(window.IsGraphSettingsChecked);

            // Backwards, so each command has to clear the page selected before it.
            for (int selected = pages.Count - 1; selected >= 0; selected--)
            {
                pages[selected].Item1.Execute(null);
                // All seven flags are read after every command, and only the one just run may be
                // true.
                for (int page = 0; page < pages.Count; page++)
                    Assert.Equal(page == selected, pages[page].Item2());
            }
        }
    }
}
