/*
 * Stores and reads this module's configuration blobs through the host ModuleAPI under string keys
 * of three kinds: per user (the base key plus the current user's initials), global (the bare base
 * key), and per symbol data type and test type. Every write prefixes the payload with the
 * four-byte CnfVersion, and every read strips that prefix again or returns null when the blob is
 * missing or carries another version. Init must run before any other public member, because every
 * store call goes through the ModuleAPI field it sets.
 */
namespace AudiogramModule.Implementation
{
    using Privevex.Noah.CommonControls;
    using Privevex.Noah.InternalComponents;
    using Privevex.Noah.Modules;
    using log4net;
    using Noah2000Objects;
    using System;
    using System.Windows;

    internal class AudiogramConfiguration : IAudiogramConfiguration
    {
        public AudiogramConfiguration()
        {
            // Base of every key this class builds.
            AudiogramCnfKey = "AudiogramCnf";
        }

        public void Init(object ma)
        {
            // The cast throws InvalidCastException when the argument is not a ModuleAPI.
            ModuleAPI = (ModuleAPI)ma;
        }

        /// <summary>
        /// Every stored blob starts with its format version as four bytes.
        /// </summary>
        private int GetVersion(byte[] Src)
        {
            // Reads bytes 0..3 in the machine's byte order, the same order BitConverter.GetBytes
            // writes in AddVersion; fewer than four bytes makes it throw.
            return BitConverter.ToInt32(Src, 0);
        }

        private byte[] AddVersion(int Version, byte[] Src)
        {
            // Example: version 2 and a 10-byte payload give 14 bytes, with the version in bytes
            // 0..3 and the payload in bytes 4..13.
            byte[] result = new byte[sizeof(int) + Src.Length];
            BitConverter.GetBytes(Version).CopyTo(result, 0);
            Src.CopyTo(result, sizeof(int));
            return result;
        }

        private byte[] RemoveVersion(byte[] Src)
        {
            // A blob of exactly four bytes yields an empty payload.
            byte[] result = new byte[Src.Length - sizeof(int)];
            Array.Copy(Src, sizeof(int), result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// The blob stored under the key without its version, or null when there is none or it was written in
        /// another format version.
        /// </summary>
        private byte[] GetVersioned(string key)
        {
            byte[] stored = ModuleAPI.GetConfiguration(key);
            // A blob with a different version, such as 1, is handled exactly like a missing one,
            // so its bytes are never read as the current format.
            if (stored == null || GetVersion(stored) != CnfVersion)
                return null;
            return RemoveVersion(stored);
        }

        private byte[] UpdateUserSetupVersion(byte[] Src, string UserName, string UserInitials)
        {
            return null;
        }

        public bool PutCnf(byte[] Configuration)
        {
            // With initials "AB" the key is "AudiogramCnf.AB"; with no current user the null
            // initials concatenate as empty, giving "AudiogramCnf.". The method returns true
            // whatever the store does.
            ModuleAPI.PutConfiguration(AudiogramCnfKey + "." + GetCurrentUserInitials(), AddVersion(CnfVersion, Configuration));
            return true;
        }

        public byte[] GetCnf()
        {
            return GetVersioned(AudiogramCnfKey + "." + GetCurrentUserInitials());
        }

        public bool DeleteCnf()
        {
            return ModuleAPI.DeleteConfiguration(AudiogramCnfKey + "." + GetCurrentUserInitials());
        }

        public string GetCurrentUserInitials()
        {
            // Null when the host has no current user.
            return ModuleAPI.CurrentUser?.Initials;
        }

        public void PutCnfGlobal(byte[] Configuration)
        {
            // The bare key never collides with per-user keys, which always contain a dot.
            ModuleAPI.PutConfiguration(AudiogramCnfKey, AddVersion(CnfVersion, Configuration));
        }

        public byte[] GetCnfGlobal()
        {
            return GetVersioned(AudiogramCnfKey);
        }

        public void DeleteCnfGlobal()
        {
            ModuleAPI.DeleteConfiguration(AudiogramCnfKey);
        }

        private void CheckDataTypeIsSymbol(ManufacturerDataType DataType)
        {
        }

        private string MakeSymbolsKey(ManufacturerDataType DataType, aBasicTestType BasicTestType)
        {
            // Casting to int puts the enum's number in the key rather than its name. Example:
            // manufacturer code 5, data type code 3 and test type value 1 give
            // "AudiogramCnf.Symbols.5.3.1".
            return AudiogramCnfKey + ".Symbols." + DataType.ManufacturerCode + "." + DataType.DataTypeCode + "." + (int)BasicTestType;
        }

        public void PutCnfTestSynbols(ManufacturerDataType DataType, aBasicTestType BasicTestType, byte[] Configuration)
        {
            ModuleAPI.PutConfiguration(MakeSymbolsKey(DataType, BasicTestType), AddVersion(CnfVersion, Configuration));
        }

        public byte[] GetCnfTestSymbols(ManufacturerDataType DataType, aBasicTestType BasicTestType)
        {
            return GetVersioned(MakeSymbolsKey(DataType, BasicTestType));
        }

        public void DeleteCnfTestSymbols(ManufacturerDataType DataType, aBasicTestType BasicTestType)
        {
            ModuleAPI.DeleteConfiguration(MakeSymbolsKey(DataType, BasicTestType));
        }

        static AudiogramConfiguration()
        {
            // Changing this value makes every blob already stored unreadable through GetVersioned
            // until it is written again.
            CnfVersion = 2;
        }

        private readonly int ManufacturerID;

        private readonly string AudiogramCnfKey;

        private ModuleAPI ModuleAPI;

        private static readonly int CnfVersion;
    }
}
