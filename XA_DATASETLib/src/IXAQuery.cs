/*
 * Declares the managed view of a COM dual interface so .NET code can call the external query
 * object through COM interop. The interface carries no logic. Strings cross the boundary as BSTRs,
 * and a few methods return extra results by writing into caller-supplied ref variables. Correct
 * calls depend on the GUID, dispatch IDs and member order matching the COM type library the
 * runtime loads.
 */
namespace XA_DATASETLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ComImport, the runtime supplies no implementation: a COM object is cast to this
    /// interface, and the runtime asks it for this GUID through QueryInterface. Because the
    /// interface is dual, early-bound calls go through vtable slots assigned in declaration order.
    /// Inserting, removing or reordering members shifts every later slot, and calls would then
    /// reach the wrong native method.
    /// </summary>
    [ComImport, Guid("255B43AE-B290-4435-9BA7-37FCAAD04D77"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IXAQuery
    {
        /// <summary>
        /// Each DispId must equal the dispatch ID in the type library, because late-bound callers
        /// locate the method by this number rather than by its name. The numbers need not be
        /// consecutive.
        /// </summary>
        [DispId(2)]
        string GetFieldData([MarshalAs(UnmanagedType.BStr)] string szBlockName, [MarshalAs(UnmanagedType.BStr)] string szFieldName, int nRecordIndex);
        [DispId(3)]
        int Request(bool bNext);
        [DispId(6)]
        bool LoadFromResFile([MarshalAs(UnmanagedType.BStr)] string szFileName);
        [DispId(7)]
        string GetTrCode();
        [DispId(8)]
        string GetTrDesc();
        /// <summary>
        /// All three ref parameters are in/out, so the caller must pass initialized variables. The
        /// COM method writes the two names and the record type back into them; the results come
        /// back through the arguments, not the void return.
        /// </summary>
        [DispId(14)]
        void GetBlockInfo([MarshalAs(UnmanagedType.BStr)] string szFieldName, [MarshalAs(UnmanagedType.BStr), In, Out] ref string szNameK, [MarshalAs(UnmanagedType.BStr), In, Out] ref string szNameE, [In, Out] ref int nRecordType);
        [DispId(15)]
        void SetFieldData([MarshalAs(UnmanagedType.BStr), In] string szBlockName, [MarshalAs(UnmanagedType.BStr), In] string szFieldName, [In] int nOccursIndex, [MarshalAs(UnmanagedType.BStr), In] string szData);
        /// <summary>
        /// This follows the same pattern as GetBlockInfo: the caller's four int variables receive
        /// the item type, data size, dot point and offset.
        /// </summary>
        [DispId(0x11)]
        void GetFieldInfo([MarshalAs(UnmanagedType.BStr)] string szFieldName, [MarshalAs(UnmanagedType.BStr)] string szItemName, [In, Out] ref int nItemType, [In, Out] ref int nDataSize, [In, Out] ref int nDotPoint, [In, Out] ref int nOffSet);
        [DispId(0x12)]
        int GetBlockType([MarshalAs(UnmanagedType.BStr)] string szBlockName);
        [DispId(0x13)]
        string GetResData();
        [DispId(0x17)]
        int GetBlockSize([MarshalAs(UnmanagedType.BStr)] string szBlockName);
        [DispId(0x18)]
        string GetFieldDescList([MarshalAs(UnmanagedType.BStr)] string szBlockName);
        [DispId(0x1f)]
        int GetBlockCount([MarshalAs(UnmanagedType.BStr)] string szBlockName);
        [DispId(0x20)]
        void SetBlockCount([MarshalAs(UnmanagedType.BStr)] string szBlockName, int nCount);
        [DispId(0x21)]
        void ClearBlockdata([MarshalAs(UnmanagedType.BStr), In] string szFieldName);
        [DispId(0x22)]
        int GetLastError();
        [DispId(0x23)]
        string GetErrorMessage([In] int nErrorCode);
        [DispId(0x24)]
        string GetAccountList(int nIndex);
        [DispId(0x25)]
        int GetAccountListCount();
        [DispId(0x26)]
        string GetBlockData([MarshalAs(UnmanagedType.BStr)] string szBlockName);
        [DispId(0x27)]
        int RequestService([MarshalAs(UnmanagedType.BStr), In] string szCode, [MarshalAs(UnmanagedType.BStr), In] string szData);
        /// <summary>
        /// The decimal 40 is 0x28, so this fills the gap between RequestService (0x27) and
        /// RequestLinkToHTS (0x29). Decimal and hex forms denote the same ID.
        /// </summary>
        [DispId(40)]
        int RemoveService([MarshalAs(UnmanagedType.BStr), In] string szCode, [MarshalAs(UnmanagedType.BStr), In] string szData);
        [DispId(0x29)]
        bool RequestLinkToHTS([MarshalAs(UnmanagedType.BStr), In] string szLinkName, [MarshalAs(UnmanagedType.BStr), In] string szData, [MarshalAs(UnmanagedType.BStr), In] string szFiller);
        [DispId(0x2a)]
        int Decompress([MarshalAs(UnmanagedType.BStr), In] string szBlockName);
        [DispId(0x2b)]
        int GetTRCountPerSec([MarshalAs(UnmanagedType.BStr), In] string szCode);
        [DispId(0x2c)]
        string GetAccountName([MarshalAs(UnmanagedType.BStr)] string szAcc);
        [DispId(0x2d)]
        string GetAcctDetailName([MarshalAs(UnmanagedType.BStr)] string szAcc);
        [DispId(0x2e)]
        string GetAcctNickname([MarshalAs(UnmanagedType.BStr)] string szAcc);
        [DispId(0x2f)]
        string GetFieldChartRealData([MarshalAs(UnmanagedType.BStr)] string szBlockName, [MarshalAs(UnmanagedType.BStr)] string szFieldName);
        [DispId(0x30)]
        string GetAttribute([MarshalAs(UnmanagedType.BStr)] string szBlockName, [MarshalAs(UnmanagedType.BStr)] string szFieldName, [MarshalAs(UnmanagedType.BStr)] string szAttribute, int nRecordIndex);
        [DispId(0x31)]
        int GetTRCountBaseSec([MarshalAs(UnmanagedType.BStr), In] string szCode);
        /// <summary>
        /// The decimal 50 is 0x32, which places it between GetTRCountBaseSec (0x31) and
        /// GetTRCountLimit (0x33).
        /// </summary>
        [DispId(50)]
        int GetTRCountRequest([MarshalAs(UnmanagedType.BStr), In] string szCode);
        [DispId(0x33)]
        int GetTRCountLimit([MarshalAs(UnmanagedType.BStr), In] string szCode);
        [DispId(0x34)]
        string GetFieldSearchRealData([MarshalAs(UnmanagedType.BStr)] string szBlockName, [MarshalAs(UnmanagedType.BStr)] string szFieldName);
    }
}
