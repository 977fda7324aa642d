// Stand-in: opaque declarations of the outside native types that SBTools/src/Module1.cs points
// at (EASTL containers, 7-Zip classes and interfaces, Windows, COM and C runtime types, and the
// C++/CLI start-up support). The real types live in native libraries that are not part of this
// project. Module1.cs only keeps pointers to them, so each one is an empty struct (or an empty
// enum) whose layout is never read from managed code.

#pragma warning disable IDE1006

#region EASTL

namespace eastl
{
    internal struct allocator { }
    internal struct SB7zReaderContentPtrVector { }
    internal struct SB7zArchiveContentEntryPtrVector { }
    internal struct cf { }
    internal struct ci { }
    internal struct j { }
    internal struct @string { }
    internal struct wstring { }
    internal struct w { }
}

#endregion

#region 7-Zip

namespace NWindows
{
    namespace NCOM
    {
        internal struct CPropVariant { }
    }

    namespace NDLL
    {
        internal struct CLibrary { }
    }

    namespace NFile
    {
        namespace NFind
        {
            internal struct CFileInfo { }
        }

        namespace NIO
        {
            internal struct CFileBase { }
            internal struct COutFile { }
        }
    }
}

internal struct CBaseRecordVector { }
internal struct CInFileStream { }
internal struct COutFileStream { }
internal struct IInArchive { }
internal struct ISequentialOutStream { }
internal struct UString { }
internal struct y { }
internal struct bk { }
internal struct cg { }
internal struct ch { }
internal struct cz { }
internal struct da { }

#endregion

#region Windows, COM and C runtime

internal struct _EXCEPTION_POINTERS { }
internal struct _FILETIME { }
internal struct _GUID { }
internal struct _WIN32_FIND_DATAW { }
internal struct IEnumSTATPROPSTG { }
internal struct tagPROPVARIANT { }
internal struct GCRoot { }
internal struct GCRootString { }

internal enum __enative_startup_state { }

namespace CrtImplementationDetails
{
    internal struct LanguageSupport { }

    internal class ThisModule { }

    internal struct Progress
    {
        internal enum State { }
    }
}

#endregion
