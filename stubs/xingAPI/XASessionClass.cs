// Stand-in for eBest's xingAPI COM server and its trading server: there is no COM under Mono, so
// this managed XASessionClass takes the place of the [ComImport] coclass (compiled only for a
// real-COM build) and checks logins against the simulated broker (state in one JSON file).
// Compiled into XA_SESSIONLib. It is its own connection point, so _IXASessionEvents_EventProvider
// and _IXASessionEvents_SinkHelper deliver its events as they would for the COM server: Advise
// keeps the sink, and the events are raised by calling the sinks from a thread-pool thread.
// Members the program never calls throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using XingApiStandIn;

namespace XA_SESSIONLib
{
    public class XASessionClass : IXASession, XASession, _IXASessionEvents_Event, IConnectionPointContainer, IConnectionPoint
    {
        private readonly object _sync = new object();
        private readonly Dictionary<int, _IXASessionEvents> _sinks = new Dictionary<int, _IXASessionEvents>();
        private int _lastCookie;
        private _IXASessionEvents_EventProvider _provider;

        private int _connected;
        private string _userId;
        private int _lastError;
        private Timer _watch;

        public event _IXASessionEvents_LoginEventHandler _IXASessionEvents_Event_Login
        {
            add { Provider.add_Login(value); }
            remove { Unsubscribe(() => Provider.remove_Login(value)); }
        }

        public event _IXASessionEvents_LogoutEventHandler _IXASessionEvents_Event_Logout
        {
            add { Provider.add_Logout(value); }
            remove { Unsubscribe(() => Provider.remove_Logout(value)); }
        }

        public event _IXASessionEvents_DisconnectEventHandler Disconnect
        {
            add { Provider.add_Disconnect(value); }
            remove { Unsubscribe(() => Provider.remove_Disconnect(value)); }
        }

        event _IXASessionEvents_LoginEventHandler _IXASessionEvents_Event.Login
        {
            add { _IXASessionEvents_Event_Login += value; }
            remove { _IXASessionEvents_Event_Login -= value; }
        }

        event _IXASessionEvents_LogoutEventHandler _IXASessionEvents_Event.Logout
        {
            add { _IXASessionEvents_Event_Logout += value; }
            remove { _IXASessionEvents_Event_Logout -= value; }
        }

        event _IXASessionEvents_DisconnectEventHandler _IXASessionEvents_Event.Disconnect
        {
            add { Disconnect += value; }
            remove { Disconnect -= value; }
        }

        public bool IsLoadAPI()
        {
            return true;
        }

        /// <summary>
        /// Any address and port reach the stand-in; false only while the state file says the
        /// server is down (or cannot be read).
        /// </summary>
        public bool ConnectServer(string szServerIP, int nServerPort)
        {
            if (!StateStore.IsOnline())
            {
                _lastError = XingBroker.ErrNotConnected;
                return false;
            }

            lock (_sync)
            {
                _connected = 1;
                if (_watch == null)
                {
                    _watch = new Timer(state => IsConnected(), null, 1000, 1000);
                }
            }
            _lastError = 0;
            return true;
        }

        /// <summary>
        /// False once the state file says the server is down; the Disconnect event fires once then.
        /// </summary>
        public bool IsConnected()
        {
            if ((Volatile.Read(ref _connected) == 1) && !StateStore.IsOnline())
            {
                Drop(true);
            }
            return Volatile.Read(ref _connected) == 1;
        }

        public void DisconnectServer()
        {
            Drop(false);
        }

        /// <summary>
        /// True when the request was sent (connected); the Login event then brings "0000" or the
        /// broker's error code and message, from another thread.
        /// </summary>
        public bool Login(string szID, string szPwd, string szCertPwd, int nServerType, bool bShowCertErrDlg)
        {
            if (!IsConnected())
            {
                _lastError = XingBroker.ErrNotConnected;
                return false;
            }

            _lastError = 0;
            ThreadPool.QueueUserWorkItem(state =>
            {
                string[] result = XingBroker.CheckLogin(szID, szPwd, szCertPwd, nServerType);
                if (result[0] == XingBroker.LoginOk)
                {
                    lock (_sync)
                    {
                        _userId = szID;
                        XingBroker.LoggedInUser = szID;
                    }
                }
                RaiseEvent(sink => sink.Login(result[0], result[1]));
            });
            return true;
        }

        /// <summary>
        /// Ends the login (the connection stays); the Logout event follows from another thread.
        /// </summary>
        public bool Logout()
        {
            lock (_sync)
            {
                if (_userId == null)
                {
                    return false;
                }
                ForgetUser();
            }
            ThreadPool.QueueUserWorkItem(state => RaiseEvent(sink => sink.Logout()));
            return true;
        }

        public int GetLastError()
        {
            return _lastError;
        }

        public string GetErrorMessage(int nErrorCode)
        {
            return XingBroker.ErrorMessage(nErrorCode);
        }

        public int GetAccountListCount()
        {
            return XingBroker.AccountsOf(_userId).Count;
        }

        public string GetAccountList(int nIndex)
        {
            return XingBroker.AccountList(_userId, nIndex);
        }

        public string GetAccountName(string szAcc)
        {
            return XingBroker.AccountName(_userId, szAcc);
        }

        public string GetCommMedia() { throw new NotSupportedException("xingAPI stand-in: GetCommMedia"); }
        public string GetETKMedia() { throw new NotSupportedException("xingAPI stand-in: GetETKMedia"); }
        public string GetClientIP() { throw new NotSupportedException("xingAPI stand-in: GetClientIP"); }
        public string GetServerName() { throw new NotSupportedException("xingAPI stand-in: GetServerName"); }
        public string GetAcctDetailName(string szAcc) { throw new NotSupportedException("xingAPI stand-in: GetAcctDetailName"); }
        public string GetAcctNickname(string szAcc) { throw new NotSupportedException("xingAPI stand-in: GetAcctNickname"); }
        public string GetPath() { throw new NotSupportedException("xingAPI stand-in: GetPath"); }
        public void SetPath(string szPath) { throw new NotSupportedException("xingAPI stand-in: SetPath"); }
        public bool SetMode(string szMode, string szValue) { throw new NotSupportedException("xingAPI stand-in: SetMode"); }

        void IConnectionPointContainer.EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException("xingAPI stand-in: EnumConnectionPoints");
        }

        void IConnectionPointContainer.FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_IXASessionEvents).GUID)
            {
                throw new ArgumentException("xingAPI stand-in: no connection point for " + riid);
            }
            ppCP = this;
        }

        void IConnectionPoint.GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_IXASessionEvents).GUID;
        }

        void IConnectionPoint.GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        void IConnectionPoint.Advise(object pUnkSink, out int pdwCookie)
        {
            _IXASessionEvents sink = (_IXASessionEvents)pUnkSink;
            lock (_sync)
            {
                pdwCookie = ++_lastCookie;
                _sinks.Add(pdwCookie, sink);
            }
        }

        void IConnectionPoint.Unadvise(int dwCookie)
        {
            lock (_sync)
            {
                _sinks.Remove(dwCookie);
            }
        }

        void IConnectionPoint.EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException("xingAPI stand-in: EnumConnections");
        }

        private _IXASessionEvents_EventProvider Provider
        {
            get
            {
                lock (_sync)
                {
                    if (_provider == null)
                    {
                        _provider = new _IXASessionEvents_EventProvider(this);
                    }
                    return _provider;
                }
            }
        }

        /// <summary>
        /// Runs one of the provider's remove_* calls. When the last handler goes, the provider
        /// calls Marshal.ReleaseComObject on the connection point, which is this managed object:
        /// that throws ArgumentException (Mono: "Value must be a Com object."; .NET likewise)
        /// after the sink was already unadvised and dropped, so the exception is ignored here; the
        /// provider then keeps this object as its connection point for the next add.
        /// </summary>
        private static void Unsubscribe(Action remove)
        {
            try
            {
                remove();
            }
            catch (ArgumentException)
            {
            }
        }

        /// <summary>
        /// Ends the connection; when the server dropped it, the Disconnect event fires once.
        /// </summary>
        private void Drop(bool lost)
        {
            lock (_sync)
            {
                if (_watch != null)
                {
                    _watch.Dispose();
                    _watch = null;
                }
                ForgetUser();
            }
            if ((Interlocked.Exchange(ref _connected, 0) == 1) && lost)
            {
                ThreadPool.QueueUserWorkItem(state => RaiseEvent(sink => sink.Disconnect()));
            }
        }

        private void ForgetUser()
        {
            if ((_userId != null) && (XingBroker.LoggedInUser == _userId))
            {
                XingBroker.LoggedInUser = null;
            }
            _userId = null;
        }

        /// <summary>
        /// Calls every advised sink. A sink that throws is reported on stderr and the others still
        /// get the event (as a COM server ignores a failing sink).
        /// </summary>
        private void RaiseEvent(Action<_IXASessionEvents> call)
        {
            _IXASessionEvents[] sinks;
            lock (_sync)
            {
                sinks = _sinks.Values.ToArray();
            }
            foreach (_IXASessionEvents sink in sinks)
            {
                try
                {
                    call(sink);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("[xingAPI stand-in] session event handler failed: {0}", ex);
                }
            }
        }
    }
}
