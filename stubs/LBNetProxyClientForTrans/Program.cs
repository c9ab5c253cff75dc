// Stand-in for the licence and sign-in helper (LBNetProxyClientForTrans.exe): not the real service.
// It connects to the add-in's named pipe (the only argument), answers one line for each request line
// until the pipe closes, always refuses the licence and certificate checks and reports a guest user.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace LBNetProxyClientForTrans
{
    internal static class Program
    {
        private const string GuestUserJson =
            "{\"strNickName\":\"\",\"strUserName\":\"\",\"nUserType\":0,\"nServiceCount\":0," +
            "\"bOnlineService\":false,\"strVipServiceDetail\":\"\",\"strCorpServiceDetail\":\"\"}";

        private static int Main(string[] args)
        {
            if (args.Length != 1)
                return 1;

            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", args[0], PipeDirection.InOut))
            {
                pipe.Connect(60000);
                UTF8Encoding utf8 = new UTF8Encoding(false);
                StreamReader reader = new StreamReader(pipe, utf8);
                StreamWriter writer = new StreamWriter(pipe, utf8);
                string request;
                while ((request = reader.ReadLine()) != null)
                {
                    writer.WriteLine(Answer(request));
                    writer.Flush();
                }
            }
            return 0;
        }

        /// <summary>Requests are "code" or "code*arg*arg…".</summary>
        internal static string Answer(string request)
        {
            switch (request.Split('*')[0].Trim())
            {
                case "3":   // certificate check
                case "9":   // steel certificate check
                case "12":  // app licence check
                    return "0";
                case "8":   // user info
                    return GuestUserJson;
                case "10":  // file update check
                case "13":  // lbim file path
                    return "0";
                default:
                    return "1";
            }
        }
    }
}
