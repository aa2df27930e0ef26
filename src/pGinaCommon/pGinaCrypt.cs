/*
 * Loads a native library from the given path, binds its exported encryptString and decryptString
 * functions to managed delegates, and exposes them through Encrypt and Decrypt. If the file is
 * missing or LoadLibrary returns zero, the constructor returns early and the delegates stay null.
 * A missing export instead throws. Dispose or the finalizer frees the library handle once.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace pGinaCommon
{
    /// <summary>
    /// Class for working with pGinaCrypt.dll.
    /// </summary>
    class pGinaCrypt : IDisposable
    {
        /// <summary>
        /// Matches the native export: cdecl, with the argument marshaled as a UTF-16 string, and
        /// the result is a raw pointer to a native wide string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate IntPtr encryptString(string plainText);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate IntPtr decryptString(string encryptedText);

        private encryptString ptrEncryptString = null;
        private decryptString ptrDecryptString = null;

        /// <summary>
        /// Module handle from LoadLibrary. Zero means the library was never loaded.
        /// </summary>
        private IntPtr cDll = IntPtr.Zero;
        private IntPtr pEncrypt = IntPtr.Zero;
        private IntPtr pDecrypt = IntPtr.Zero;

        public pGinaCrypt(string pGinaCryptPath)
        {
            // Abort if pGinaCrypt not here.
            if (!File.Exists(pGinaCryptPath))
                return;

            // Load the DLL, abort if not here.
            cDll = NativeMethods.LoadLibrary(pGinaCryptPath);
            if (cDll == IntPtr.Zero)
                return;

            // Load the DLL functions if the library loaded - abort if missing.
            pEncrypt = NativeMethods.GetProcAddress(cDll, "encryptString");
            pDecrypt = NativeMethods.GetProcAddress(cDll, "decryptString");
            // Both exports must resolve. The error code reported is the last Win32 error recorded
            // for the thread.
            if ( pEncrypt == IntPtr.Zero || pDecrypt == IntPtr.Zero )
                throw new Exception("Unable to load pGinaCrypt.dll! Error: " + Marshal.GetLastWin32Error());

            // Get function pointers - abort if missing.
            ptrEncryptString =
                    (encryptString)Marshal.GetDelegateForFunctionPointer(pEncrypt,
                            typeof(encryptString));
            ptrDecryptString =
                    (decryptString)Marshal.GetDelegateForFunctionPointer(pDecrypt,
                            typeof(decryptString));
            if (ptrEncryptString == null || ptrDecryptString == null)
                throw new Exception("Unable to load pGinaCrypt.dll! Error: " + Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// Set after the first call so that any later call skips FreeLibrary.
        /// </summary>
        private bool IsDisposed = false;
        public void Dispose()
        {
            Dispose(true);
            // The handle is already freed, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool Disposing)
        {
            if (!IsDisposed)
            {
                NativeMethods.FreeLibrary(cDll);
            }
            IsDisposed = true;
        }

        ~pGinaCrypt()
        {
            Dispose(false);
        }

        public string Encrypt(string plainText)
        {
            IntPtr pResult = ptrEncryptString(plainText);
            // Copies the native characters up to the first null into a managed string. A zero
            // pointer yields null.
            return Marshal.PtrToStringUni(pResult);
        }

        public string Decrypt(string encryptedText)
        {
            IntPtr pResult = ptrDecryptString(encryptedText);
            return Marshal.PtrToStringUni(pResult);
        }
    }
}
