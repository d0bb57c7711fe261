/*
 * ISettings combines saving, resetting and closing with an IsDirty flag; ISaveSettings offers
 * saving with and without closing plus a SettingsSaved event; ICreateTestStrategy acts on an
 * existing TestTypeSettingsModel; ISettingsValue holds one string.
 */
using System;


namespace Privevex.Noah.CommonControls
{
    public interface ISettings : ISaveSettings, IResetSettings, ICloseSettings
    {
        #region Properties

        bool IsDirty { get; set; }

        #endregion
    }

    public interface ISaveSettings
    {
        #region Public Methods


        void SaveSettings();

        void SaveSettingsWithoutClose();

        #endregion

        #region Events

        event EventHandler SettingsSaved;

        #endregion
    }


    public interface ICreateTestStrategy
    {
        TestTypeSettingsModel ExistingTest { get; set; }

        void CreateNewTest();
        bool CanEditTest();
    }

    public interface ISettingsValue
    {
        #region Properties

        string SettingsValue { get; set; }

        #endregion
    } // end interface ISettingsValue
} // end namespace
