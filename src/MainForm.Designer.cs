namespace NanoVNA
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used; the device link is stopped with the window.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _device.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelPort = new System.Windows.Forms.ToolStripLabel();
            this.comboBoxPort = new System.Windows.Forms.ToolStripComboBox();
            this.buttonConnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelStart = new System.Windows.Forms.ToolStripLabel();
            this.textBoxStart = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabelStop = new System.Windows.Forms.ToolStripLabel();
            this.textBoxStop = new System.Windows.Forms.ToolStripTextBox();
            this.buttonSweep = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelPlot = new System.Windows.Forms.ToolStripLabel();
            this.comboBoxPlot = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelWindow = new System.Windows.Forms.ToolStripLabel();
            this.comboBoxWindow = new System.Windows.Forms.ToolStripComboBox();
            this.zedGraph = new ZedGraph.ZedGraphControl();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelTx = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelRx = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip
            //
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            //
            // fileToolStripMenuItem
            //
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            //
            // openToolStripMenuItem
            //
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            //
            // saveToolStripMenuItem
            //
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Text = "&Save...";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            //
            // toolStrip
            //
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelPort,
            this.comboBoxPort,
            this.buttonConnect,
            this.toolStripLabelStart,
            this.textBoxStart,
            this.toolStripLabelStop,
            this.textBoxStop,
            this.buttonSweep,
            this.toolStripLabelPlot,
            this.comboBoxPlot,
            this.toolStripLabelWindow,
            this.comboBoxWindow});
            this.toolStrip.Name = "toolStrip";
            //
            // toolStripLabelPort
            //
            this.toolStripLabelPort.Name = "toolStripLabelPort";
            this.toolStripLabelPort.Text = "Port";
            //
            // comboBoxPort
            //
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(110, 25);
            this.comboBoxPort.DropDown += new System.EventHandler(this.comboBoxPort_DropDown);
            //
            // buttonConnect
            //
            this.buttonConnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            //
            // toolStripLabelStart
            //
            this.toolStripLabelStart.Name = "toolStripLabelStart";
            this.toolStripLabelStart.Text = "Start Hz";
            //
            // textBoxStart
            //
            this.textBoxStart.Name = "textBoxStart";
            this.textBoxStart.Size = new System.Drawing.Size(90, 25);
            this.textBoxStart.Text = "50000";
            //
            // toolStripLabelStop
            //
            this.toolStripLabelStop.Name = "toolStripLabelStop";
            this.toolStripLabelStop.Text = "Stop Hz";
            //
            // textBoxStop
            //
            this.textBoxStop.Name = "textBoxStop";
            this.textBoxStop.Size = new System.Drawing.Size(90, 25);
            this.textBoxStop.Text = "900000000";
            //
            // buttonSweep
            //
            this.buttonSweep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonSweep.Name = "buttonSweep";
            this.buttonSweep.Text = "Set sweep";
            this.buttonSweep.Click += new System.EventHandler(this.buttonSweep_Click);
            //
            // toolStripLabelPlot
            //
            this.toolStripLabelPlot.Name = "toolStripLabelPlot";
            this.toolStripLabelPlot.Text = "Plot";
            //
            // comboBoxPlot
            //
            this.comboBoxPlot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPlot.Name = "comboBoxPlot";
            this.comboBoxPlot.Size = new System.Drawing.Size(150, 25);
            this.comboBoxPlot.SelectedIndexChanged += new System.EventHandler(this.comboBoxPlot_SelectedIndexChanged);
            //
            // toolStripLabelWindow
            //
            this.toolStripLabelWindow.Name = "toolStripLabelWindow";
            this.toolStripLabelWindow.Text = "TDR window";
            //
            // comboBoxWindow
            //
            this.comboBoxWindow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWindow.Name = "comboBoxWindow";
            this.comboBoxWindow.Size = new System.Drawing.Size(120, 25);
            this.comboBoxWindow.SelectedIndexChanged += new System.EventHandler(this.comboBoxPlot_SelectedIndexChanged);
            //
            // zedGraph
            //
            this.zedGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraph.Name = "zedGraph";
            //
            // statusStrip
            //
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.statusLabelTx,
            this.statusLabelRx});
            this.statusStrip.Name = "statusStrip";
            //
            // statusLabel
            //
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Spring = true;
            this.statusLabel.Text = "Disconnected";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // statusLabelTx
            //
            this.statusLabelTx.Name = "statusLabelTx";
            this.statusLabelTx.Text = "TX: 0";
            //
            // statusLabelRx
            //
            this.statusLabelRx.Name = "statusLabelRx";
            this.statusLabelRx.Text = "RX: 0";
            //
            // timer
            //
            this.timer.Enabled = true;
            this.timer.Interval = 250;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            //
            // openFileDialog
            //
            this.openFileDialog.Filter = "Touchstone (*.s1p;*.s2p)|*.s1p;*.s2p";
            //
            // saveFileDialog
            //
            this.saveFileDialog.Filter = "Touchstone (*.s2p)|*.s2p|Touchstone (*.s1p)|*.s1p";
            //
            // MainForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.zedGraph);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "NanoVNA";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPort;
        internal System.Windows.Forms.ToolStripComboBox comboBoxPort;
        internal System.Windows.Forms.ToolStripButton buttonConnect;
        private System.Windows.Forms.ToolStripLabel toolStripLabelStart;
        internal System.Windows.Forms.ToolStripTextBox textBoxStart;
        private System.Windows.Forms.ToolStripLabel toolStripLabelStop;
        internal System.Windows.Forms.ToolStripTextBox textBoxStop;
        internal System.Windows.Forms.ToolStripButton buttonSweep;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPlot;
        internal System.Windows.Forms.ToolStripComboBox comboBoxPlot;
        private System.Windows.Forms.ToolStripLabel toolStripLabelWindow;
        internal System.Windows.Forms.ToolStripComboBox comboBoxWindow;
        internal ZedGraph.ZedGraphControl zedGraph;
        private System.Windows.Forms.StatusStrip statusStrip;
        internal System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelTx;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelRx;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
