/*
 * Turns a byte array into a ModuleDataBlock by wrapping it in a MemoryStream and a BinaryReader
 * and handing the reader to the record's constructor; any failure is written to Trace and
 * rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Privevex.Noah.Modules
{
    internal partial class ModuleDataParser
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModuleDataParser()
        {
            RunStartupCheck();
            OnConstructed(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ModuleDataBlock Parse(Object data)
        {
            try
            {
                // The cast throws InvalidCastException unless data is a byte array, and a null
                // array makes the MemoryStream constructor throw; both reach the catch below.
                MemoryStream memStream = new MemoryStream((byte[])data);
                try
                {
                    BinaryReader binReader = new BinaryReader(memStream);
                    try
                    {
                        // Bytes left over after the fixed layout are not checked and are ignored.
                        return new ModuleDataBlock(binReader);
                    }
                    finally
                    {
                        if (binReader != null)
                            ((IDisposable)binReader).Dispose();
                    }
                }
                finally
                {
                    if (memStream != null)
                        ((IDisposable)memStream).Dispose();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                // The bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunStartupCheck()
        {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }
    }
}
