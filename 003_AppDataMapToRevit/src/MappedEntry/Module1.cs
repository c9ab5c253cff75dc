// The native entry points that 003 calls through the compiler's Module1, forwarded to the LBIM kernel stand-in.
internal partial class Module1
{
    internal static unsafe IGIDirector* GetIGIDirector()
    {
        return IGIDirector.GetInstance();
    }
}
