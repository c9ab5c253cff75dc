/*
 * Two managed wrappers hold native pointers and release them through the dispose pattern.
 * CRevitBimAppProxy converts strings between wide, ANSI native and managed forms.
 * CValnoVexForSteelRevit is a lazily created single instance: it owns a native loader object,
 * caches the outcome of a certificate check and deletes the loader in Free.
 */
using System;
using System.Runtime.InteropServices;

namespace ValnoVex
{
	public partial class CRevitBimAppProxy : IDisposable
	{
		private bool m_bCheck;
		private unsafe IMemModule* m_pMemModule;
		private string m_UnCloudCheckLbimFilePath;

		public unsafe CRevitBimAppProxy()
		{
			m_bCheck = false;
			m_pMemModule = null;
			m_pSetLbimFilePath = null;
			m_pGetLbimFilePath = null;
		}

		/// <summary>
		/// The first WideCharToMultiByte call passes a null buffer and -1 as the input length, so
		/// it returns the byte count including the terminator. The second call fills a buffer of
		/// that size, and code page 0 selects the system ANSI code page. Empty input leaves the
		/// target string unchanged.
		/// </summary>
		private unsafe void UnicodeToAnsiForChar(std.WideString* argStrWideChar, std.NarrowString* argStrMultiByte)
		{
			if (!NativeModule.WideStringEmpty(argStrWideChar))
			{
				uint uIntLength = (uint)NativeModule.WideCharToMultiByte(0u, 0u, NativeModule.WideStringCStr(argStrWideChar), -1, null, 0, null, null);
				sbyte* strMultiBytes = (sbyte*)NativeModule.AllocateBytes(uIntLength);
				NativeModule.WideCharToMultiByte(0u, 0u, NativeModule.WideStringCStr(argStrWideChar), -1, strMultiBytes, (int)uIntLength, null, null);
				NativeModule.AssignString(argStrMultiByte, strMultiBytes);
				NativeModule.FreeBytes((void*)strMultiBytes);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe bool stdstringToString(std.NarrowString* argStrSource, ref string argStrDes)
		{
			bool result;
			if (NativeModule.StringEmpty(argStrSource))
			{
				argStrDes = "";
				result = false;
			}
			else
			{
				IntPtr iarg = (IntPtr)(void*)NativeModule.StringCStr(argStrSource);
				argStrDes = Marshal.PtrToStringAnsi(iarg);
				result = true;
			}
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Destruct();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// The native memory has already been released by Destruct, so the finalizer is not
			// needed.
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Public class CValnoVexForSteelRevit
	/// </summary>
	public partial class CValnoVexForSteelRevit : IDisposable
	{
		private bool m_bCacheSteelRVTCert;
		private unsafe CLoadLuBanNet* m_pLoadLuBanNet;

		/// <summary>
		/// Private member CValnoVexForSteelRevit.m_pInstance.
		/// </summary>
		private static CValnoVexForSteelRevit m_pInstance = null;

		/// <summary>
		/// The first call creates the instance, and every later call returns that same object.
		/// </summary>
		public static CValnoVexForSteelRevit Instance()
		{
			if (m_pInstance == null)
			{
				m_pInstance = new CValnoVexForSteelRevit();
			}
			CValnoVexForSteelRevit result = m_pInstance;
			return result;
		}

		public unsafe void Free()
		{
			CLoadLuBanNet* pLoadLuBanNet = m_pLoadLuBanNet;
			if (pLoadLuBanNet != null)
			{
				// Passing 1 as the second argument asks the native side to delete the loader;
				// clearing the field afterwards makes a repeated Free do nothing.
				NativeModule.DeleteLoadLuBanNet(pLoadLuBanNet, 1u);
			}
			m_pLoadLuBanNet = null;
		}

		/// <summary>
		/// Public bool CValnoVexForSteelRevit.CheckSteelRevitCert(bool, bool, bool)
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool CheckSteelRevitCert(
			[MarshalAs(UnmanagedType.U1)] bool bOnlyCheckLocalCert,
			[MarshalAs(UnmanagedType.U1)] bool bForceCheck,
			[MarshalAs(UnmanagedType.U1)] bool bShowPayDialog)
		{
			// A cached true skips the native check unless bForceCheck is set. A false result is
			// not kept as final, so each call repeats the check until it succeeds: after one true,
			// a call with (false, false, false) returns true without calling the native check.
			if (bForceCheck || !m_bCacheSteelRVTCert)
			{
				m_bCacheSteelRVTCert = NativeModule.CheckSteelRevitCertificate(GetLoadLuBanNet(), bOnlyCheckLocalCert, bShowPayDialog);
			}
			bool result = m_bCacheSteelRVTCert;
			return result;
		}

		private void Destruct()
		{
			Free();
		}

		/// <summary>
		/// The constructor is protected, so outside code gets the object through Instance.
		/// </summary>
		protected unsafe CValnoVexForSteelRevit()
		{
			m_bCacheSteelRVTCert = false;
			m_pLoadLuBanNet = null;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Destruct();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
