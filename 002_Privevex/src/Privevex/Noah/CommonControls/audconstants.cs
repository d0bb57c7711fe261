/*
 * Int16 constants; UndefInt is one above Int16.MinValue, and UnKnown is zero.
 */
using System;

namespace Privevex.Noah.CommonControls
{
    public class audconstants
    {
        public const Int16 UndefInt = -32767;
        public const Int16 UnKnown = 0;
    }
}
