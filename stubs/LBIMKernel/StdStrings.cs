// Stand-in for the C++ standard strings (std::wstring, std::string) that 009's proxy passes by pointer: each
// holds one id into the handle table (Handles.cs) and keeps its text in unmanaged memory for c_str().
using System;
using System.Runtime.InteropServices;
using LBIMKernel;

namespace std
{
    public unsafe struct WideString
    {
        public int Id;

        public static WideString* FromString(string value, object owner)
        {
            return Handles.Of<WideString>(new Text(value, true), owner);
        }

        public Text Data { get { return (Text)Handles.Get(Id); } }
    }

    public unsafe struct NarrowString
    {
        public int Id;

        public static NarrowString* FromString(string value, object owner)
        {
            return Handles.Of<NarrowString>(new Text(value, false), owner);
        }

        public Text Data { get { return (Text)Handles.Get(Id); } }
    }

    /// <summary>A string's text and its null-terminated copy (UTF-16 or ANSI).</summary>
    public class Text
    {
        private readonly bool m_bWide;
        private IntPtr m_pCStr;

        public Text(string value, bool bWide) { m_bWide = bWide; Value = value ?? ""; }

        public string Value { get; private set; }

        public void Assign(string value)
        {
            Value = value ?? "";
            if (m_pCStr != IntPtr.Zero)
                Marshal.FreeHGlobal(m_pCStr);
            m_pCStr = IntPtr.Zero;
        }

        public IntPtr CStr()
        {
            if (m_pCStr == IntPtr.Zero)
                m_pCStr = m_bWide ? Marshal.StringToHGlobalUni(Value) : Marshal.StringToHGlobalAnsi(Value);
            return m_pCStr;
        }
    }
}
