// Stand-in for eBest's xingAPI COM server and its trading server: there is no COM under Mono, so
// this managed XAQueryClass takes the place of the [ComImport] coclass and asks the simulated
// broker (XingTrs, state in one JSON file) instead of eBest's servers. Compiled into
// XA_DATASETLib. Request answers from a thread-pool thread: ReceiveMessage then ReceiveData on
// success, ReceiveMessage alone on a refusal. Members the program never calls throw
// NotSupportedException.
using System;
using System.IO;
using System.Threading;
using XingApiStandIn;

namespace XA_DATASETLib
{
    public class XAQueryClass : XAQuery
    {
        private static int _lastRequestId;

        private readonly object _sync = new object();
        private readonly BlockSet _blocks = new BlockSet();
        private string _trCode = "";
        private int _lastError;

        public event _IXAQueryEvents_ReceiveDataEventHandler ReceiveData;
        public event _IXAQueryEvents_ReceiveMessageEventHandler ReceiveMessage;

        /// <summary>
        /// Takes the TR code from the file name ("...\Res\t1101.res" is t1101; the file need not
        /// exist). False for a TR the stand-in does not serve.
        /// </summary>
        public bool LoadFromResFile(string szFileName)
        {
            string name = (szFileName ?? "").Replace('\\', '/');
            name = Path.GetFileNameWithoutExtension(name.Substring(name.LastIndexOf('/') + 1));
            string trCode = Array.Find(XingTrs.Served, tr => String.Equals(tr, name, StringComparison.OrdinalIgnoreCase));
            lock (_sync)
            {
                _blocks.ClearAll();
                _trCode = trCode ?? "";
            }
            return trCode != null;
        }

        public string GetTrCode()
        {
            lock (_sync)
            {
                return _trCode;
            }
        }

        public void SetFieldData(string szBlockName, string szFieldName, int nOccursIndex, string szData)
        {
            lock (_sync)
            {
                _blocks.Set(szBlockName, szFieldName, nOccursIndex, szData);
            }
        }

        public string GetFieldData(string szBlockName, string szFieldName, int nRecordIndex)
        {
            lock (_sync)
            {
                return _blocks.Get(szBlockName, szFieldName, nRecordIndex);
            }
        }

        public int GetBlockCount(string szBlockName)
        {
            lock (_sync)
            {
                return _blocks.Count(szBlockName);
            }
        }

        public void SetBlockCount(string szBlockName, int nCount)
        {
            lock (_sync)
            {
                _blocks.SetCount(szBlockName, Math.Max(nCount, 0));
            }
        }

        public void ClearBlockdata(string szFieldName)
        {
            lock (_sync)
            {
                _blocks.Clear(szFieldName);
            }
        }

        /// <summary>
        /// Sends the loaded TR with the in-blocks as they are now. Returns the request id (&gt;= 0),
        /// or a negative error (GetErrorMessage): no TR loaded, server down, not logged in.
        /// </summary>
        public int Request(bool bNext)
        {
            // bNext is never read, so a request with bNext true is answered like a first request.
            // In xingAPI, bNext asks for the next page of a continued lookup.
            string trCode;
            BlockSet input;
            lock (_sync)
            {
                trCode = _trCode;
                input = _blocks.Copy();
            }

            string userId = XingBroker.LoggedInUser;
            if (trCode.Length == 0)
            {
                return Fail(XingBroker.ErrNoTr);
            }
            if (!StateStore.IsOnline())
            {
                return Fail(XingBroker.ErrNotConnected);
            }
            if (userId == null)
            {
                return Fail(XingBroker.ErrNotLoggedIn);
            }

            // No per-second request limit is kept here, so every request that passes the checks
            // above is queued at once. xingAPI limits how many times each TR may be sent per
            // second.
            int id = Interlocked.Increment(ref _lastRequestId) & Int32.MaxValue;
            ThreadPool.QueueUserWorkItem(state => Answer(trCode, input, userId));
            _lastError = 0;
            return id;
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
            return XingBroker.AccountsOf(XingBroker.LoggedInUser).Count;
        }

        public string GetAccountList(int nIndex)
        {
            return XingBroker.AccountList(XingBroker.LoggedInUser, nIndex);
        }

        public string GetAccountName(string szAcc)
        {
            return XingBroker.AccountName(XingBroker.LoggedInUser, szAcc);
        }

        public string GetTrDesc() { throw new NotSupportedException("xingAPI stand-in: GetTrDesc"); }
        public void GetBlockInfo(string szFieldName, ref string szNameK, ref string szNameE, ref int nRecordType) { throw new NotSupportedException("xingAPI stand-in: GetBlockInfo"); }
        public void GetFieldInfo(string szFieldName, string szItemName, ref int nItemType, ref int nDataSize, ref int nDotPoint, ref int nOffSet) { throw new NotSupportedException("xingAPI stand-in: GetFieldInfo"); }
        public int GetBlockType(string szBlockName) { throw new NotSupportedException("xingAPI stand-in: GetBlockType"); }
        public string GetResData() { throw new NotSupportedException("xingAPI stand-in: GetResData"); }
        public int GetBlockSize(string szBlockName) { throw new NotSupportedException("xingAPI stand-in: GetBlockSize"); }
        public string GetFieldDescList(string szBlockName) { throw new NotSupportedException("xingAPI stand-in: GetFieldDescList"); }
        public string GetBlockData(string szBlockName) { throw new NotSupportedException("xingAPI stand-in: GetBlockData"); }
        public int RequestService(string szCode, string szData) { throw new NotSupportedException("xingAPI stand-in: RequestService"); }
        public int RemoveService(string szCode, string szData) { throw new NotSupportedException("xingAPI stand-in: RemoveService"); }
        public bool RequestLinkToHTS(string szLinkName, string szData, string szFiller) { throw new NotSupportedException("xingAPI stand-in: RequestLinkToHTS"); }
        public int Decompress(string szBlockName) { throw new NotSupportedException("xingAPI stand-in: Decompress"); }
        public int GetTRCountPerSec(string szCode) { throw new NotSupportedException("xingAPI stand-in: GetTRCountPerSec"); }
        public string GetAcctDetailName(string szAcc) { throw new NotSupportedException("xingAPI stand-in: GetAcctDetailName"); }
        public string GetAcctNickname(string szAcc) { throw new NotSupportedException("xingAPI stand-in: GetAcctNickname"); }
        public string GetFieldChartRealData(string szBlockName, string szFieldName) { throw new NotSupportedException("xingAPI stand-in: GetFieldChartRealData"); }
        public string GetAttribute(string szBlockName, string szFieldName, string szAttribute, int nRecordIndex) { throw new NotSupportedException("xingAPI stand-in: GetAttribute"); }
        public int GetTRCountBaseSec(string szCode) { throw new NotSupportedException("xingAPI stand-in: GetTRCountBaseSec"); }
        public int GetTRCountRequest(string szCode) { throw new NotSupportedException("xingAPI stand-in: GetTRCountRequest"); }
        public int GetTRCountLimit(string szCode) { throw new NotSupportedException("xingAPI stand-in: GetTRCountLimit"); }
        public string GetFieldSearchRealData(string szBlockName, string szFieldName) { throw new NotSupportedException("xingAPI stand-in: GetFieldSearchRealData"); }

        private int Fail(int error)
        {
            _lastError = error;
            return error;
        }

        /// <summary>
        /// Runs on a thread-pool thread. A handler that throws is reported on stderr and does not
        /// stop the answer (as a COM server ignores a failing sink).
        /// </summary>
        private void Answer(string trCode, BlockSet input, string userId)
        {
            TrAnswer answer = XingTrs.Process(trCode, input, userId);
            lock (_sync)
            {
                _blocks.ReplaceOutBlocks(answer.Blocks);
            }

            _IXAQueryEvents_ReceiveMessageEventHandler onMessage = ReceiveMessage;
            if (onMessage != null)
            {
                Raise(trCode, () => onMessage(answer.SystemError, answer.Code, answer.Message));
            }
            _IXAQueryEvents_ReceiveDataEventHandler onData = ReceiveData;
            if (answer.Ok && (onData != null))
            {
                Raise(trCode, () => onData(trCode));
            }
        }

        private static void Raise(string trCode, Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("[xingAPI stand-in] {0} handler failed: {1}", trCode, ex);
            }
        }
    }
}
