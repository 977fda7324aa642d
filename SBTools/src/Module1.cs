/*
 * Connects managed callers to native code that reads and writes 7z-style archives. It declares the
 * unmanaged entry points it calls and implements, in unsafe code, the small methods that work on
 * native object layouts. Pointers are stored and read as int values at fixed byte offsets.
 * Reference-counted slots raise the new target's count, swap it in with InterlockedExchange
 * between MemoryBarrier calls, and only then hand the old target to SBRefCounter_Release. The
 * reader and writer paths build per-operation thread data and a thread object in @new blocks, park
 * them at fixed offsets of the impl object, and give the thread to an EventHelper to run. The rest
 * covers module startup and teardown: a GCHandle-backed failure message, an unload handler latched
 * through pg, and the at-exit lists created once the shared counter qm is raised.
 */
using System;

internal partial class Module1 {
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one fixed address for the life of the
    /// domain, so its address can be handed to native code. pg is the one-shot latch taken with
    /// Interlocked.Exchange in LanguageSupport_DomainUnload and cleared by xp. Until pq is
    /// non-zero, that handler does nothing; xo clears pq.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int pg;
    /// <summary>
    /// pj, po, pt and pw are set back to state 0 by xu, xs, xr and xt. No method in this class sets
    /// them to any other value.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State pj;
    /// <summary>
    /// pl is cleared to false by xq and is not read anywhere else in this class.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool pl;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State po;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int pq;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State pt;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State pw;
    /// <summary>
    /// _initatexit_app_domain fills these three fields together. The begin and end pointers are
    /// stored encoded and start out equal, which is an empty list, and the size is set to 32
    /// entries.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// ql is read back by yp as a GCHandle value, and yu sets it to null before it calls yq. qm
    /// counts yu calls that have not yet been matched by yw; when yw brings it to zero, ys is
    /// called.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal unsafe static void* ql;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int qm;

    /// <summary>
    /// None of the declarations from here down has a body, and each is marked
    /// MethodImplOptions.Unmanaged, so a call to it leaves managed code. Those without DllImport
    /// carry PreserveSig, so their native return value reaches the caller as the C# return value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.allocator* yz(eastl.allocator* p0, sbyte* p1);

    /// <summary>
    /// This second yz overload differs only in its second parameter. C# picks between the two by
    /// whether the argument is an sbyte* or an eastl.allocator*.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.allocator* yz(eastl.allocator* p0, eastl.allocator* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* za(eastl.@string* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe ushort* zb(eastl.wstring* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void zc(eastl.j* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* zd(eastl.j* p0);

    /// <summary>
    /// zf has three overloads in this class, taking three, two or one pointer arguments. The
    /// argument list alone decides which native entry point is bound.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.@string* zf(eastl.@string* p0, sbyte* p1, eastl.allocator* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void zg(eastl.@string* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.wstring* zh(eastl.wstring* p0, ushort* p1, eastl.allocator* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void zi(eastl.wstring* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.SB7zReaderContentPtrVector* zj(eastl.SB7zReaderContentPtrVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void zk(eastl.SB7zReaderContentPtrVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint zl(eastl.SB7zReaderContentPtrVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SB7zReaderContentPtr* zm(eastl.SB7zReaderContentPtrVector* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* @new(uint p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int zn(int* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void zo();

    /// <summary>
    /// InterlockedIncrement, MemoryBarrier and InterlockedExchange are the only primitives the
    /// reference-counted slot methods below are built from. The count they raise sits at +4 of the
    /// held object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int InterlockedIncrement(int* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void MemoryBarrier();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint InterlockedExchange(uint* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void zs(sbyte* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void zt([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p0);

    /// <summary>
    /// zu has two overloads here: one takes a narrow C string pointer and one takes an
    /// eastl.@string*. The second argument's type decides the call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.wstring* zu(eastl.wstring* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.@string* zv(eastl.@string* p0, ushort* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void delete(void* p0);

    /// <summary>
    /// free is the release call used for UString buffers in UString_Destruct and for the string
    /// buffer in CFileInfo_Destruct.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void free(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* zx(uint p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void zy(eastl.SB7zReaderContentPtrVector* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void zz(eastl.SB7zReaderContentPtrVector* p0, SB7zReaderContentPtr* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.@string* zf(eastl.@string* p0, eastl.@string* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.@string* string_Assign(eastl.@string* p0, eastl.@string* p1);

    /// <summary>
    /// Sleep blocks only the calling thread, for the number of milliseconds given.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("kernel32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void Sleep(uint p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.wstring* zh(eastl.wstring* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.wstring* aab(eastl.wstring* p0, eastl.wstring* p1);

    /// <summary>
    /// FindClose is the counterpart of FindFirstFileW below. A search handle returned by
    /// FindFirstFileW is closed with FindClose, not with a generic handle close.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("kernel32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int FindClose(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("kernel32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* FindFirstFileW(ushort* p0, _WIN32_FIND_DATAW* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.SB7zArchiveContentEntryPtrVector* aac(eastl.SB7zArchiveContentEntryPtrVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void aad(eastl.SB7zArchiveContentEntryPtrVector* p0);

    /// <summary>
    /// SB7zArchiveWriterManagedImpl_AddEntries uses these accessors to build an insert call. End of
    /// the target vector marks where to insert, and ConstBegin and ConstEnd of the source mark the
    /// range to copy.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SB7zArchiveContentEntryPtr* SB7zArchiveContentEntryPtrVector_ConstBegin(eastl.SB7zArchiveContentEntryPtrVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SB7zArchiveContentEntryPtr* SB7zArchiveContentEntryPtrVector_End(eastl.SB7zArchiveContentEntryPtrVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SB7zArchiveContentEntryPtr* SB7zArchiveContentEntryPtrVector_ConstEnd(eastl.SB7zArchiveContentEntryPtrVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint SB7zArchiveContentEntryPtrVector_Size(eastl.SB7zArchiveContentEntryPtrVector* p0);

    /// <summary>
    /// The reserve count passed in is computed by SB7zArchiveWriterManagedImpl_AddEntries from both
    /// vector sizes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SB7zArchiveContentEntryPtrVector_Reserve(eastl.SB7zArchiveContentEntryPtrVector* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void aai(eastl.SB7zArchiveContentEntryPtrVector* p0, SB7zArchiveContentEntryPtr* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SB7zArchiveContentEntryPtrVector_Insert(eastl.SB7zArchiveContentEntryPtrVector* p0, SB7zArchiveContentEntryPtr* p1, SB7zArchiveContentEntryPtr* p2, SB7zArchiveContentEntryPtr* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void aak(y* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe y* aal(y* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void aam(NWindows.NDLL.CLibrary* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool aan(NWindows.NDLL.CLibrary* p0, ushort* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int aao(_GUID* p0, _GUID* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void aap(eastl.ci* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.cf* aaq(eastl.cf* p0, eastl.allocator* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int* aar(eastl.cf* p0, uint* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.wstring* aas(eastl.wstring* p0, eastl.wstring* p1, eastl.wstring* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int aat(COutFileStream* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe ulong ConvertPropVariantToUInt64(tagPROPVARIANT* p0);

    /// <summary>
    /// CPropVariant_Destruct is the only caller in this class, and it discards the int this
    /// returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int CPropVariant_Clear(NWindows.NCOM.CPropVariant* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void aav(UString* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool aaw(ushort* p0, NWindows.NFile.NFind.CFileInfo* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void aax(NWindows.NFile.NIO.CFileBase* p0);

    /// <summary>
    /// COutFileStream_Open calls this on the COutFile embedded at +8 of the stream. The bool it
    /// returns passes straight through to the caller.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool COutFile_Open(NWindows.NFile.NIO.COutFile* p0, ushort* p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool aaz(NWindows.NFile.NIO.COutFile* p0, _FILETIME* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool aba(ushort* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool abb(ushort* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool abc(ushort* p0);

    /// <summary>
    /// SysAllocString copies a zero-terminated wide string into a newly allocated BSTR.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("oleaut32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe ushort* SysAllocString(ushort* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SBTools.SB7zManager* abd();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void abe(eastl.SB7zReaderContentPtrVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.@string* zf(eastl.@string* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool abf(CInFileStream* p0, ushort* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe UString* ConvertPropVariantToString(UString* p0, tagPROPVARIANT* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.wstring* zu(eastl.wstring* p0, eastl.@string* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool abg(NWindows.NFile.NIO.COutFile* p0, ushort* p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.SB7zArchiveContentEntryPtrVector* SB7zArchiveContentEntryPtrVector_Assign(eastl.SB7zArchiveContentEntryPtrVector* p0, eastl.SB7zArchiveContentEntryPtrVector* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SB7zArchiveContentEntryPtr* abi(eastl.SB7zArchiveContentEntryPtrVector* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void abj(CBaseRecordVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]    
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void abk(CBaseRecordVector* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void abl(CBaseRecordVector* p0, int p1, int p2);
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void abm(CBaseRecordVector* p0);
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void ConvertUInt64ToString(ulong p0, ushort* p1);

    /// <summary>
    /// GetLastError reads the calling thread's last Win32 error value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("kernel32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static uint GetLastError();

    /// <summary>
    /// The five abn overloads differ only in their second parameter. C# resolves them by argument
    /// type: an int constant such as 5 converts to both uint and ulong, and the uint overload is
    /// chosen because uint converts to ulong but not back.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe NWindows.NCOM.CPropVariant* abn(NWindows.NCOM.CPropVariant* p0, _FILETIME* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe NWindows.NCOM.CPropVariant* abn(NWindows.NCOM.CPropVariant* p0, ulong p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe NWindows.NCOM.CPropVariant* abn(NWindows.NCOM.CPropVariant* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe NWindows.NCOM.CPropVariant* abn(NWindows.NCOM.CPropVariant* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe NWindows.NCOM.CPropVariant* abn(NWindows.NCOM.CPropVariant* p0, ushort* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int abo(NWindows.NCOM.CPropVariant* p0, tagPROPVARIANT* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.@string* abp(eastl.@string* p0, sbyte p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void abq(eastl.@string* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void abr(eastl.wstring* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe eastl.wstring* abs(eastl.wstring* p0, ushort p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _getFiberPtrId();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void _amsg_exit(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void __security_init_cookie();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void abt(string p0, Exception p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void abt(string p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]    
    public extern static void abu();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void abv(Exception p0, Exception p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void abw(EventHandler p0);

    /// <summary>
    /// yd calls _cexit only while qe is set. _cexit runs the C runtime's exit-time cleanup without
    /// ending the process.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void _cexit();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void terminate();

    /// <summary>
    /// The at-exit list pointers set in _initatexit_m and _initatexit_app_domain are stored in
    /// encoded form. Code that walks those lists must pass them through _decode_pointer first.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _encode_pointer(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _decode_pointer(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _encoded_null();

    internal unsafe static void qr(eastl.w* c) {
        // The eastl.w pointer is passed on as an eastl.j* with no offset added, so both views must
        // start at the same address.
        zc(((eastl.j*)c));
    }

    /// <summary>
    /// Copy-constructs c from s. c's three fields are zeroed first so that UString_SetCapacity
    /// never sees leftover memory.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static UString* UString_Construct(UString* c, UString* s) {
        *(int*)(((nint)c)) = 0;
        *(int*)(((nint)c) + 4) = 0;
        *(int*)(((nint)c) + 8) = 0;

        // The length stored at +4 of s is what goes to UString_SetCapacity. The copy below also
        // writes the terminator, so it assumes s ends with a zero unit.
        UString_SetCapacity(c, *(int*)(((nint)s) + 4));

        // Both buffer pointers come from offset 0 of their UString. The pointer for c is read only
        // after UString_SetCapacity, so d refers to the buffer that call left behind rather than
        // to an older one.
        ushort* p = (ushort*)*(int*)s;
        ushort* d = (ushort*)*(int*)c;

        ushort v;
        ushort r;
        // Each unit is stored before it is tested. Example: s holding "ab" copies 'a', 'b' and
        // then 0, and the length copied from s is 2.
        do {
            v = *p;
            *d = v;
            r = v;
            d += 1;
            p += 1;
        } while (r != 0);

        *(int*)(((nint)c) + 4) = *(int*)(((nint)s) + 4);

        return c;
    }

    /// <summary>
    /// Releases the held object through SB7zReaderContentPtr_Reset. The storage of c itself is
    /// deleted only when bit 0 of v is set; otherwise it is left to whoever owns it.
    /// </summary>
    internal unsafe static void* SB7zReaderContentPtr_DeletingDestruct(SB7zReaderContentPtr* c, uint v) {
        // A null argument makes SB7zReaderContentPtr_Reset skip the increment, empty the slot and
        // release the old object. The net effect is the same as SB7zReaderContentPtr_Destruct.
        SB7zReaderContentPtr_Reset(c, null);

        // Only bit 0 of v is tested. Example: v = 1 or 3 deletes c after the release, while v = 0
        // or 2 leaves the storage in place. Either way c is returned as a value and is not read
        // again.
        if ((v & 1) != 0) {
            delete(c);
        }

        return c;
    }

    /// <summary>
    /// Replaces the object held in slot c with _pPtr. The incoming object's field at +4 is passed
    /// to InterlockedIncrement before the swap, and the old object goes to SBRefCounter_Release
    /// only after the swap.
    /// </summary>
    internal unsafe static void SB7zReaderContentPtr_Reset(SB7zReaderContentPtr* c, SBTools.SB7zReaderContent* _pPtr) {
        // When _pPtr is null, no count is raised: the slot ends empty and only the previous object
        // is released. If _pPtr is the object already held, its count is raised before that same
        // object is released as prev, so the release never comes before the increment.
        if (_pPtr != null) {
            InterlockedIncrement((int*)(((nint)_pPtr) + 4));
        }

        MemoryBarrier();

        // InterlockedExchange exchanges the slot's value and hands back what was there before. The
        // MemoryBarrier calls on both sides keep this step fenced.
        SBTools.SB7zReaderContent* prev = (SBTools.SB7zReaderContent*)InterlockedExchange((uint*)c, (uint)_pPtr);

        MemoryBarrier();

        // The release comes last, after the slot already holds the new object. Anything reading
        // the slot while the release runs therefore sees the new object and not the one being
        // released.
        if (prev != null) {
            SBRefCounter_Release((SBRefCounter*)prev);
        }
    }

    internal unsafe static void SB7zArchiveReader_Destruct(SBTools.SB7zArchiveReader* c) {
        // The cast assumes the SBRefCounter part of the reader starts at offset 0, so the same
        // address serves both views.
        SBRefCounter_Destruct((SBRefCounter*)c);
    }

    internal unsafe static SBTools.WRESULT SB7zArchiveReaderManagedImpl_Open(SBTools.SB7zArchiveReaderManagedImpl* c, eastl.@string* _strFilename, SBTools.e7zFileStreamType _fileType) {
        // The reader methods in this class use this layout: +8 is a ready flag byte, +12 the
        // thread data pointer, and +16 the thread object pointer. Thread data left from an earlier
        // Open is destroyed and deleted before new data is made, and +12 is cleared in between.
        SBTools.SB7zReaderThreadData* pReaderThreadInfo = (SBTools.SB7zReaderThreadData*)*(int*)(((nint)c) + 12);
        if (pReaderThreadInfo != null) {
            SB7zReaderThreadData_Destruct(pReaderThreadInfo);
            delete(pReaderThreadInfo);
        }

        *(int*)(((nint)c) + 12) = 0;

        // Allocates 48 raw bytes. If SB7zReaderThreadData_Construct throws while building the
        // object, the raw block is deleted and the exception rethrown.
        SBTools.SB7zReaderThreadData* pNewReaderThreadInfo = (SBTools.SB7zReaderThreadData*)@new(48);
        try {
            // If @new returns null, the conditional yields null without calling the constructor.
            // That null is stored at +12 and passed to SB7zReaderThreadData_Open as it is.
            pReaderThreadInfo = (pNewReaderThreadInfo != null) ? SB7zReaderThreadData_Construct(pNewReaderThreadInfo) : null;
        } catch {
            delete(pNewReaderThreadInfo);
            throw;
        }
        *(int*)(((nint)c) + 12) = (int)pReaderThreadInfo;

        // The thread data at +12 is kept even when SB7zReaderThreadData_Open fails. The ready flag
        // at +8 is set to 1 only when wResult is 0.
        SBTools.WRESULT wResult = SB7zReaderThreadData_Open(pReaderThreadInfo, _strFilename, _fileType);

        *(sbyte*)(((nint)c) + 8) = (sbyte)((wResult == 0) ? 1 : 0);

        return wResult;
    }

    internal unsafe static SBTools.WRESULT re(SBTools.SB7zArchiveReaderManagedImpl* c) {
        return rn(c);
    }

    internal unsafe static SBTools.WRESULT rg(SBTools.SB7zArchiveReaderManagedImpl* c, eastl.@string* _strOutputPath) {
        return ro(c, _strOutputPath);
    }

    internal unsafe static SBTools.WRESULT rn(SBTools.SB7zArchiveReaderManagedImpl* c) {
        // A type-0 task starts only after an Open that succeeded. Both the ready flag at +8 and
        // the thread data at +12 must be non-zero, or -1073725439 comes back. If a thread object
        // is already stored at +16, nothing is created and -1073725438 is returned.
        if (*(sbyte*)(((nint)c) + 8) != 0 && *(int*)(((nint)c) + 12) != 0) {
            if (*(int*)(((nint)c) + 16) == 0) {
                // The 16-byte block is deleted here only when SB7zReaderThread_Construct throws.
                // On success it stays at +16 after RunThread returns, because this method never
                // clears that slot.
                SBTools.SB7zReaderThread* pNewThread = (SBTools.SB7zReaderThread*)@new(16);
                SBTools.SB7zReaderThread* pThread;
                try {
                    pThread = (pNewThread != null) ? SB7zReaderThread_Construct(pNewThread, (SBTools.SB7zReaderThreadData*)*(int*)(((nint)c) + 12), (SBTools.SB7zReaderThread.eTaskType)0) : null;
                } catch {
                    delete(pNewThread);
                    throw;
                }
                *(int*)(((nint)c) + 16) = (int)pThread;

                // The EventHelper wraps c and is given the thread object read back from +16.
                // RunThread's result is returned unchanged.
                SBTools.WRESULT r = new SBTools.SB7zArchiveReaderManagedImpl.EventHelper(c).RunThread((SBTools.SB7zReaderThread*)*(int*)(((nint)c) + 16));

                return r;
            }
            return (SBTools.WRESULT)(-1073725438);
        }
        return (SBTools.WRESULT)(-1073725439);
    }

    internal unsafe static SBTools.WRESULT ro(SBTools.SB7zArchiveReaderManagedImpl* c, eastl.@string* _strOutputPath) {
        // The checks and return codes match rn. The two conditions are tested in the opposite
        // order, which gives the same result because both must hold. The thread object is built
        // with task type 1.
        if (*(int*)(((nint)c) + 12) != 0 && *(sbyte*)(((nint)c) + 8) != 0) {
            if (*(int*)(((nint)c) + 16) == 0) {
                SBTools.SB7zReaderThread* pNewThread = (SBTools.SB7zReaderThread*)@new(16);
                SBTools.SB7zReaderThread* pThread;
                try {
                    pThread = (pNewThread != null) ? SB7zReaderThread_Construct(pNewThread, (SBTools.SB7zReaderThreadData*)*(int*)(((nint)c) + 12), (SBTools.SB7zReaderThread.eTaskType)1) : null;
                } catch {
                    delete(pNewThread);
                    throw;
                }

                *(int*)(((nint)c) + 16) = (int)pThread;

                // The output path is copied into the string at +28 of the thread data after the
                // thread object exists and before RunThread is called, so it is in place when the
                // task starts. If the constructor throws, the path is never assigned.
                string_Assign((eastl.@string*)(((nint)(*(int*)(((nint)c) + 12))) + 28), _strOutputPath);

                SBTools.WRESULT result = new SBTools.SB7zArchiveReaderManagedImpl.EventHelper(c).RunThread((SBTools.SB7zReaderThread*)*(int*)(((nint)c) + 16));

                return result;
            }
            return (SBTools.WRESULT)(-1073725438);
        }
        return (SBTools.WRESULT)(-1073725439);
    }

    /// <summary>
    /// Swaps 0 into the slot and releases whatever was there. For a slot that is already empty, the
    /// exchange returns null and nothing is released.
    /// </summary>
    internal unsafe static void SB7zReaderContentPtr_Destruct(SB7zReaderContentPtr* c) {
        MemoryBarrier();
        SBTools.SB7zReaderContent* prev = (SBTools.SB7zReaderContent*)InterlockedExchange((uint*)c, 0);
        MemoryBarrier();

        if (prev != null) {
            SBRefCounter_Release((SBRefCounter*)prev);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static SB7zReaderContentPtr* SB7zReaderContentPtr_CopyConstruct(SB7zReaderContentPtr* c, SB7zReaderContentPtr* _other) {
        *(int*)c = 0;

        // c is zeroed just before this, so the exchange below returns null unless another thread
        // stored into c in between. In that case there is nothing to release.
        SBTools.SB7zReaderContent* p = (SBTools.SB7zReaderContent*)*(int*)_other;
        if (p != null) {
            // The shared object's count at +4 is raised before c points at it. As a result, the
            // object is never reachable through c with a count that leaves c out.
            InterlockedIncrement((int*)(((nint)p) + 4));
        }

        MemoryBarrier();

        SBTools.SB7zReaderContent* prev = (SBTools.SB7zReaderContent*)InterlockedExchange((uint*)c, (uint)p);

        MemoryBarrier();

        if (prev != null) {
            SBRefCounter_Release((SBRefCounter*)prev);
        }

        return c;
    }

    /// <summary>
    /// Assignment form of SB7zReaderContentPtr_CopyConstruct. The slot may already hold an object,
    /// which is released after the new one is stored.
    /// </summary>
    internal unsafe static SB7zReaderContentPtr* SB7zReaderContentPtr_Assign(SB7zReaderContentPtr* c, SB7zReaderContentPtr* other) {
        // When other and c already hold the same object, its count is raised before that object
        // comes back as prev and is released. The increment therefore always comes before the
        // matching release.
        SBTools.SB7zReaderContent* p = (SBTools.SB7zReaderContent*)*(int*)other;
        if (p != null) {
            InterlockedIncrement((int*)(((nint)p) + 4));
        }

        MemoryBarrier();

        SBTools.SB7zReaderContent* prev = (SBTools.SB7zReaderContent*)InterlockedExchange((uint*)c, (uint)p);

        MemoryBarrier();

        if (prev != null) {
            SBRefCounter_Release((SBRefCounter*)prev);
        }

        return c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool SB7zArchiveContentEntry_IsDirectory(SBTools.SB7zArchiveContentEntry* c) {
        // Byte 40 gates the test: when it is zero, the result is false whatever +80 holds.
        // Otherwise bit 4 of the uint at +80 decides. Example: 0x10 or 0x31 gives true, and 0x20
        // gives false.
        if (((sbyte*)c)[40] != 0) {
            return (byte)((*(uint*)(((nint)c) + 80) >> 4) & 1) != 0;
        }
        return false;
    }

    internal unsafe static void SB7zArchiveWriterManagedImpl_AddEntries(SBTools.SB7zArchiveWriterManagedImpl* c, eastl.SB7zArchiveContentEntryPtrVector* _aspEntries) {
        // The target vector sits at +4 of c. SB7zArchiveWriterManagedImpl_SaveArchive passes that
        // same address to SB7zWriterThreadData_Init, so entries added here are the ones it writes.
        SBTools.SB7zArchiveWriterManagedImpl* p = (SBTools.SB7zArchiveWriterManagedImpl*)(((nint)c) + 4);

        // The reserve is the sum of both sizes plus 128. Example: 10 existing and 5 incoming
        // entries give 143.
        SB7zArchiveContentEntryPtrVector_Reserve((eastl.SB7zArchiveContentEntryPtrVector*)p, SB7zArchiveContentEntryPtrVector_Size(_aspEntries) + SB7zArchiveContentEntryPtrVector_Size((eastl.SB7zArchiveContentEntryPtrVector*)p) + 128);

        // Inserting at End appends the incoming range after all existing entries, and both
        // sequences keep their order. An empty source gives an empty range, so only the reserve
        // takes effect.
        SB7zArchiveContentEntryPtrVector_Insert((eastl.SB7zArchiveContentEntryPtrVector*)p, SB7zArchiveContentEntryPtrVector_End((eastl.SB7zArchiveContentEntryPtrVector*)p), SB7zArchiveContentEntryPtrVector_ConstBegin(_aspEntries), SB7zArchiveContentEntryPtrVector_ConstEnd(_aspEntries));
    }

    internal unsafe static SBTools.WRESULT SB7zArchiveWriterManagedImpl_SaveArchive(SBTools.SB7zArchiveWriterManagedImpl* c, eastl.@string* _strFilename, SBTools.SBArchiveProgressCallback* _pCallback, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _bOverwrite) {
        SBTools.SB7zWriterThreadData* pWriterThreadInfo;

        // The writer uses this layout: +4 entry vector, +20 writer thread data, +24 writer thread.
        // The 24-byte block is deleted only if SB7zWriterThreadData_Construct throws. A null from
        // @new is stored at +20 and passed to SB7zWriterThreadData_Init as it is.
        SBTools.SB7zWriterThreadData* pNewWriterThreadInfo = (SBTools.SB7zWriterThreadData*)@new(24);
        try {
            pWriterThreadInfo = (pNewWriterThreadInfo != null) ? SB7zWriterThreadData_Construct(pNewWriterThreadInfo) : null;
        } catch {
            delete(pNewWriterThreadInfo);
            throw;
        }
        *(int*)(((nint)c) + 20) = (int)pWriterThreadInfo;

        // SB7zWriterThreadData_Init gets the entry vector at +4. A non-zero result means the writer
        // data is torn down at once and no thread is created.
        SBTools.WRESULT p = SB7zWriterThreadData_Init(pWriterThreadInfo, (eastl.SB7zArchiveContentEntryPtrVector*)(((nint)c) + 4), _strFilename, _pCallback, _bOverwrite);

        if (p != 0) {
            pWriterThreadInfo = (SBTools.SB7zWriterThreadData*)*(int*)(((nint)c) + 20);
            if (pWriterThreadInfo != null) {
                SB7zWriterThreadData_Destruct(pWriterThreadInfo);
                delete(pWriterThreadInfo);
            }
            *(int*)(((nint)c) + 20) = 0;

            return p;
        }

        // Allocates 12 raw bytes; if SB7zWriterThread_Construct throws, the block is deleted and
        // the exception rethrown.
        SBTools.SB7zWriterThread* pNewThread = (SBTools.SB7zWriterThread*)@new(12);
        SBTools.SB7zWriterThread* pThread;
        try {
            pThread = (pNewThread != null) ? SB7zWriterThread_Construct(pNewThread, (SBTools.SB7zWriterThreadData*)*(int*)(((nint)c) + 20)) : null;
        } catch {
            delete(pNewThread);
            throw;
        }
        *(int*)(((nint)c) + 24) = (int)pThread;

        // CreateArchive's result is held in result until cleanup is finished. The thread object is
        // then freed with delete and +24 is cleared. After the writer data is torn down, a normal
        // return leaves the impl holding neither pointer.
        SBTools.WRESULT result = new SBTools.SB7zArchiveWriterManagedImpl.EventHelper(c).CreateArchive((SBTools.SB7zWriterThread*)*(int*)(((nint)c) + 24));
        delete((void*)*(int*)(((nint)c) + 24));

        *(int*)(((nint)c) + 24) = 0;

        // The writer data pointer is read from +20 again rather than taken from the local.
        // Whatever is stored there at this point is what gets destroyed and deleted.
        pWriterThreadInfo = (SBTools.SB7zWriterThreadData*)*(int*)(((nint)c) + 20);
        if (pWriterThreadInfo != null) {
            SB7zWriterThreadData_Destruct(pWriterThreadInfo);
            delete(pWriterThreadInfo);
        }

        *(int*)(((nint)c) + 20) = 0;

        return result;
    }

    /// <summary>
    /// Empties the slot. The previous object, if any, goes to SBRefCounter_Release after the
    /// exchange.
    /// </summary>
    internal unsafe static void SB7zArchiveContentEntryPtr_Destruct(SB7zArchiveContentEntryPtr* c) {
        // An empty slot makes the exchange return null, so no release happens. This Destruct and
        // SB7zArchiveContentEntryPtr_DeletingDestruct share the same exchange-then-release order.
        MemoryBarrier();

        SBTools.SB7zArchiveContentEntry* prev = (SBTools.SB7zArchiveContentEntry*)InterlockedExchange((uint*)c, 0);

        MemoryBarrier();

        if (prev != null) {
            SBRefCounter_Release((SBRefCounter*)prev);
        }
    }

    /// <summary>
    /// Same ordering as SB7zReaderContentPtr_CopyConstruct, for a content-entry slot.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static SB7zArchiveContentEntryPtr* SB7zArchiveContentEntryPtr_CopyConstruct(SB7zArchiveContentEntryPtr* c, SB7zArchiveContentEntryPtr* _other) {
        *(int*)c = 0;
        SBTools.SB7zArchiveContentEntry* p = (SBTools.SB7zArchiveContentEntry*)*(int*)_other;
        if (p != null) {
            InterlockedIncrement((int*)(((nint)p) + 4));
        }

        MemoryBarrier();
        
        SBTools.SB7zArchiveContentEntry* prev = (SBTools.SB7zArchiveContentEntry*)InterlockedExchange((uint*)c, (uint)p);

        MemoryBarrier();

        if (prev != null) {
            SBRefCounter_Release((SBRefCounter*)prev);
        }

        return c;
    }

    /// <summary>
    /// Runs the steps of SB7zArchiveContentEntryPtr_Destruct and then deletes c only when bit 0 of
    /// v is set. Example: v = 3 deletes c, and v = 2 does not.
    /// </summary>
    internal unsafe static void* SB7zArchiveContentEntryPtr_DeletingDestruct(SB7zArchiveContentEntryPtr* c, uint v) {
        MemoryBarrier();

        SBTools.SB7zArchiveContentEntry* prev = (SBTools.SB7zArchiveContentEntry*)InterlockedExchange((uint*)c, 0);

        MemoryBarrier();

        if (prev != null) {
            SBRefCounter_Release((SBRefCounter*)prev);
        }

        if ((v & 1) != 0) {
            delete(c);
        }

        return c;
    }

    /// <summary>
    /// Same ordering as SB7zReaderContentPtr_Assign, for a content-entry slot.
    /// </summary>
    internal unsafe static SB7zArchiveContentEntryPtr* SB7zArchiveContentEntryPtr_Assign(SB7zArchiveContentEntryPtr* c, SB7zArchiveContentEntryPtr* other) {
        SBTools.SB7zArchiveContentEntry* p = (SBTools.SB7zArchiveContentEntry*)*(int*)other;
        if (p != null) {
            InterlockedIncrement((int*)(((nint)p) + 4));
        }

        MemoryBarrier();

        SBTools.SB7zArchiveContentEntry* prev = (SBTools.SB7zArchiveContentEntry*)InterlockedExchange((uint*)c, (uint)p);

        MemoryBarrier();

        if (prev != null) {
            SBRefCounter_Release((SBRefCounter*)prev);
        }

        return c;
    }

    /// <summary>
    /// Zeroes the 16-bit field at +0 and the one at +2 and leaves the rest of c untouched.
    /// CPropVariant_Destruct later hands the same object to CPropVariant_Clear.
    /// </summary>
    internal unsafe static NWindows.NCOM.CPropVariant* CPropVariant_Construct(NWindows.NCOM.CPropVariant* c) {
        *(short*)c = 0;
        *(ushort*)(((nint)c) + 2) = 0;

        return c;
    }

    internal unsafe static void CPropVariant_Destruct(NWindows.NCOM.CPropVariant* c) {
        // The int result of CPropVariant_Clear is dropped, so a failed clear is not reported to
        // the caller.
        CPropVariant_Clear(c);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool COutFileStream_Open(COutFileStream* c, ushort* fileName, uint creationDisposition) {
        *(long*)(((nint)c) + 16) = 0L;

        // The 64-bit field at +16 is zeroed before the open and stays zero even when the open
        // fails. The bool returned is COutFile_Open's, for the file object embedded at +8.
        return COutFile_Open((NWindows.NFile.NIO.COutFile*)(((nint)c) + 8), fileName, creationDisposition);
    }

    /// <summary>
    /// The count sits at +4 here, but at +8 in the callback and CInFileStream classes below. Each
    /// AddRef raises its count with a plain increment rather than InterlockedIncrement and returns
    /// the new value. Example: a count of 1 becomes 2, and 2 is returned.
    /// </summary>
    internal unsafe static uint COutFileStream_AddRef(COutFileStream* c) {
        *(int*)(((nint)c) + 4) = *(int*)(((nint)c) + 4) + 1;

        return (uint)*(int*)(((nint)c) + 4);
    }

    internal unsafe static uint SB7zReaderExtractDiskCallback_AddRef(SBTools.SB7zReaderExtractDiskCallback* c) {
        *(int*)(((nint)c) + 8) = *(int*)(((nint)c) + 8) + 1;

        return (uint)*(int*)(((nint)c) + 8);
    }

    /// <summary>
    /// Drops the count at +8. At zero, SB7zReaderExtractDiskCallback_Destruct runs and then c is
    /// deleted. The count is read into u before that, so nothing is read from c after delete.
    /// </summary>
    internal unsafe static uint SB7zReaderExtractDiskCallback_Release(SBTools.SB7zReaderExtractDiskCallback* c) {
        *(int*)(((nint)c) + 8) = *(int*)(((nint)c) + 8) + -1;

        uint u = (uint)*(int*)(((nint)c) + 8);

        if (u != 0) {
            return u;
        }

        SB7zReaderExtractDiskCallback_Destruct(c);
        delete(c);

        return 0;
    }

    /// <summary>
    /// Passes the fixed property id 6 to IsArchiveItemProp and returns its result unchanged.
    /// </summary>
    internal unsafe static int IsArchiveItemFolder(IInArchive* archive, uint index, bool* result) {
        int p = IsArchiveItemProp(archive, index, 6, result);

        return p;
    }

    /// <summary>
    /// c is reinterpreted as an eastl.ci* at the same address and passed to aap; nothing else
    /// happens.
    /// </summary>
    internal unsafe static void tc(eastl.cf* c) {
        aap((eastl.ci*)c);
    }

    /// <summary>
    /// Both extract progress hooks ignore their arguments and return 0, so reported totals and
    /// completion values are not stored anywhere in c.
    /// </summary>
    internal unsafe static int SB7zReaderExtractDiskCallback_SetTotal(SBTools.SB7zReaderExtractDiskCallback* c, ulong _uqSize) {
        return 0;
    }

    internal unsafe static int SB7zReaderExtractDiskCallback_SetCompleted(SBTools.SB7zReaderExtractDiskCallback* c, ulong* _puqCompleteValue) {
        return 0;
    }

    /// <summary>
    /// Prepares the string at +40 and hands it to UString_SetCapacity with 3. CFileInfo_Destruct
    /// releases the same buffer.
    /// </summary>
    internal unsafe static NWindows.NFile.NFind.CFileInfo* CFileInfo_Construct(NWindows.NFile.NFind.CFileInfo* c) {
        UString* p = (UString*)(((nint)c) + 40);
        
        *(int*)p = 0;
        *(int*)(((nint)p) + 4) = 0;
        *(int*)(((nint)p) + 8) = 0;
        
        UString_SetCapacity(p, 3);

        return c;
    }

    internal unsafe static void CFileInfo_Destruct(NWindows.NFile.NFind.CFileInfo* c) {
        // Only the buffer whose pointer sits at +40 is released, through free. The pointer itself
        // and the other fields of c are left as they were.
        free((void*)*(int*)(((nint)c) + 40));
    }

    internal unsafe static int SB7zReaderExtractDiskCallback_PrepareOperation(SBTools.SB7zReaderExtractDiskCallback* c, int _lAskExtractMode) {
        ((sbyte*)c)[108] = 0;

        // Byte 108 is cleared on entry and set to 1 only when the mode is 0. Example: mode 0
        // leaves 1, and mode 1 or 2 leaves 0. The method returns 0 for every mode.
        if (_lAskExtractMode == 0) {
            ((sbyte*)c)[108] = 1;
        }

        return 0;
    }

    internal unsafe static UString* UString_Construct(UString* c, ushort* chars) {
        *(int*)c = 0;
        *(int*)(((nint)c) + 4) = 0;
        *(int*)(((nint)c) + 8) = 0;

        // i ends as the number of units before the first zero, so chars must be non-null and
        // zero-terminated. Example: "abc" gives 3. An empty string gives 0 because the first unit
        // is tested before the loop is entered.
        int i = 0;

        if (((ushort*)chars)[0] != 0) {
            do {
                i = i + 1;
            } while (chars[i] != 0);
        }

        // The capacity asked for is i. The copy loop then writes i units plus the terminator, for
        // example four units for "abc".
        UString_SetCapacity(c, i);

        ushort* p = (ushort*)chars;
        // The destination pointer is read only after UString_SetCapacity, which may have put a new
        // buffer at offset 0 of c.
        ushort* d = (ushort*)*(int*)c;

        ushort v;
        ushort r;
        do {
            v = *p;

            *d = v;
            r = v;
            
            d += 1;
            p += 1;
        } while (r != 0);

        *(int*)(((nint)c) + 4) = i;

        return c;
    }

    internal unsafe static void UString_Destruct(UString* c) {
        // Only the buffer at offset 0 is released, through free. The length at +4 and capacity at
        // +8 keep their old values.
        free((void*)*(int*)c);
    }

    /// <summary>
    /// The returned pointer is the buffer at offset 0 as it stands now. A later UString_SetCapacity
    /// can replace that buffer, so the pointer is not kept up to date.
    /// </summary>
    internal unsafe static ushort* UString_GetChars(UString* c) {
        return (ushort*)*(int*)c;
    }

    internal unsafe static int UString_ReverseFind(UString* c, ushort v) {
        // An empty string returns -1 before any pointer is formed, so begin is never read when the
        // length is 0.
        int size = *(int*)(((nint)c) + 4);
        if (size == 0) {
            return -1;
        }
        
        ushort* begin = (ushort*)*(int*)c;
        // The scan starts at the last unit, size * 2 - 2 bytes past begin, and moves toward the
        // front; the terminator is never examined.
        ushort* ptr = (ushort*)(((nint)begin) + (nint)(size * 2) - 2);

        if (*ptr != v) {
            do {
                if (ptr == begin) {
                    return -1;
                }
                ptr -= 1;
            } while (*ptr != v);
        }

        // The byte distance is halved to give a unit index. Example with "abca": v = 'a' matches
        // at once and gives 3. v = 'b' steps from 3 to 2 to 1 and gives 1. v = 'z' reaches begin
        // without a match and gives -1.
        return (int)(((nint)ptr) - ((nint)begin)) >> 1;
    }

    /// <summary>
    /// tu and tv do the same thing: each returns the pointer stored at offset 0 of c and leaves c
    /// unchanged.
    /// </summary>
    internal unsafe static IInArchive* tu(cg* c) {
        return (IInArchive*)*(int*)c;
    }

    internal unsafe static IInArchive* tv(cg* c) {
        return (IInArchive*)*(int*)c;
    }

    /// <summary>
    /// Unlike tu, this returns the stored pointer and zeroes the slot. Afterwards c no longer
    /// refers to the object, and any later read of c sees null.
    /// </summary>
    internal unsafe static ISequentialOutStream* tz(ch* c) {
        int p = *(int*)c;

        *(int*)c = 0;

        return (ISequentialOutStream*)p;
    }

    /// <summary>
    /// Makes room for n more units. Example: sz = 100 and length 90 give diff = 9; n = 20 then
    /// gives a step of 50 (half of sz), and UString_SetCapacity gets 150.
    /// </summary>
    internal unsafe static void UString_GrowLength(UString* c, int n) {
        // Uses length at +4 and capacity at +8. diff is the room left after one unit is kept for
        // the terminator, and growth happens only when n exceeds it. Example: sz = 20 and length
        // 10 give diff 9, so n = 9 changes nothing and n = 10 grows the buffer.
        int sz = *(int*)(((nint)c) + 8);
        int diff = sz - *(int*)(((nint)c) + 4) - 1;

        if (n > diff) {
            int x;
            // The step before adjustment depends only on sz: half of sz above 64, 16 for 9 to 64,
            // and 4 for 8 or less. Example: sz = 40 gives 16, sz = 65 gives 32, and sz = 8 gives
            // 4.
            if (sz > 64) {
                x = (int)((uint)sz >> 1);
            } else {
                int y;
                if (sz <= 8) {
                    y = 4;
                } else {
                    y = 16;
                }
                
                x = y;
            }

            int r = x;

            // If the step is still too small, it is raised to the shortfall. Example: sz = 8,
            // length 7, diff = 0, n = 10 gives r = 10 and UString_SetCapacity gets 18.
            if (r + diff < n) {
                r = n - diff;
            }

            // The new capacity is the old capacity plus the step, so it never drops below sz.
            // Example: sz = 40, length 30, n = 12 gives diff 9, a step of 16, and a capacity of
            // 56.
            UString_SetCapacity(c, sz + r);
        }
    }

    internal unsafe static uint SB7zReaderOpenCallback_AddRef(SBTools.SB7zReaderOpenCallback* c) {
        *(int*)(((nint)c) + 8) = *(int*)(((nint)c) + 8) + 1;

        return (uint)*(int*)(((nint)c) + 8);
    }

    /// <summary>
    /// Same count rule as SB7zReaderExtractDiskCallback_Release, but with no teardown step before
    /// delete.
    /// </summary>
    internal unsafe static uint SB7zReaderOpenCallback_Release(SBTools.SB7zReaderOpenCallback* c) {
        *(int*)(((nint)c) + 8) = *(int*)(((nint)c) + 8) + -1;

        uint r = (uint)*(int*)(((nint)c) + 8);

        if (r != 0) {
            return r;
        }

        delete(c);

        return 0;
    }

    /// <summary>
    /// Both open progress hooks ignore the counts they receive and return 0.
    /// </summary>
    internal unsafe static int SB7zReaderOpenCallback_SetTotal(SBTools.SB7zReaderOpenCallback* c, ulong* files, ulong* bytes) {
        return 0;
    }

    internal unsafe static int SB7zReaderOpenCallback_SetCompleted(SBTools.SB7zReaderOpenCallback* c, ulong* files, ulong* bytes) {
        return 0;
    }

    /// <summary>
    /// Always returns the fixed code -2147467260 and never writes through password, so no text is
    /// passed back from this object.
    /// </summary>
    internal unsafe static int SB7zReaderOpenCallback_CryptoGetTextPassword(SBTools.SB7zReaderOpenCallback* c, ushort** password) {
        return -2147467260;
    }

    internal unsafe static uint CInFileStream_AddRef(CInFileStream* c) {
        *(int*)(((nint)c) + 8) = *(int*)(((nint)c) + 8) + 1;

        return (uint)*(int*)(((nint)c) + 8);
    }

    /// <summary>
    /// Thread data sits at +12 in a reader thread and at +8 in a writer thread. Both getters return
    /// the stored value as it is, null included.
    /// </summary>
    internal unsafe static SBTools.SB7zReaderThreadData* SB7zReaderThread_GetThreadData(SBTools.SB7zReaderThread* c) {
        return (SBTools.SB7zReaderThreadData*)*(int*)(((nint)c) + 12);
    }

    internal unsafe static SBTools.SB7zWriterThreadData* SB7zWriterThread_GetThreadData(SBTools.SB7zWriterThread* c) {
        return (SBTools.SB7zWriterThreadData*)*(int*)(((nint)c) + 8);
    }

    internal unsafe static uint SB7zWriterUpdateCallback_AddRef(SBTools.SB7zWriterUpdateCallback* c) {
        *(int*)(((nint)c) + 8) = *(int*)(((nint)c) + 8) + 1;

        return (uint)*(int*)(((nint)c) + 8);
    }

    /// <summary>
    /// Same count rule as SB7zReaderExtractDiskCallback_Release. SB7zWriterUpdateCallback_Destruct
    /// runs before delete while c is still valid.
    /// </summary>
    internal unsafe static uint SB7zWriterUpdateCallback_Release(SBTools.SB7zWriterUpdateCallback* c) {
        *(int*)(((nint)c) + 8) = *(int*)(((nint)c) + 8) + -1;

        uint r = (uint)*(int*)(((nint)c) + 8);

        if (r != 0) {
            return r;
        }

        SB7zWriterUpdateCallback_Destruct(c);
        delete(c);

        return 0;
    }

    /// <summary>
    /// vz, wa and ws each pass c to abk as a CBaseRecordVector* with no offset added. Each of their
    /// types must therefore begin with that vector at offset 0.
    /// </summary>
    internal unsafe static void vz(cz* c) {
        abk((CBaseRecordVector*)c);
    }

    internal unsafe static void wa(da* c) {
        abk((CBaseRecordVector*)c);
    }

    internal unsafe static void SB7zWriterUpdateCallback_Init(SBTools.SB7zWriterUpdateCallback* c, eastl.SB7zArchiveContentEntryPtrVector* _aContent, SBTools.SBArchiveProgressCallback* _pCallback) {
        // The entry vector is assigned into +12 with SB7zArchiveContentEntryPtrVector_Assign. The
        // done flag at +124 is then cleared; SB7zWriterUpdateCallback_SetOperationResult sets it
        // to 1.
        SB7zArchiveContentEntryPtrVector_Assign((eastl.SB7zArchiveContentEntryPtrVector*)(((nint)c) + 12), (eastl.SB7zArchiveContentEntryPtrVector*)_aContent);

        *(sbyte*)(((nint)c) + 124) = 0;

        *(int*)(((nint)c) + 28) = (int)_pCallback;

        // The progress callback is stored at +28 as given, with no count taken on it. abm is then
        // called on the record vectors at +84 and +104, after the other fields are set.
        abm((CBaseRecordVector*)(((nint)c) + 84));
        abm((CBaseRecordVector*)(((nint)c) + 104));
    }

    /// <summary>
    /// The update progress hooks return 0 and do not read or store the values passed in.
    /// </summary>
    internal unsafe static int SB7zWriterUpdateCallback_SetTotal(SBTools.SB7zWriterUpdateCallback* c, ulong size) {
        return 0;
    }

    internal unsafe static int SB7zWriterUpdateCallback_SetCompleted(SBTools.SB7zWriterUpdateCallback* c, ulong* completeValue) {
        return 0;
    }

    /// <summary>
    /// Returns the fixed code -2147467263 and leaves enumerator unwritten, so the caller gets no
    /// enumerator from this object.
    /// </summary>
    internal unsafe static int SB7zWriterUpdateCallback_EnumProperties(SBTools.SB7zWriterUpdateCallback* c, IEnumSTATPROPSTG** enumerator) {
        return -2147467263;
    }

    /// <summary>
    /// Gives the same answer for every index: new data 1, new properties 1, and index -1. Writing
    /// -1 through an int view makes indexInArchive read as uint.MaxValue. Each output is written
    /// only when its pointer is non-null, so a caller may pass null for any of them.
    /// </summary>
    internal unsafe static int SB7zWriterUpdateCallback_GetUpdateItemInfo(SBTools.SB7zWriterUpdateCallback* c, uint index, int* newData, int* newProperties, uint* indexInArchive) {
        if (newData != null) {
            *newData = 1;
        }

        if (newProperties != null) {
            *newProperties = 1;
        }

        if (indexInArchive != null) {
            *(int*)indexInArchive = -1;
        }

        return 0;
    }
    
    /// <summary>
    /// Sets the flag at +124 to 1 whatever operationResult holds. The value of operationResult is
    /// not stored, and the method returns 0.
    /// </summary>
    internal unsafe static int SB7zWriterUpdateCallback_SetOperationResult(SBTools.SB7zWriterUpdateCallback* c, int operationResult) {
        *(sbyte*)(((nint)c) + 124) = 1;

        return 0;
    }

    internal unsafe static void ws(bk* c) {
        abk((CBaseRecordVector*)c);
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void GCRoot_Destruct(GCRoot* c) {
        // The int at offset 0 holds the handle value. After Free it is set to 0, so the old value
        // is not left behind.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        gCHandle.Free();
        *(int*)c = 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool xi() {
        // The result is false only when __native_dllmain_reason is 0 or 1 and
        // __native_vcclrit_reason is uint.MaxValue. Example: a dllmain reason of 1 with vcclrit at
        // uint.MaxValue gives false. A dllmain reason of 2, or vcclrit at 0, gives true.
        if (__native_dllmain_reason == uint.MaxValue) {
            return true;
        }

        if (__native_vcclrit_reason != uint.MaxValue) {
            return true;
        }

        if (__native_dllmain_reason != 1 && __native_dllmain_reason != 0) {
            return true;
        }

        return false;
    }

    internal unsafe static int xj(void* cookie) {
        // Boxes int.MaxValue, passes it to GC.KeepAlive, and returns 0 whatever cookie holds.
        System.GC.KeepAlive(int.MaxValue);

        return 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool xm() {
        // True when xk() holds while py is false. It is also true when xl() holds while qa is
        // false and __native_startup_state is 0. The second group is evaluated only when the first
        // is false.
        if ((xk() && !py) || (xl() && !qa && __native_startup_state == 0)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// xo through xu each reset one static to zero: pq, pg, pl, pt, po, pw and pj in that order.
    /// Calling xp reopens the one-shot latch used by LanguageSupport_DomainUnload.
    /// </summary>
    internal static void xo() {
        pq = 0;
    }

    internal static void xp() {
        pg = 0;
    }

    internal static void xq() {
        pl = false;
    }

    internal static void xr() {
        pt = (CrtImplementationDetails.Progress.State)0;
    }

    internal static void xs() {
        po = (CrtImplementationDetails.Progress.State)0;
    }

    internal static void xt() {
        pw = (CrtImplementationDetails.Progress.State)0;
    }

    internal static void xu() {
        pj = (CrtImplementationDetails.Progress.State)0;
    }

    internal unsafe static void LanguageSupport_InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* c) {
        // The message is stored before xn runs. LanguageSupport_Initialize reports the root
        // string's current target when it catches a failure, so a failure at this point reports
        // this text.
        GCRootString_Assign((GCRootString*)c, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        xn();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void LanguageSupport_InitializeUninitializer(CrtImplementationDetails.LanguageSupport* c) {
        GCRootString_Assign((GCRootString*)c, "The C++ module failed to load during registration for the unload events.\n");
        // LanguageSupport_DomainUnload is wrapped in an EventHandler and passed to abw only after
        // the message is set. A failure in this step therefore reports the registration text.
        abw(new System.EventHandler(LanguageSupport_DomainUnload));
    }

    internal static void yc() {
        _app_exit_callback();
    }

    internal unsafe static int yd(void* cookie) {
        // _exit_callback runs first, then py is cleared. Only when qe is set are _cexit called,
        // __native_startup_state reset to 0 and qe cleared, so a second call skips _cexit. qa is
        // cleared on every call, and 0 is returned.
        _exit_callback();

        py = false;

        if (qe) {
            _cexit();
            __native_startup_state = (__enative_startup_state)0;
            qe = false;
        }

        qa = false;

        return 0;
    }

    /// <summary>
    /// Handler for the unload events registered in LanguageSupport_InitializeUninitializer. It runs
    /// only when pq is non-zero. Interlocked.Exchange on pg makes pg a one-shot latch, so only the
    /// first caller goes on, however many events arrive. xp resets the latch.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void LanguageSupport_DomainUnload(object source, EventArgs arguments) {
        if (pq != 0 && System.Threading.Interlocked.Exchange(ref pg, 1) == 0) {
            // flag records whether this call took qb down to zero. _app_exit_callback runs either
            // way, and ye runs only for the call that reached zero.
            bool flag = System.Threading.Interlocked.Decrement(ref qb) == 0;

            _app_exit_callback();

            if (flag) {
                ye();
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal unsafe static void LanguageSupport_Cleanup(CrtImplementationDetails.LanguageSupport* c, Exception innerException) {
        try {
            // qb is decremented first, then yc runs, and ye is called only if the decrement
            // reached zero. An exception from any of these steps goes to abv together with
            // innerException, the failure that led here. A throw that is not an Exception passes
            // null in its place.
            bool flag = System.Threading.Interlocked.Decrement(ref qb) == 0;

            yc();

            if (flag) {
                ye();
            }

            return;
        } catch (Exception ex) {
            abv(innerException, ex);
        } catch {
            abv(innerException, null);
        }
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void LanguageSupport_Initialize(CrtImplementationDetails.LanguageSupport* c) {
        bool flag = false;
        // The empty try with the increment in its finally, inside a constrained region, keeps an
        // asynchronous abort from separating the qb increment from setting flag. flag therefore
        // matches whether qb was raised.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            GCRootString_Assign((GCRootString*)c, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
            }
            finally {
                System.Threading.Interlocked.Increment(ref qb);
                flag = true;
            }

            // yb(c) is reached only after the increment. On a normal return, qb is left raised and
            // nothing in this method lowers it.
            yb(c);

            return;
        } catch (Exception ex) {
            // flag tells whether qb was raised. Only then does LanguageSupport_Cleanup undo it, so
            // the count never drops below what this call added.
            if (flag) {
                LanguageSupport_Cleanup(c, ex);
            }

            // The text reported is the root string's current target. If a later step assigned its
            // own message before failing, that message is passed to abt instead of the first one.
            abt(GCRootString_GetTarget((GCRootString*)c), ex);
        } catch {
            if (flag) {
                LanguageSupport_Cleanup(c, null);
            }

            abt(GCRootString_GetTarget((GCRootString*)c), null);
        }
    }

    /// <summary>
    /// LanguageSupport keeps its GCRootString at offset 0. Construct and Destruct only forward to
    /// the GCRootString methods at that address.
    /// </summary>
    internal unsafe static CrtImplementationDetails.LanguageSupport* LanguageSupport_Construct(CrtImplementationDetails.LanguageSupport* c) {
        GCRootString_Construct((GCRootString*)c);

        return c;
    }

    internal unsafe static void LanguageSupport_Destruct(CrtImplementationDetails.LanguageSupport* c) {
        GCRootString_Destruct((GCRootString*)c);
    }

    /// <summary>
    /// Allocates a handle with a null target. GCRootString_Assign sets the target later,
    /// GCRootString_GetTarget reads it, and GCRootString_Destruct frees it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static GCRootString* GCRootString_Construct(GCRootString* c) {
        System.IntPtr intPtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)c = (int)intPtr.ToPointer();

        return c;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void GCRootString_Destruct(GCRootString* c) {
        // Frees the handle made by GCRootString_Construct and zeroes the slot. GCRootString_Assign
        // and GCRootString_GetTarget rebuild the handle from that stored value, so they must not
        // run after this.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        gCHandle.Free();
        *(int*)c = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static GCRootString* GCRootString_Assign(GCRootString* c, string t) {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        // Only the handle's target changes. The handle value stored in c stays the same, so
        // repeated assigns allocate nothing new.
        gCHandle.Target = t;

        return c;
    }

    internal unsafe static string GCRootString_GetTarget(GCRootString* c) {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        // The cast returns null for a null target. GCRootString_Assign only ever stores strings,
        // so any target set through it casts cleanly.
        return (string)gCHandle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static System.ValueType yp() {
        // Returns the GCHandle rebuilt from ql, boxed as a ValueType, or null when ql is null.
        if (ql != null) {
            System.IntPtr p = (nint)ql;
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(p);
        }
        return null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool yt() {
        // True exactly when yr() returns a non-null value.
        if (yr() != null) {
            return true;
        }

        return false;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void yu() {
        // When yt() is false, ql is cleared, a fresh object is passed to yq, and qm restarts at 0.
        // qm is then raised on every call. Example: a first call that finds yt() false leaves qm
        // at 1, and two more calls while yt() stays true leave it at 3.
        if (!yt()) {
            object owner = new object();
            ql = null;
            yq(owner);
            qm = 0;
        }

        qm = qm + 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool yv() {
        // Raises qm through yu and then reports whether yr() now returns non-null. The _initatexit
        // methods use this to decide whether to allocate their lists.
        yu();
        return yt();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void yw() {
        // Undoes one yu. Example: at qm = 1, this brings it to 0 and calls ys; at qm = 3, it
        // leaves 2 and does nothing else.
        qm = qm - 1;
        if (qm == 0) {
            ys();
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static int _initatexit_m() {
        int result = 0;
        // The list is set up only when yv() reports true. The 128 bytes from AllocHGlobal hold 32
        // entries of 4 bytes each, and begin and end start equal, which is an empty list. The
        // result is 1 when the list is set up and 0 otherwise.
        if (yv()) {
            System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);

            __onexitbegin_m = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32;
            result = 1;
        }

        return result;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain() {
        // The app-domain list is set up the same way, but 1 is returned even when yv() is false
        // and nothing is allocated.
        if (yv()) {
            System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }

        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle yx() {
        // Returns the ModuleHandle of the module that defines CrtImplementationDetails.ThisModule.
        // yy resolves tokens against this module.
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static delegate*<void*> yy(delegate*<void*> methodToken) {
        // The incoming function-pointer value is treated as a metadata token and cast to int. It
        // is resolved to a method handle within the module from yx, and that method's function
        // pointer is returned as a delegate*<void*>.
        return (delegate*<void*>)(((System.IntPtr)yx().ResolveMethodHandle((int)methodToken).GetFunctionPointer())).ToPointer();
    }
}
