/*
 * Checks a file's Authenticode signature through the Windows WinVerifyTrust API. IsTrusted builds
 * a WINTRUST_FILE_INFO for the path. It then copies the verify action GUID, and a WINTRUST_DATA
 * pointing at that file info, into HGlobal blocks held by UnmanagedPointer wrappers, and calls the
 * native function with no owner window. A status of zero counts as trusted and every other status
 * as untrusted. UnmanagedPointer releases its block with the allocator it was given, either on
 * Dispose or from its finalizer.
 */
using System;
using System.Runtime.InteropServices;

namespace WelroLia.Security
{
    #region trust

    public static class WinTrust
    {
        /// <summary>
        /// All three arguments are raw pointers, so the caller must lay out the GUID and
        /// WINTRUST_DATA in unmanaged memory before the call.
        /// </summary>
        [DllImport("Wintrust.dll")]
        private static extern UInt32 WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);

        /// <summary>
        /// Returns the raw status code; the nested using blocks release both HGlobal blocks and the
        /// file-info struct once the native call has returned.
        /// </summary>
        private static uint WinVerifyTrust(String fileName)
        {
            // Identifier passed as pgActionID; it selects which verification policy WinVerifyTrust
            // applies to the file.
            Guid wintrust_action_generic_verify_v2 = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");

            uint result = 0;

            // Guid.Empty means no known subject, so the struct allocates no extra memory for one.
            using (WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO(fileName, System.Guid.Empty))
            {
                using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), AllocMethod.HGlobal))
                {
                    using (UnmanagedPointer wvtDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA))), AllocMethod.HGlobal))
                    {
                        // The constructor copies fileInfo into a separate HGlobal block and stores
                        // its address in pFile.
                        WINTRUST_DATA wd = new WINTRUST_DATA(fileInfo);

                        IntPtr pGuid = (IntPtr)guidPtr;
                        IntPtr pWVTData = (IntPtr)wvtDataPtr;

                        Marshal.StructureToPtr(wintrust_action_generic_verify_v2, pGuid, true);
                        Marshal.StructureToPtr(wd, pWVTData, true);

                        // IntPtr.Zero for hWnd gives no owner window; together with NoUI in wd,
                        // the check shows nothing to the user.
                        result = WinVerifyTrust(IntPtr.Zero, pGuid, pWVTData);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// WinVerifyTrust reports success as zero, so any nonzero status, whatever its cause, maps
        /// to false.
        /// </summary>
        public static bool IsTrusted(string fileName)
        {
            return (WinVerifyTrust(fileName) == 0);
        }
    }

    /// <summary>
    /// Mirrors the native WINTRUST_FILE_INFO layout; the fields are marshalled in declaration
    /// order, so that order must not change.
    /// </summary>
    internal struct WINTRUST_FILE_INFO : IDisposable
    {
        public uint cbStruct;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string pcwszFilePath;
        public IntPtr hFile;
        public IntPtr pgKnownSubject;

        /// <summary>
        /// cbStruct carries the marshalled size of this struct, which the native side reads.
        /// </summary>
        public WINTRUST_FILE_INFO(string fileName, Guid subject)
        {
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
            pcwszFilePath = fileName;
            if (subject != Guid.Empty)
            {
                // Only a non-empty subject GUID gets its own HGlobal block, and Dispose frees it
                // again.
                pgKnownSubject = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
                Marshal.StructureToPtr(subject, pgKnownSubject, true);
            }
            else
            {
                pgKnownSubject = IntPtr.Zero;
            }
            hFile = IntPtr.Zero;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Frees only the subject block, which is the only memory this struct allocates itself.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (pgKnownSubject != IntPtr.Zero)
            {
                Marshal.DestroyStructure(this.pgKnownSubject, typeof(Guid));
                Marshal.FreeHGlobal(this.pgKnownSubject);
            }
        }
    }

    /// <summary>
    /// Mirrors native WINTRUST_DATA; because dwUnionChoice is File, pFile must point at a
    /// marshalled WINTRUST_FILE_INFO.
    /// </summary>
    internal struct WINTRUST_DATA : IDisposable
    {
        public uint cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPClientData;
        public UiChoice dwUIChoice;
        public RevocationCheckFlags fdwRevocationChecks;
        public UnionChoice dwUnionChoice;
        public IntPtr pFile;
        public StateAction dwStateAction;
        public IntPtr hWVTStateData;
        private IntPtr pwszURLReference;
        public TrustProviderFlags dwProvFlags;
        public UIContext dwUIContext;

        public WINTRUST_DATA(WINTRUST_FILE_INFO fileInfo)
        {
            this.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));

            pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            // fDeleteOld is false because the newly allocated block holds no earlier structure
            // that could be destroyed.
            Marshal.StructureToPtr(fileInfo, pFile, false);

            this.dwUnionChoice = UnionChoice.File;

            this.pPolicyCallbackData = IntPtr.Zero;
            this.pSIPClientData = IntPtr.Zero;
            // No UI, no revocation checking, a one-shot Verify state action and the Safer provider
            // flag.
            this.dwUIChoice = UiChoice.NoUI;
            this.fdwRevocationChecks = RevocationCheckFlags.None;
            this.dwStateAction = StateAction.Verify;
            this.hWVTStateData = IntPtr.Zero;
            this.pwszURLReference = IntPtr.Zero;
            this.dwProvFlags = TrustProviderFlags.Safer;
            this.dwUIContext = UIContext.Execute;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Only the File union choice means that pFile holds a WINTRUST_FILE_INFO whose own
            // allocation needs releasing.
            if (dwUnionChoice == UnionChoice.File)
            {
                WINTRUST_FILE_INFO info = new WINTRUST_FILE_INFO();
                Marshal.PtrToStructure(this.pFile, info);
                info.Dispose();
                Marshal.DestroyStructure(this.pFile, typeof(WINTRUST_FILE_INFO));
            }
            Marshal.FreeHGlobal(pFile);
        }
    }
    #endregion

    /// <summary>
    /// Owns one unmanaged block and records which allocator produced it, so the release call
    /// matches the allocation.
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        private AllocMethod m_meth;

        internal UnmanagedPointer(IntPtr ptr, AllocMethod method)
        {
            m_meth = method;
            m_ptr = ptr;
        }

        /// <summary>
        /// Frees the block if Dispose was never called.
        /// </summary>
        ~UnmanagedPointer()
        {
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if (m_ptr != IntPtr.Zero)
            {
                if (m_meth == AllocMethod.HGlobal)
                {
                    Marshal.FreeHGlobal(m_ptr);
                }
                else if (m_meth == AllocMethod.CoTaskMem)
                {
                    Marshal.FreeCoTaskMem(m_ptr);
                }
                // Zeroing the pointer after freeing it makes any later Dispose or finalizer run do
                // nothing.
                m_ptr = IntPtr.Zero;
            }
            if (disposing)
            {
                // After an explicit Dispose the block is already freed, so the finalizer is
                // skipped.
                GC.SuppressFinalize(this);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        // Get the underlying IntPtr. If you use this method to save a pointer, then
        // your code should call GC.KeepAlive(this) when you are finished with the IntPtr.
        // Following this rule will prevent the unmanaged memory from being freed too early.
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }
    }
}
