/*
 * Wraps a native pointer to a database-operation object. The pointer starts null, and DisconnectDB
 * passes it to Interface.Destroy.
 */
using System;
using System.Diagnostics; //@Debug::Assert
using System.Runtime.InteropServices; //@UnmanagedType,MarshalAs,

namespace RVTMappingPDS
{
    public partial class BillReadWriteDatabase : IDisposable
    {
        /// <summary>
        /// 数据库操作类指针
        /// </summary>
        unsafe private CLBIMDBOperation *m_pDBOperation;

        unsafe public BillReadWriteDatabase()
        {
            m_pDBOperation = null;
        }

        /// <summary>
        /// 断开数据库
        /// </summary>
        unsafe public void DisconnectDB()
        {
            // The field keeps its value after this call.
            Interface.Destroy(m_pDBOperation);
        }
    }
    #region 实现IDisposable接口
    public partial class BillReadWriteDatabase : IDisposable
    {
        /// <summary>
        /// 显式调用析构函数
        /// </summary>
        private void _Dispose()
        {
            HandleDispose();
        }

        /// <summary>
        /// 隐式调用析构函数
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in HandleDispose, because _Dispose only forwards to it, so
            // explicit disposal and the finalizer path do the same work.
            if (disposing)
            {
                // 释放托管资源
                _Dispose();
            }
            else
            {
                // 释放非托管资源
                HandleDispose();
            }
        }

        /// <summary>
        /// 显式调用析构函数
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion
}
