/*
 * Writes a warning to standard error: the formatted message followed by the exception.
 */
using System;

namespace ContactPoint.Common
{
    public static class Logger
    {
        public static void LogWarn(Exception e, string format, params object[] args)
        {
            Console.Error.WriteLine("WARN: {0}: {1}", string.Format(format, args), e);
        }
    }
}
