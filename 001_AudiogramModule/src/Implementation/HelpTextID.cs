namespace AudiogramModule.Implementation {
    using System;
    
    
    /// <summary> 
    ///        Help Text ID enum
    ///  </summary>
    public enum HelpTextID {
        
        /// <summary>
        /// Module Welcome
        /// </summary>
        IDH_Welcome = 1,

        /// <summary>
        /// Entering Audiograms
        /// </summary>
        IDH_EnteringAudiograms = 2,
        
        /// <summary>
        /// Viewing Audiograms
        /// </summary>
        IDH_ViewingAudiograms = 3,
        
        /// <summary>
        /// Comparing Audiograms
        /// </summary>
        IDH_ComparingAudiograms = 4,
        
        /// <summary>
        /// Editing Audiograms
        /// </summary>
        IDH_EditingAudiograms = 5,
        
        /// <summary>
        /// Configuring Audiograms
        /// </summary>
        IDH_Configuration = 6,
        
        /// <summary>
        /// Configuring Graph Settings
        /// </summary>
        IDH_ConfiguringGraphSettings = 7,
        
        /// <summary>
        /// Configuring Test Type Settings
        /// </summary>
        IDH_ConfiguringTestTypeSettings = 8,

        /// <summary>
        /// Accessing Test Types from Toolbar
        /// </summary>
        IDH_TestTypeAccessibleinToolbar = 9,
        
        /// <summary>
        /// Printing Audiograms
        /// </summary>
        IDH_Printing = 10,
        
        /// <summary>
        /// Administration Settings
        /// </summary>
        IDH_Settings = 11,
        
        /// <summary>
        /// Data exchange options accessed through External Module Settings
        /// </summary>
        IDH_ModulePreferences = 12,

        /// <summary>
        /// Configuring Print Functionality
        /// </summary>
        IDH_PrintConfiguration = 13,

        /// <summary>
        /// Configuring Audiograms Troubleshooting
        /// </summary>
        IDH_Troubleshooting = 14
    }
}
