/*
 * Grid mapping object that does work only in the import direction, where RunAppDataMapping calls
 * ImportGridsData; the export direction returns false, and the scroll bar hook does nothing.
 */
using LBNetProxyServerForTrans;

namespace AppDataMapToRevit.MappingAppData
{
	public partial class CMappingGrids : IMappingAppData
	{
		public CMappingGrids()
		{
		}

		public virtual bool RunAppDataMapping(bool bIsExported)
		{
			if (false == bIsExported)//注意这里是导入
			{
				return ImportGridsData();
			}
			return false;
		}

		/// <summary>
		/// 滚动条映射
		/// </summary>
		/// <param name="knprocess"></param>
		public virtual unsafe void SetScrollBar(KnSbInterface* knprocess)
		{
			return;//滚动条去掉
		}
	}
}
