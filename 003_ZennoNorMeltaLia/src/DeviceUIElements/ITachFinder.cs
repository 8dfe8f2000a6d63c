/*
 * Listens for UDP multicast beacons from iTach units and lists each distinct unit in a window so
 * the user can pick one. On load the form binds a UDP socket to port 9131, joins the multicast
 * group and starts an asynchronous receive. OnReceive decodes each datagram as ASCII, wraps it in
 * an iTachBeaconMessage, passes it to AddItach and then starts the next receive into the same
 * byteData buffer. AddItach keeps one entry per IP address in both the beacons list and the list
 * view. Clicking Close hands the selected row's IP address to the owning ITachProperties through
 * SetITach, and closing the form closes the socket.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using System.Net;
using System.Net.Sockets;
using ZennoNor.Gallalix.Devices;


namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class ITachFinder : Form
    {
        private Socket serverSocket;
        /// <summary>
        /// Beacons already shown, at most one per IP address; AddItach searches it to skip repeats.
        /// </summary>
        private List<iTachBeaconMessage> beacons = new List<iTachBeaconMessage>();
        /// <summary>
        /// Receive buffer shared by every receive; only one receive is pending at a time, and each
        /// callback reads it before starting the next.
        /// </summary>
        private byte[] byteData = new byte[1024];
        /// <summary>
        /// Owning properties control, which receives the chosen IP address.
        /// </summary>
        private ITachProperties _parent;
        private ITach _iTach;

        private System.ComponentModel.IContainer components;
        private Label lbStatus;
        private GroupBox groupBox1;
        private Button btnClose;
        private Label lbLastStatus;
        private Label label3;
        private Label label2;
        private Label label1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private ListView listviewItachs;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;

        public ITachFinder(ITach it, ITachProperties p)
        {
            InitializeComponent();
            _iTach = it;
            _parent = p;
        }

        private void ITachFinder_Load(object sender, EventArgs e)
        {
            CheckForIllegalCrossThreadCalls = false;
            try
            {


                // Create a socket
                serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Create a multicast IP address
                IPAddress newaddress = IPAddress.Parse("239.255.250.250");
                // Bind to UDP port 9131 on any local address
                IPEndPoint client = new IPEndPoint(IPAddress.Any, 9131);
                // The socket is bound to the fixed port on every local interface before joining
                // the group, so datagrams sent to the group on that port reach it.
                serverSocket.Bind(client);
                // Join the multicast group address
                serverSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(newaddress));


                // Listen on multi-cast address
                IPEndPoint temp = new IPEndPoint(IPAddress.Any, 0);
                EndPoint epTemp = (EndPoint)temp;

                // Aync receive callback
                serverSocket.BeginReceiveFrom(byteData, 0, byteData.Length, SocketFlags.None, ref epTemp,
                                          new AsyncCallback(OnReceive), epTemp);
            }
            catch (Exception ex)
            {
                // If setup fails the error is shown and the form stays open, but nothing is ever
                // listed.
                MessageBox.Show(ex.Message, "UDP Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnReceive(IAsyncResult ar)
        {
            IPEndPoint client = new IPEndPoint(IPAddress.Any, 9131);
            EndPoint epTemp = (EndPoint)client;
            // Receive byte stream and convert to a string
            try
            {
                // Only the bytes received this time are decoded, so leftovers from a longer
                // earlier datagram in byteData are ignored. Any exception here, including the one
                // raised after the socket is closed, skips the restart below and ends the receive
                // loop.
                int received = serverSocket.EndReceiveFrom(ar, ref epTemp);
                string mcastreceived = System.Text.Encoding.ASCII.GetString(byteData, 0, received);
                iTachBeaconMessage itachBeacon = new iTachBeaconMessage(mcastreceived);
                //Update the window
                AddItach(itachBeacon);


                // Restart listening for udp data packages
                serverSocket.BeginReceiveFrom(byteData, 0, byteData.Length, SocketFlags.None, ref epTemp,
                new AsyncCallback(OnReceive), epTemp);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Update the window with the iTachs found
        /// </summary>
        /// <param name="itbeacon"></param>
        private void AddItach(iTachBeaconMessage itbeacon)
        {
            // Linear search by IP string: a second beacon from an IP already in the list matches
            // and is dropped, so repeated beacons from one unit add one row only.
            bool found = false;
            foreach (iTachBeaconMessage known in beacons)
            {
                if (known.ipAddress().Equals(itbeacon.ipAddress()))
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                beacons.Add(itbeacon);

                // Row columns are model, IP address and UUID, lining up with the labels above the
                // list.
                ListViewItem i = new ListViewItem(itbeacon.Model);
                i.SubItems.Add(itbeacon.ipAddress());
                // Every occurrence of "GlobalCache_" is removed, so a UUID "GlobalCache_ABC" is
                // shown as "ABC".
                i.SubItems.Add(itbeacon.UUID.Replace("GlobalCache_", ""));
                listviewItachs.Items.Add(i);
            }
        }

        /// <summary>
        /// Close the window and the socket
        /// </summary>
        private void ITachFinder_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the socket ends the pending receive; its callback then fails and starts no
            // further receive.
            serverSocket.Close();
        }

        /// <summary>
        /// Close the window and set the ip address of the iTach 
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected; SubItems[1] is the IP column
            // written in AddItach. With no selection the form just closes.
            if(listviewItachs.SelectedItems.Count > 0)
            {
                _parent.SetITach(listviewItachs.SelectedItems[0].SubItems[1].Text);
            }
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list view hides its own headers, so the three labels above it act as column titles.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbStatus = new Label();
            this.groupBox1 = new GroupBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.btnClose = new Button();
            this.lbLastStatus = new Label();
            this.listviewItachs = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new Point(12, 240);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new Size(0, 13);
            this.lbStatus.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listviewItachs);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(315, 328);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Detected Units";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(215, 30);
            this.label3.Name = "label3";
            this.label3.Size = new Size(71, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "MAC Address";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(114, 30);
            this.label2.Name = "label2";
            this.label2.Size = new Size(58, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "IP Address";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(36, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Model";
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(252, 350);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lbLastStatus
            // 
            this.lbLastStatus.AutoSize = true;
            this.lbLastStatus.Location = new Point(15, 355);
            this.lbLastStatus.Name = "lbLastStatus";
            this.lbLastStatus.Size = new Size(10, 13);
            this.lbLastStatus.TabIndex = 3;
            this.lbLastStatus.Text = ".";
            // 
            // listviewItachs
            // 
            this.listviewItachs.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listviewItachs.FullRowSelect = true;
            this.listviewItachs.HeaderStyle = ColumnHeaderStyle.None;
            this.listviewItachs.LabelWrap = false;
            this.listviewItachs.Location = new Point(7, 46);
            this.listviewItachs.MultiSelect = false;
            this.listviewItachs.Name = "listviewItachs";
            this.listviewItachs.Size = new Size(302, 257);
            this.listviewItachs.TabIndex = 4;
            this.listviewItachs.UseCompatibleStateImageBehavior = false;
            this.listviewItachs.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 106;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 101;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Width = 89;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Model";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "iPAddress";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "macAddress";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // ITachFinder
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(233, 240, 249);
            this.ClientSize = new Size(339, 385);
            this.Controls.Add(this.lbLastStatus);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbStatus);
            this.Name = "ITachFinder";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "iTach Finder";
            this.FormClosing += new FormClosingEventHandler(this.ITachFinder_FormClosing);
            this.Load += new EventHandler(this.ITachFinder_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
