namespace XA_SESSIONLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum XA_SERVER_TYPE {
        
        XA_NOSELECTED_SERVER = -1,
        
        XA_REAL_SERVER = 0,
        
        XA_SIMUL_SERVER = 1,
    }
    
    public enum XA_MESSAGE_ID {
        
        XA_FAILED = -1,
        
        XA_SUCCESS = 0,
    }
    
    /// <summary>
    /// There is one instance per subscribed handler, and only one of the three delegates is set on
    /// it. The other two events still reach this sink and are dropped by the null checks.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IXASessionEvents_SinkHelper : _IXASessionEvents {
        
        public _IXASessionEvents_LoginEventHandler m_LoginDelegate;
        
        public _IXASessionEvents_LogoutEventHandler m_LogoutDelegate;
        
        public _IXASessionEvents_DisconnectEventHandler m_DisconnectDelegate;
        
        /// <summary>
        /// This is the cookie returned by Advise; Unadvise needs it to detach this exact sink and
        /// no other.
        /// </summary>
        public int m_dwCookie;
        
        internal _IXASessionEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_LoginDelegate = null;
            this.m_LogoutDelegate = null;
            this.m_DisconnectDelegate = null;
        }
        
        public void Login(string szCode, string szMsg) {
            if ((this.m_LoginDelegate != null)) {
                this.m_LoginDelegate(szCode, szMsg);
            }
        }
        
        public void Logout() {
            if ((this.m_LogoutDelegate != null)) {
                this.m_LogoutDelegate();
            }
        }
        
        public void Disconnect() {
            if ((this.m_DisconnectDelegate != null)) {
                this.m_DisconnectDelegate();
            }
        }
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("8C0F4618-3BAB-4F19-A59B-A32E08EA711F")]
    public interface IXASession {

        [DispId(1)]
[MethodImpl(MethodImplOptions.InternalCall)]
bool IsLoadAPI();

        [DispId(2)]
[MethodImpl(MethodImplOptions.InternalCall)]
bool ConnectServer([MarshalAs(UnmanagedType.BStr)] string szServerIP, int nServerPort);

        [DispId(3)]
[MethodImpl(MethodImplOptions.InternalCall)]
void DisconnectServer();

        [DispId(4)]
[MethodImpl(MethodImplOptions.InternalCall)]
bool IsConnected();

        [DispId(5)]
[MethodImpl(MethodImplOptions.InternalCall)]
bool Login([MarshalAs(UnmanagedType.BStr)] string szID, [MarshalAs(UnmanagedType.BStr)] string szPwd, [MarshalAs(UnmanagedType.BStr)] string szCertPwd, int nServerType, bool bShowCertErrDlg);

        [DispId(7)]
[MethodImpl(MethodImplOptions.InternalCall)]
bool Logout();

        [DispId(10)]
[MethodImpl(MethodImplOptions.InternalCall)]
int GetLastError();

        [DispId(11)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetErrorMessage(int nErrorCode);

        [DispId(12)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetCommMedia();

        [DispId(13)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetETKMedia();

        [DispId(14)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetClientIP();

        [DispId(15)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetServerName();

        [DispId(16)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetAccountList(int nIndex);

        [DispId(17)]
[MethodImpl(MethodImplOptions.InternalCall)]
int GetAccountListCount();

        [DispId(18)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetAccountName([MarshalAs(UnmanagedType.BStr)] string szAcc);

        [DispId(19)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetAcctDetailName([MarshalAs(UnmanagedType.BStr)] string szAcc);

        [DispId(20)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetAcctNickname([MarshalAs(UnmanagedType.BStr)] string szAcc);

        [DispId(21)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
string GetPath();

        [DispId(22)]
[MethodImpl(MethodImplOptions.InternalCall)]
void SetPath([In()] [MarshalAs(UnmanagedType.BStr)] string szPath);

        [DispId(23)]
[MethodImpl(MethodImplOptions.InternalCall)]
bool SetMode([In()] [MarshalAs(UnmanagedType.BStr)] string szMode, [MarshalAs(UnmanagedType.BStr)] string szValue);
    }
    
#if !XINGAPI_STANDIN
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7FEF321C-6BFD-413C-AA80-541A275434A1")]
    [ComSourceInterfaces("XA_SESSIONLib._IXASessionEvents\0\0")]
    [ComImport()]
    public class XASessionClass : IXASession, XASession, _IXASessionEvents_Event {

[DispId(1)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern bool IsLoadAPI();

[DispId(2)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern bool ConnectServer([MarshalAs(UnmanagedType.BStr)] string szServerIP, int nServerPort);

[DispId(3)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void DisconnectServer();

[DispId(4)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern bool IsConnected();

[DispId(5)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern bool Login([MarshalAs(UnmanagedType.BStr)] string szID, [MarshalAs(UnmanagedType.BStr)] string szPwd, [MarshalAs(UnmanagedType.BStr)] string szCertPwd, int nServerType, bool bShowCertErrDlg);

[DispId(7)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern bool Logout();

[DispId(10)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern int GetLastError();

[DispId(11)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetErrorMessage(int nErrorCode);

[DispId(12)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetCommMedia();

[DispId(13)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetETKMedia();

[DispId(14)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetClientIP();

[DispId(15)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetServerName();

[DispId(16)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetAccountList(int nIndex);

[DispId(17)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern int GetAccountListCount();

[DispId(18)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetAccountName([MarshalAs(UnmanagedType.BStr)] string szAcc);

[DispId(19)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetAcctDetailName([MarshalAs(UnmanagedType.BStr)] string szAcc);

[DispId(20)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetAcctNickname([MarshalAs(UnmanagedType.BStr)] string szAcc);

[DispId(21)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.BStr)]
public virtual extern string GetPath();

[DispId(22)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetPath([In()] [MarshalAs(UnmanagedType.BStr)] string szPath);

[DispId(23)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern bool SetMode([In()] [MarshalAs(UnmanagedType.BStr)] string szMode, [MarshalAs(UnmanagedType.BStr)] string szValue);
    }
#endif
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("6D45238D-A5EB-4413-907A-9EA14D046FE5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IXASessionEvents {
        [DispId(1)]
[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
void Login([MarshalAs(UnmanagedType.BStr)] string szCode, [MarshalAs(UnmanagedType.BStr)] string szMsg);

        [DispId(2)]
[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
void Logout();

        [DispId(3)]
[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
void Disconnect();
    }

    [ComVisible(false)]
    public delegate void _IXASessionEvents_LoginEventHandler([MarshalAs(UnmanagedType.BStr)] string szCode, [MarshalAs(UnmanagedType.BStr)] string szMsg);

    [ComVisible(false)]
    public delegate void _IXASessionEvents_LogoutEventHandler();

    [ComVisible(false)]
    public delegate void _IXASessionEvents_DisconnectEventHandler();

    [ComImport()]
    [Guid("8C0F4618-3BAB-4F19-A59B-A32E08EA711F")]
    [CoClass(typeof(XASessionClass))]
    public interface XASession : IXASession, _IXASessionEvents_Event {
    }

    [ComEventInterface(typeof(_IXASessionEvents), typeof(_IXASessionEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IXASessionEvents_Event {
        event _IXASessionEvents_LoginEventHandler Login;
        event _IXASessionEvents_LogoutEventHandler Logout;
        event _IXASessionEvents_DisconnectEventHandler Disconnect;
    }

    internal sealed partial class _IXASessionEvents_EventProvider {

        event _IXASessionEvents_LoginEventHandler _IXASessionEvents_Event.Login { add { add_Login(value); } remove { remove_Login(value); } }

        event _IXASessionEvents_LogoutEventHandler _IXASessionEvents_Event.Logout { add { add_Logout(value); } remove { remove_Logout(value); } }

        event _IXASessionEvents_DisconnectEventHandler _IXASessionEvents_Event.Disconnect { add { add_Disconnect(value); } remove { remove_Disconnect(value); } }
    }

    internal sealed partial class _IXASessionEvents_EventProvider : _IXASessionEvents_Event, IDisposable {
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            Guid tempGuid;
            tempGuid = new System.Guid(new byte[] {
                        141,
                        35,
                        69,
                        109,
                        235,
                        165,
                        19,
                        68,
                        144,
                        122,
                        158,
                        161,
                        77,
                        4,
                        111,
                        229});
            // Init runs only while m_ConnectionPoint is null, and it also replaces the sink list
            // with a new empty one.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tempGuid, out tempConnectionPoint);
            this.m_ConnectionPoint = tempConnectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_Login(_IXASessionEvents_LoginEventHandler handler) {
            _IXASessionEvents_SinkHelper helper;
            int cookie;
            // The lock is the provider itself, so adds and removes for all three events are
            // serialized over the shared list and connection point.
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Each handler gets its own sink and its own Advise call. Three subscribed
                // handlers therefore mean three separate callbacks from the server for one event.
                helper = new _IXASessionEvents_SinkHelper();
                cookie = 0;
                // Advise runs before the delegate is assigned. An event arriving in that gap finds
                // a null delegate, and the sink's null check drops it. If Advise throws, the
                // helper is never listed and the finally block still releases the lock.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_LoginDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_Login(_IXASessionEvents_LoginEventHandler handler) {
            int index;
            int cnt;
            _IXASessionEvents_SinkHelper helper;
            System.Threading.Monitor.Enter(this);
            try {
                // The list is null before the first add and after the last remove, and removing in
                // either state does nothing.
                if ((this.m_aEventSinkHelpers != null)) {
                    cnt = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((index < cnt)) {
                        do {
                            helper = ((_IXASessionEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Delegate Equals compares target and method, so a new delegate over
                            // the same method matches an earlier subscription. Only the first
                            // match is removed, so a handler added twice needs two removes.
                            if (((helper.m_LoginDelegate != null) 
                                        && helper.m_LoginDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // cnt is the count taken before RemoveAt, so this branch runs only
                                // when the last remaining sink is removed. The connection point is
                                // then released and both fields are nulled, so the next add runs
                                // Init again with a fresh lookup.
                                if ((cnt == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Follows the same rules as add_Login: one sink and one Advise call per handler, with lazy
        /// Init.
        /// </summary>
        public void add_Logout(_IXASessionEvents_LogoutEventHandler handler) {
            _IXASessionEvents_SinkHelper helper;
            int cookie;
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _IXASessionEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_LogoutDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Follows the same rules as remove_Login: the first match is removed, and the last removal
        /// releases the connection point.
        /// </summary>
        public void remove_Logout(_IXASessionEvents_LogoutEventHandler handler) {
            int index;
            int cnt;
            _IXASessionEvents_SinkHelper helper;
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    cnt = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((index < cnt)) {
                        do {
                            helper = ((_IXASessionEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_LogoutDelegate != null) 
                                        && helper.m_LogoutDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((cnt == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Follows the same rules as add_Login: one sink and one Advise call per handler, with lazy
        /// Init.
        /// </summary>
        public void add_Disconnect(_IXASessionEvents_DisconnectEventHandler handler) {
            _IXASessionEvents_SinkHelper helper;
            int cookie;
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _IXASessionEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_DisconnectDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Follows the same rules as remove_Login: the first match is removed, and the last removal
        /// releases the connection point.
        /// </summary>
        public void remove_Disconnect(_IXASessionEvents_DisconnectEventHandler handler) {
            int index;
            int cnt;
            _IXASessionEvents_SinkHelper helper;
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    cnt = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((index < cnt)) {
                        do {
                            helper = ((_IXASessionEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_DisconnectDelegate != null) 
                                        && helper.m_DisconnectDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((cnt == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the object exposes no connection points. No
        /// connection point is looked up until the first handler is added.
        /// </summary>
        public _IXASessionEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
