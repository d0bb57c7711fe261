/*
 * Contract for storing configuration as raw byte arrays in three scopes: per user (put and delete
 * report success as a bool), global, and per manufacturer data type plus basic test type for test
 * symbols; Init accepts an untyped object.
 */
using Noah2000Objects;
using Privevex.Noah.Modules;


namespace Privevex.Noah.CommonControls
{
    public interface IAudiogramConfiguration
    {
        #region Public Methods

        void Init(object o);

        bool PutCnf(byte[] Configuration);
        byte[] GetCnf();
        bool DeleteCnf();
        string GetCurrentUserInitials();

        void PutCnfGlobal(byte[] Configuration);
        byte[] GetCnfGlobal();
        void DeleteCnfGlobal();

        void PutCnfTestSynbols(ManufacturerDataType DataType, aBasicTestType BasicTestType, byte[] Configuration);
        byte[] GetCnfTestSymbols(ManufacturerDataType DataType, aBasicTestType BasicTestType);
        void DeleteCnfTestSymbols(ManufacturerDataType DataType, aBasicTestType BasicTestType);

        #endregion
    } // end interface IAudiogramConfiguration
} // end namespace
