/*
 * Int16 marker values that the writer and the enum helpers test for undefined and unknown values.
 */
using System;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class Constants
    {
        public const  Int16 UndefInt = -32767;
        public const Int16 UnKnown = 0;
    }
}
