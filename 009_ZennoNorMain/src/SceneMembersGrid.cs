using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Telerik.WinControls.UI;
using ZennoNor.Gallalix;
using ZennoNor.MeltaLia;

namespace ZennoNor.Main
{
    /// <summary>
    /// The members of a scene in 003's scene-editor rows: a row for each device (SL_DeviceInfo) and
    /// under it a row for each of its groups (SL_DeviceGroupInfo), whose check boxes put the group
    /// into the scene and make it controller or responder. Channels dragged from the device list
    /// are dropped onto it.
    /// </summary>
    public class SceneMembersGrid : RadGridView
    {
        /// <summary>
        /// A group row's check box was ticked or cleared; the row holds the new values.
        /// </summary>
        public event Action<SL_DeviceGroupInfo> GroupChanged;

        public event Action<List<IGallalixChannel>> ChannelsDropped;

        public SceneMembersGrid()
        {
            ShowGroupPanel = false;
            MasterTemplate.AllowAddNewRow = false;
            MasterTemplate.AllowDeleteRow = false;
            MasterTemplate.ShowRowHeaderColumn = false;
            // A device row's boxes only show; a group row's boxes (the child columns) are ticked.
            MasterTemplate.Columns.AddRange(
                new GridViewCheckBoxColumn { Name = "Included", FieldName = "Included", HeaderText = "In scene", ReadOnly = true },
                new GridViewTextBoxColumn("Name", "Name") { ReadOnly = true },
                new GridViewTextBoxColumn("DeviceID", "DeviceID") { HeaderText = "ID", ReadOnly = true },
                new GridViewCheckBoxColumn { Name = "IsController", FieldName = "IsController", HeaderText = "Controller", ReadOnly = true },
                new GridViewCheckBoxColumn { Name = "IsResponder", FieldName = "IsResponder", HeaderText = "Responder", ReadOnly = true },
                new GridViewTextBoxColumn("Response", "Response") { ReadOnly = true },
                new GridViewTextBoxColumn("Status", "Status") { ReadOnly = true });
            DataSource = new BindingList<SL_DeviceInfo>();
            AutoGenerateHierarchy = true;
            GridViewColumnCollection groupColumns = MasterTemplate.Templates[0].Columns;
            foreach (string name in new[] { "Included", "IsController", "IsResponder" })
            {
                int index = groupColumns.IndexOf(groupColumns[name]);
                groupColumns.RemoveAt(index);
                groupColumns.Insert(index, new GridViewCheckBoxColumn { Name = name, FieldName = name });
            }
            foreach (string name in new[] { "NameInSceneList", "Response", "Status" })
                groupColumns[name].ReadOnly = true;
            foreach (string name in new[] { "Edit", "Tag", "IsVisible" })
                groupColumns[name].IsVisible = false;
            CellValueChanged += delegate(object sender, GridViewCellEventArgs e)
            {
                SL_DeviceGroupInfo group = e.Row.DataBoundItem as SL_DeviceGroupInfo;
                if (group != null && GroupChanged != null)
                    GroupChanged(group);
            };

            AllowDrop = true;
            DragEnter += delegate(object sender, DragEventArgs e)
            {
                e.Effect = e.Data.GetDataPresent(typeof(List<IGallalixChannel>)) ? DragDropEffects.Copy : DragDropEffects.None;
            };
            DragDrop += delegate(object sender, DragEventArgs e)
            {
                if (ChannelsDropped != null)
                    ChannelsDropped((List<IGallalixChannel>)e.Data.GetData(typeof(List<IGallalixChannel>)));
            };
        }

        /// <summary>
        /// Shows the devices with their groups open, the columns as wide as what they show.
        /// </summary>
        public void ShowRows(BindingList<SL_DeviceInfo> rows)
        {
            DataSource = rows;
            foreach (GridViewRowInfo row in Rows)
                row.IsExpanded = true;
            BestFitColumns();
        }

        /// <summary>
        /// The group of the current row, or null.
        /// </summary>
        public SL_DeviceGroupInfo SelectedGroup
        {
            get { return CurrentRow == null ? null : CurrentRow.DataBoundItem as SL_DeviceGroupInfo; }
        }
    }
}
