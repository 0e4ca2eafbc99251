/*
 * Fallback used when no IErrorLogger is supplied; it writes only the exception text to the
 * console.
 */
using System;


namespace OptiSync
{
    internal class ErrorLogger : IErrorLogger
    {
        public void LogError(string method, string message, Exception exception)
        {
            Console.WriteLine(exception.ToString());
        }
    }
}
