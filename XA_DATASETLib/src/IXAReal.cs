/*
 * Declares the managed view of a second COM dual interface, bound by the same interop rules: its
 * GUID selects it through QueryInterface, and its declaration order fixes its vtable slots.
 */
namespace XA_DATASETLib
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("ED0FC93A-7879-4C0D-BA8F-71A7E2B5A737"), ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IXAReal
    {
        /// <summary>
        /// Dispatch IDs are scoped to each interface. Here 6, 7 and 8 name different methods than
        /// the same numbers in IXAQuery, so values must not be copied across.
        /// </summary>
        [DispId(6)]
        string GetTrCode();
        [DispId(7)]
        bool LoadFromResFile([MarshalAs(UnmanagedType.BStr)] string szFileName);
        /// <summary>
        /// Unlike the query interface's versions, this SetFieldData and the GetFieldData below take
        /// no record index.
        /// </summary>
        [DispId(8)]
        void SetFieldData([MarshalAs(UnmanagedType.BStr), In] string szBlockName, [MarshalAs(UnmanagedType.BStr), In] string szFieldName, [MarshalAs(UnmanagedType.BStr), In] string szData);
        [DispId(11)]
        string GetFieldData([MarshalAs(UnmanagedType.BStr)] string szBlockName, [MarshalAs(UnmanagedType.BStr)] string szFieldName);
        [DispId(12)]
        void AdviseRealData();
        [DispId(13)]
        void UnadviseRealData();
        [DispId(14)]
        void UnadviseRealDataWithKey([MarshalAs(UnmanagedType.BStr)] string szCode);
        [DispId(15)]
        void AdviseLinkFromHTS();
        [DispId(0x10)]
        void UnAdviseLinkFromHTS();
        [DispId(0x11)]
        string GetBlockData([MarshalAs(UnmanagedType.BStr)] string szBlockName);
    }
}
