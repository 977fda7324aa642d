using System;

namespace SBTools
{
    #region Native classes

    /// <summary>
    /// Opaque declarations of SBTools' own native classes. Module1.cs keeps pointers to them and
    /// reads their fields by offset, so none of them declares a layout here.
    /// </summary>
    internal struct SB7zArchiveContentEntry { }
    internal struct SB7zArchiveReader { }
    internal struct SB7zManager { }
    internal struct SB7zReaderContent { }
    internal struct SB7zReaderExtractDiskCallback { }
    internal struct SB7zReaderOpenCallback { }
    internal struct SB7zReaderThreadData { }
    internal struct SB7zWriterThread { }
    internal struct SB7zWriterThreadData { }
    internal struct SB7zWriterUpdateCallback { }
    internal struct SBArchiveProgressCallback { }

    internal struct SB7zReaderThread
    {
        internal enum eTaskType { }
    }

    /// <summary>
    /// The reader's native half. EventHelper waits on the reader thread from managed code.
    /// </summary>
    internal struct SB7zArchiveReaderManagedImpl
    {
        internal class EventHelper
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
            public extern unsafe EventHelper(SB7zArchiveReaderManagedImpl* _impl);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
            public extern unsafe WRESULT RunThread(SB7zReaderThread* _thread);
        }
    }

    /// <summary>
    /// The writer's native half. EventHelper runs the writer thread until the archive is made.
    /// </summary>
    internal struct SB7zArchiveWriterManagedImpl
    {
        internal class EventHelper
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
            public extern unsafe EventHelper(SB7zArchiveWriterManagedImpl* _impl);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
            public extern unsafe WRESULT CreateArchive(SB7zWriterThread* _thread);
        }
    }

    #endregion

    #region Native enums

    /// <summary>
    /// Native result code: 0 is success, negative values are errors.
    /// </summary>
    internal enum WRESULT { }

    internal enum e7zFileStreamType { }

    #endregion
}

/// <summary>
/// The counted base of SBTools' native objects; the count is at +4. The Ptr slots below each
/// hold one such object.
/// </summary>
internal struct SBRefCounter { }
internal struct SB7zReaderContentPtr { }
internal struct SB7zArchiveContentEntryPtr { }
