/*
 * Outcome of a password synchronization run, with the error, if any, and counts of added and
 * changed items.
 */
using System;

namespace EncryptDbInstaller
{
    public class SynchronizePasswortResult
    {
        public bool Success { get; set; }
        public Exception Exception { get; set; }
        public bool ExceptionHandled { get; set; }
        public int ItemsAdded { get; set; }
        public int ItemsModified { get; set; }
    }
}
