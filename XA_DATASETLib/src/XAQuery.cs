/*
 * Declares the managed COM interop view of the XAQuery object. The coclass interface combines the
 * query methods with the two events, and the delegates fix how each event's string arguments are
 * marshaled as BSTRs.
 */
namespace XA_DATASETLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of XAQuery: the query methods of IXAQuery and its two events.
    /// </summary>
    [ComImport, Guid("255B43AE-B290-4435-9BA7-37FCAAD04D77"), CoClass(typeof(XAQueryClass))]
    public interface XAQuery : IXAQuery, _IXAQueryEvents_Event
    {
    }

    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IXAQueryEvents_Event
    {
        event _IXAQueryEvents_ReceiveDataEventHandler ReceiveData;
        event _IXAQueryEvents_ReceiveMessageEventHandler ReceiveMessage;
    }

    [ComVisible(false)]
    public delegate void _IXAQueryEvents_ReceiveDataEventHandler([MarshalAs(UnmanagedType.BStr)] string szTrCode);

    /// <summary>
    /// ReceiveMessage carries a system-error flag, a message code given as a string, and the
    /// message text.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IXAQueryEvents_ReceiveMessageEventHandler(bool bIsSystemError, [MarshalAs(UnmanagedType.BStr)] string nMessageCode, [MarshalAs(UnmanagedType.BStr)] string szMessage);
}
