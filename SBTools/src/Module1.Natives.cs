/*
 * Declares static fields and extern methods of the partial class Module1 whose bodies live in
 * unmanaged code, so managed code in the class can call them like ordinary static methods. The
 * fields sit at fixed addresses that native code can point at. Most of the methods take raw
 * pointers to native structs such as reference counters, strings, archive interfaces and 7z reader
 * and writer thread objects. Each call goes straight into native code with its arguments passed as
 * declared, so every pointer argument must point to a live object of the declared type.
 */
using System;

/// <summary>
/// The rest of the module's native state and functions that Module1.cs calls. They are
/// implemented in native code and only declared here.
/// </summary>
internal partial class Module1 {
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int qb;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool py;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool qa;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool qe;
    /// <summary>
    /// FixedAddressValueType keeps a static value type field at one address for the life of the
    /// application domain, so a native pointer to this field and to the fields below keeps reaching
    /// the same storage.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size;
    /// <summary>
    /// The type is a pointer to unmanaged function pointers that take no arguments and return
    /// nothing; function pointer types like this are allowed only in unsafe code.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_m;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_m;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __native_dllmain_reason;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __native_vcclrit_reason;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    /// <summary>
    /// MethodImplOptions.Unmanaged marks the body as native code, and PreserveSig returns the
    /// result as declared instead of turning a failure code into an exception.
    /// SuppressUnmanagedCodeSecurity skips the security stack walk on each call into native code.
    /// Every extern method in this class carries the same three attributes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SBRefCounter_Destruct(SBRefCounter* p0);

    /// <summary>
    /// Takes the counter by pointer, so native code works on the object where it lies; a managed
    /// copy of the struct would not be seen by native code.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SBRefCounter_Release(SBRefCounter* p0);

    /// <summary>
    /// p1 is a signed 32-bit int, so the largest capacity that can be passed is int.MaxValue.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void UString_SetCapacity(UString* p0, int p1);

    /// <summary>
    /// Returns an int result code, and p3 is a pointer through which native code can write a
    /// one-byte C# bool, so it must point to writable storage; p1 and p2 are unsigned 32-bit
    /// values.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int IsArchiveItemProp(IInArchive* p0, uint p1, uint p2, bool* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SB7zReaderExtractDiskCallback_Destruct(SBTools.SB7zReaderExtractDiskCallback* p0);

    /// <summary>
    /// Each _Construct method takes a pointer of the type it returns as p0, and each type with one
    /// here also has a _Destruct method taking the same pointer type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SBTools.SB7zReaderThreadData* SB7zReaderThreadData_Construct(SBTools.SB7zReaderThreadData* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SB7zReaderThreadData_Destruct(SBTools.SB7zReaderThreadData* p0);

    /// <summary>
    /// The native WRESULT comes back as the return value, as PreserveSig keeps it; p1 is a pointer
    /// to a native eastl string and p2 is an e7zFileStreamType value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SBTools.WRESULT SB7zReaderThreadData_Open(SBTools.SB7zReaderThreadData* p0, eastl.@string* p1, SBTools.e7zFileStreamType p2);

    /// <summary>
    /// eTaskType is nested in SB7zReaderThread, so the kind of task is fixed when the thread object
    /// is built, together with the data object p1.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SBTools.SB7zReaderThread* SB7zReaderThread_Construct(SBTools.SB7zReaderThread* p0, SBTools.SB7zReaderThreadData* p1, SBTools.SB7zReaderThread.eTaskType p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SBTools.SB7zWriterThreadData* SB7zWriterThreadData_Construct(SBTools.SB7zWriterThreadData* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SB7zWriterThreadData_Destruct(SBTools.SB7zWriterThreadData* p0);

    /// <summary>
    /// MarshalAs U1 passes p4 as one byte, the size of a native bool, instead of the default
    /// four-byte Win32 BOOL; without it native code would read the wrong width. p1 points to a
    /// vector of content entry pointers and p3 to a progress callback.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SBTools.WRESULT SB7zWriterThreadData_Init(SBTools.SB7zWriterThreadData* p0, eastl.SB7zArchiveContentEntryPtrVector* p1, eastl.@string* p2, SBTools.SBArchiveProgressCallback* p3, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SBTools.SB7zWriterThread* SB7zWriterThread_Construct(SBTools.SB7zWriterThread* p0, SBTools.SB7zWriterThreadData* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SB7zWriterUpdateCallback_Destruct(SBTools.SB7zWriterUpdateCallback* p0);

    /// <summary>
    /// The return attribute reads the native result as a single byte for the same reason as p4
    /// above.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static bool xk();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static bool xl();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void xn();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void yb(CrtImplementationDetails.LanguageSupport* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void ye();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void yq(object p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static object yr();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void ys();

    /// <summary>
    /// Both take no arguments and return nothing, the same shape as the function pointers that
    /// __onexitbegin_m and __onexitend_m point to.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void _app_exit_callback();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void _exit_callback();
}
