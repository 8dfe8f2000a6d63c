/*
 * Lets the user pick which locations a scene goes in. On load, each location from
 * Common.GetHouseLincLocations becomes a grid row whose Add box is pre-ticked when the name
 * appears in _checkedRooms, ignoring case. Save rebuilds _checkedRooms from the ticked rows'
 * RoomId cells and closes the form. Cancel closes it and leaves the array as it was passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    public class AddRoomSceneForm : Form
    {
        public string[] _checkedRooms;

        private IContainer components;
        private RadGridView radGridView1;
        private Button btnAdd;
        private Button btnCancel;

        public AddRoomSceneForm(string[] checkedRooms)
        {
            InitializeComponent();
            // Stored before Load fires, so RoomIsChecked sees it when the rows are built.
            _checkedRooms = checkedRooms;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FillArrayWithDataFromGrid();
            Close();
        }

        private void FillArrayWithDataFromGrid()
        {
            List<string> rooms = new List<string>();

            foreach (GridViewRowInfo row in radGridView1.Rows)
            {
                // Unticked cells can hold null, and Equals(true) counts only a boxed true.
                if (row.Cells["Add"].Value != null && row.Cells["Add"].Value.Equals(true))
                {
                    string roomValue = row.Cells["RoomId"].Value.ToString();
                    rooms.Add(roomValue);
                }
            }
            // Replaces the array outright: no ticks gives an empty array, and names not listed in
            // the grid are dropped.
            _checkedRooms = rooms.ToArray();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AddRoomSceneForm_Load(object sender, EventArgs e)
        {
            foreach (string location in Common.GetHouseLincLocations())
            {
                // Values follow the column order RoomId, Location, Add, and the same name fills
                // both text columns.
                radGridView1.Rows.Add(new object[] { location, location, RoomIsChecked(location) });
            }

            radGridView1.TableElement.ScrollTo(0, 0);	
        }

        private bool RoomIsChecked(string room)
        {
            // A null array means nothing starts ticked.
            if (_checkedRooms == null)
            {
                return false;
            }

            foreach (string s in _checkedRooms)
            {
                if (s.Equals(room, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            GridViewTextBoxColumn gridViewTextBoxColumn1 = new GridViewTextBoxColumn();
            GridViewTextBoxColumn gridViewTextBoxColumn2 = new GridViewTextBoxColumn();
            GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new GridViewCheckBoxColumn();
            this.radGridView1 = new RadGridView();
            this.btnAdd = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.radGridView1)).BeginInit();
            ((ISupportInitialize)(this.radGridView1.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // radGridView1
            // 
            this.radGridView1.Location = new Point(12, 16);
            this.radGridView1.MasterTemplate.AllowAddNewRow = false;
            this.radGridView1.MasterTemplate.AllowDeleteRow = false;
            this.radGridView1.MasterTemplate.AllowDragToGroup = false;
            gridViewTextBoxColumn1.HeaderText = "";
            gridViewTextBoxColumn1.IsVisible = false;
            gridViewTextBoxColumn1.Name = "RoomId";
            gridViewTextBoxColumn2.FormatString = "";
            gridViewTextBoxColumn2.HeaderText = "Location";
            gridViewTextBoxColumn2.Name = "Location";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.Width = 220;
            gridViewCheckBoxColumn1.FormatString = "";
            gridViewCheckBoxColumn1.HeaderText = "Add";
            gridViewCheckBoxColumn1.Name = "Add";
            this.radGridView1.MasterTemplate.Columns.AddRange(new GridViewDataColumn[] { gridViewTextBoxColumn1, gridViewTextBoxColumn2, gridViewCheckBoxColumn1 });
            this.radGridView1.MasterTemplate.EnableGrouping = false;
            this.radGridView1.Name = "radGridView1";
            this.radGridView1.Padding = new Padding(0, 0, 0, 1);
            this.radGridView1.RootElement.Padding = new Padding(0, 0, 0, 1);
            this.radGridView1.Size = new Size(405, 355);
            this.radGridView1.TabIndex = 0;
            this.radGridView1.Text = "radGridView1";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(106, 379);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(96, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Save";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(220, 379);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // AddRoomSceneForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(433, 409);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.radGridView1);
            this.Name = "AddRoomSceneForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Put This Scene In: ";
            this.Load += new EventHandler(this.AddRoomSceneForm_Load);
            ((ISupportInitialize)(this.radGridView1.MasterTemplate)).EndInit();
            ((ISupportInitialize)(this.radGridView1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
