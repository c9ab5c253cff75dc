/*
 * Turns the user's check box choices into a list of sCutCategoryData rules, stores those rules and
 * the element scope in a HandleRVTData object, then raises an ExternalEvent so the cut runs later
 * inside Revit's API context. Each button click sets the scope and the rules on m_handleRVTData
 * before calling Raise, because the handler reads that shared state only when Revit runs it.
 * InitHandleRVTData must be called before either button is used, since both click handlers
 * dereference m_handleRVTData without a null check. Closing the window hides it, so the same
 * instance and its check box states stay in use.
 */
namespace TalsaRo
{
    using System;
    using System.Collections.Generic;


    using System.Windows.Forms;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    public partial class CutComponentForm : Form
    {
        /// <summary>
        /// The state object shared with the external event's handler. It is set only through
        /// InitHandleRVTData and is read, never replaced, by the click handlers.
        /// </summary>
        HandleRVTData m_handleRVTData;

        /// <summary>
        /// Raise only queues the request. Revit runs the handler afterwards, so whatever was stored
        /// on m_handleRVTData before Raise is what the cut uses.
        /// </summary>
        private ExternalEvent m_ExEvent;

        public CutComponentForm(ExternalEvent exEvent)
        {
            InitializeComponent();
            m_ExEvent = exEvent;
        }

        /// <summary>
        /// Must run before the form is shown, because neither click handler checks for a missing
        /// handle.
        /// </summary>
        public void InitHandleRVTData(HandleRVTData handle)
        {
            m_handleRVTData = handle;
        }

        /// <summary>
        /// 获取剪切规则
        /// </summary>
        /// <param name="bAllCut">是否全部剪切</param>
        /// <returns>剪切规则</returns>
        private IList<sCutCategoryData> GetCutRegulation(bool bAllCut)
        {
            // Starts empty, and nothing is added for an unchecked box. With every box cleared, an
            // empty list is returned and still passed to SetCutCategory.
            IList<sCutCategoryData> cutDataList = new List<sCutCategoryData>();
            // bAllCut only chooses which tab's check boxes are read. Both branches add the same
            // rules in the same order. For example, checking only the column-wall box yields
            // exactly four rules.
            if (bAllCut)
            {
                if (this.checkBoxBeamSlab_BCloumn.Checked)
                {
                    // One check box can expand into several rules, here one for structural framing
                    // and one for floors against the same second type. The third argument is
                    // passed as written for each rule.
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralFraming, ECompType.T_Columns, false));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_Floors, ECompType.T_Columns, false));
                }

                if (this.checkBoxBeamSlab_BWall.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralFraming, ECompType.T_Walls, false));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_Floors, ECompType.T_Walls, false));
                }

                if (this.checkBoxColumn_Wall.Checked)
                {
                    // Both column types are paired with both wall types, and the boolean differs
                    // between pairs, so changing one of these lines changes only that pairing.
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralColumns, ECompType.T_StructuralWalls, true));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralColumns, ECompType.T_Walls, false));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_Columns, ECompType.T_StructuralWalls, true));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_Columns, ECompType.T_Walls, true));
                }


                if (this.checkBoxIndependentFoundation_FoundationSlab.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_FoundationColumn, ECompType.T_FoundationSlab, true));
                }

                if (this.checkBoxMainBeam_SecondaryBeam.Checked)
                {
                    // Both sides use the same type, so this rule pairs framing elements with other
                    // framing elements.
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralFraming, ECompType.T_StructuralFraming, false));
                }

                if (this.checkBoxSColumn_Beam.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralColumns, ECompType.T_StructuralFraming, false));
                }

                if (this.checkBoxSColumn_Slab.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralColumns, ECompType.T_Floors, true));
                }

                if (this.checkBoxSWallBeam_Slab.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralWalls, ECompType.T_Floors, true));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralFraming, ECompType.T_Floors, true));
                }

                if (this.checkBoxSWall_BWall.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralWalls, ECompType.T_Walls, false));
                }

                if (this.checkBoxSWall_Beam.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralWalls, ECompType.T_StructuralFraming, false));
                }

                if (this.checkBoxWallBeam_FoundationSlab.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_FoundationWall, ECompType.T_FoundationSlab, true));
                }

                if (this.checkBoxWallBeam_IndependentFoundation.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_FoundationWall, ECompType.T_FoundationColumn, true));
                }

            }
            else
            {
                // Mirrors the branch above entry for entry, but reads the _Region check boxes. A
                // rule added to one branch has to be added to the other to keep the tabs
                // consistent.
                if (this.checkBoxBeamSlab_BCloumn_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralFraming, ECompType.T_Columns, false));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_Floors, ECompType.T_Columns, false));
                }

                if (this.checkBoxBeamSlab_BWall_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralFraming, ECompType.T_Walls, false));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_Floors, ECompType.T_Walls, false));
                }

                if (this.checkBoxColumn_Wall_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralColumns, ECompType.T_StructuralWalls, true));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralColumns, ECompType.T_Walls, false));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_Columns, ECompType.T_StructuralWalls, true));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_Columns, ECompType.T_Walls, true));
                }

                if (this.checkBoxIndependentFoundation_FoundationSlab_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_FoundationColumn, ECompType.T_FoundationSlab, true));
                }

                if (this.checkBoxMainBeam_SecondaryBeam_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralFraming, ECompType.T_StructuralFraming, false));
                }

                if (this.checkBoxSColumn_Beam_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralColumns, ECompType.T_StructuralFraming, false));
                }

                if (this.checkBoxSColumn_Slab_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralColumns, ECompType.T_Floors, true));
                }

                if (this.checkBoxSWallBeam_Slab_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralWalls, ECompType.T_Floors, true));
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralFraming, ECompType.T_Floors, true));
                }

                if (this.checkBoxSWall_BWall_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralWalls, ECompType.T_Walls, false));
                }

                if (this.checkBoxSWall_Beam_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_StructuralWalls, ECompType.T_StructuralFraming, false));
                }

                if (this.checkBoxWallBeam_FoundationSlab_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_FoundationWall, ECompType.T_FoundationSlab, true));
                }

                if (this.checkBoxWallBeam_IndependentFoundation_Region.Checked)
                {
                    cutDataList.Add(new sCutCategoryData(ECompType.T_FoundationWall, ECompType.T_FoundationColumn, true));
                }

            }

            // The caller owns the returned list and hands it straight to SetCutCategory.
            return cutDataList;
        }

        /// <summary>
        /// 一键剪切
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件源</param>
        private void buttonAllCut_Click(object sender, System.EventArgs e)
        {
            // Stays true when the all-levels radio button is selected. Only the current-level path
            // below clears it.
            bool bAllCut = true;


            // Current-level mode needs a plan view to know which elements lie on that level. If
            // the active view is not a floor plan, the method shows a message and returns before
            // any state is changed or the event is raised.
            if (this.radioButtonCurLevel.Checked == true)
            {
                // 判断当前是否为平面视图
                if (m_handleRVTData.IsFloorPlan() == false)
                {
                    TaskDialog.Show("Revit", "请切换到平面视图！");
                    return;
                }

                // 只剪切当前平面视图中的构件
                ICollection<ElementId> elementIds = null;
                // GetElementsOnFloorPlan fills elementIds through the ref parameter. The result is
                // stored as the cut scope before the level flag is set to false.
                m_handleRVTData.GetElementsOnFloorPlan(ref elementIds);
                bAllCut = false;
                m_handleRVTData.SetNeededCutElements(ref elementIds);

            }

            // 设置所有平面视图信息
            m_handleRVTData.IsNeededCutAllLevel(bAllCut);

            // Always passes true, because this handler reads the whole-level tab's check boxes
            // whether the scope is one level or all levels.
            IList<sCutCategoryData> cutDataList = this.GetCutRegulation(true);

            // 产生触发事件
            m_handleRVTData.SetCutCategory(cutDataList);

            // 执行剪切动作
            m_ExEvent.Raise();
        }

        /// <summary>
        /// 框选剪切
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void buttonRegionCut_Click(object sender, System.EventArgs e)
        {
            // Filled by GetSelectedElements through the ref parameter. It may come back null,
            // which the check below handles.
            ICollection<ElementId> elementIds = null;
            m_handleRVTData.GetSelectedElements(ref elementIds);



            // A cut needs a pair, so a null result and zero or one selected element are all
            // refused. For example, a single selected element stops here with a message, and
            // nothing is queued.
            if ((null == elementIds) || (elementIds.Count <= 1))
            {
                TaskDialog.Show("Revit", "请至少框选两个构件进行剪切！");
                return;
            }

            m_handleRVTData.SetNeededCutElements(ref elementIds);



            // A region cut is limited to the selected elements, so the all-levels flag is always
            // cleared on this path.
            m_handleRVTData.IsNeededCutAllLevel(false);

            // Passes false to read the _Region check boxes on the region tab.
            IList<sCutCategoryData> cutDataList = this.GetCutRegulation(false);

            // 产生触发事件
            m_handleRVTData.SetCutCategory(cutDataList);

            // 执行剪切动作
            m_ExEvent.Raise();
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件源</param>
        private void CutComponentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window is hidden instead of closed, so the same form instance, its handle and
            // its check box states stay available to be shown again.
            this.Hide();

            // Cancelling the close keeps the form from being disposed.
            e.Cancel = true;
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件源</param>
        private void CutComponentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the external event and clears the field, so the form no longer holds a
            // reference to it.
            m_ExEvent.Dispose();
            m_ExEvent = null;
        }
    }
}
