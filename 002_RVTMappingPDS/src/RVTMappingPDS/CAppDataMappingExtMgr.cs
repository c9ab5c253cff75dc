/*
 * Disposal for the mapping manager: the public Dispose runs the virtual Dispose(true), which calls
 * tyx(), then suppresses finalization.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Autodesk.Revit.UI;
using DorneRa;
using RVTMappingPDS.UtilityTool;

namespace RVTMappingPDS
{
    public unsafe partial class CAppDataMappingExtMgr : IAppDataMappingExtMgr, IDisposable
    {
        /// <summary>
        /// 析构函数.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            tyx();
        }

        public void Dispose()
        {
            Dispose(true);
            // Skipped when the cleanup above throws, since it runs only after Dispose(true)
            // returns.
            GC.SuppressFinalize(this);
        }
    }
}
