// Stand-in for the native kernel's string (an LBIM std::wstring) that 002's PDS export and bill code pass by
// pointer: one id into the handle table (Handles.cs), like std.NativeString.
using LBIMKernel;

namespace NativeLayouts
{
    public unsafe partial struct NativeLbimString
    {
        public int Id;

        public static NativeLbimString* FromString(string value, object owner)
        {
            return Handles.Of<NativeLbimString>(new Box(value), owner);
        }

        public string Value { get { Box box = Handles.Get(Id) as Box; return box == null ? null : box.Value; } }

        private class Box
        {
            public Box(string value) { Value = value; }
            public readonly string Value;
        }
    }
}
