/*
 * Exception type that carries a message and, optionally, the underlying exception that caused it.
 */
using System;

namespace MiveTo
{
    public class ScannerServiceException : Exception
    {
        public ScannerServiceException(string message) : base(message) { }
        /// <summary>
        /// Passing innerException to the base keeps the original failure and stack trace available.
        /// </summary>
        public ScannerServiceException(string message, Exception innerException) : base(message, innerException) { }
    }
}
