namespace AudiogramModule.Implementation
{
    using Privevex.Noah.CommonControls;
    using Privevex.Noah.InternalComponents;
    using Privevex.Noah.Modules;
    using log4net;
    using System;
    using System.Windows;

    /// <summary>
    /// Settings are kept at three levels: per user, global, and per data-type and test-type pair
    /// for test symbols.
    /// </summary>
    internal class AudiogramConfiguration : IAudiogramConfiguration
    {
        public AudiogramConfiguration()
        {
        }

        public void Init(object ma)
        {
        }

        private int GetVersion(byte[] Src)
        {
            return 0;
        }

        private byte[] AddVersion(int Version, byte[] Src)
        {
            return null;
        }

        private byte[] RemoveVersion(byte[] Src)
        {
            return null;
        }

        private byte[] UpdateUserSetupVersion(byte[] Src, string UserName, string UserInitials)
        {
            return null;
        }

        public bool PutCnf(byte[] Configuration)
        {
            return true;
        }

        public byte[] GetCnf()
        {
            return null;
        }

        public bool DeleteCnf()
        {
            return true;
        }

        public string GetCurrentUserInitials()
        {
            return null;
        }

        public void PutCnfGlobal(byte[] Configuration)
        {
        }

        public byte[] GetCnfGlobal()
        {
            return null;
        }

        public void DeleteCnfGlobal()
        {
        }

        private void CheckDataTypeIsSymbol(ManufacturerDataType DataType)
        {
        }

        private string MakeSymbolsKey(ManufacturerDataType DataType, aBasicTestType BasicTestType)
        {
            return null;
        }

        /// <summary>
        /// The data type and basic test type together pick one symbol setting, so each pair of
        /// values is stored separately.
        /// </summary>
        public void PutCnfTestSynbols(ManufacturerDataType DataType, aBasicTestType BasicTestType, byte[] Configuration)
        {
        }

        public byte[] GetCnfTestSymbols(ManufacturerDataType DataType, aBasicTestType BasicTestType)
        {
            return null;
        }

        public void DeleteCnfTestSymbols(ManufacturerDataType DataType, aBasicTestType BasicTestType)
        {
        }

        static AudiogramConfiguration()
        {
            // The format version lives in one static field that is set once, before any instance
            // or static member is first used, so every instance writes and checks the same
            // version.
            CnfVersion = 2;
        }

        /// <summary>
        /// These are readonly, so they can only be assigned in a constructor and stay fixed for the
        /// life of the instance.
        /// </summary>
        private readonly int ManufacturerID;

        private readonly string AudiogramCnfKey;

        private ModuleAPI ModuleAPI;

        /// <summary>
        /// This is static readonly and not const, so other assemblies read the value at run time
        /// instead of copying it in when they are compiled.
        /// </summary>
        private static readonly int CnfVersion;
    }
}
