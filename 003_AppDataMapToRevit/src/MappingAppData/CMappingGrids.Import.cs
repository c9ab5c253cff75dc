/*
 * Builds one Revit grid per grid line of the open LBIM model, all in one transaction. Any
 * exception rolls back every grid created so far and the method returns false, so the import adds
 * either all grids or none.
 */
using System;
using Autodesk.Revit.DB;
using AppDataMapToRevit.UtilityTool;
using LBIM.Interface;

namespace AppDataMapToRevit.MappingAppData
{
	public partial class CMappingGrids
	{
		/// <summary>
		/// One Revit grid per LBIM grid line (mm → ft), named as in the file, in one transaction.
		/// </summary>
		private unsafe bool ImportGridsData()
		{
			Document pRvtActDoc = CRevitDataMgr.GetInstance().GetDBDocument();
			ILBIMProjectObject* pProject = CLBIMDataMgr.GetInstance().GetLBIMProjectObject();
			if (null == pRvtActDoc || null == pProject)
			{
				return false;
			}
			using (Transaction pRvtTrans = new Transaction(pRvtActDoc, "Grids"))
			{
				pRvtTrans.Start();
				try
				{
					foreach (LBIMKernel.LbimGrid pGrid in pProject->Model.Grids)
					{
						// Grid ends are in mm, and multiplying by 0.0032808398950131 gives ft
						// (1000 mm → 3.28 ft). Z is dropped, so every grid lies in the plane z =
						// 0.
						XYZ pStart = new XYZ(pGrid.Start[0] * 0.0032808398950131, pGrid.Start[1] * 0.0032808398950131, 0);
						XYZ pEnd = new XYZ(pGrid.End[0] * 0.0032808398950131, pGrid.End[1] * 0.0032808398950131, 0);
						Grid pRvtGrid = Grid.Create(pRvtActDoc, Line.CreateBound(pStart, pEnd));
						pRvtGrid.Name = pGrid.Name;
					}
					pRvtTrans.Commit();
				}
				catch (Exception)
				{
					pRvtTrans.RollBack();
					return false;
				}
			}
			return true;
		}
	}
}
