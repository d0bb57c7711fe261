/*
 * Three log categories, implicitly numbered Trace 0, Exception 1, MethodInfo 2.
 */
using System;

namespace NoahLog
{
    public enum LogType
    {
        Trace,
        Exception,
        MethodInfo
    }
}
