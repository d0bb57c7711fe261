/*
 * Three entry kinds numbered 0 to 2 in order; reordering members changes their values.
 */
using System;

namespace NoahLog
{
    public enum NoahLogEntryType
    {
        Info,
        MethodTrace,
        Exception
    }
}
