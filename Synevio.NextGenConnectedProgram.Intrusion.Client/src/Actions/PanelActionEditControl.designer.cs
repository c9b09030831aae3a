using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Actions
{
    partial class PanelActionEditControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._selectionControlPanel = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.lblPanel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _selectionControlPanel
            // 
            this._selectionControlPanel.ClientComp = null;
            this._selectionControlPanel.DisableNewOption = false;
            this._selectionControlPanel.EnableGroupToolbar = true;
            this._selectionControlPanel.GlobalOnlyOverride = false;
            this._selectionControlPanel.GroupsEnabled = false;
            this._selectionControlPanel.Info = null;
            this._selectionControlPanel.Location = new System.Drawing.Point(75, 18);
            this._selectionControlPanel.Name = "_selectionControlPanel";
            this._selectionControlPanel.ObjectCountThreshold = 2500;
            this._selectionControlPanel.ObjectsEnabled = true;
            this._selectionControlPanel.ReadOnly = false;
            this._selectionControlPanel.SelectionColumns = null;
            this._selectionControlPanel.Size = new System.Drawing.Size(474, 23);
            this._selectionControlPanel.StaticDisplayList = null;
            this._selectionControlPanel.TabIndex = 0;
            this._selectionControlPanel.ValidPropertyList = new string[0];
            this._selectionControlPanel.AcceptHandler += new System.EventHandler(this.selectionControlPanel_AcceptHandler);
            // 
            // lblPanel
            // 
            this.lblPanel.AutoSize = true;
            this.lblPanel.Location = new System.Drawing.Point(17, 22);
            this.lblPanel.Name = "lblPanel";
            this.lblPanel.Size = new System.Drawing.Size(57, 13);
            this.lblPanel.TabIndex = 1;
            this.lblPanel.Text = "Elite Panel";
            // 
            // PanelActionEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblPanel);
            this.Controls.Add(this._selectionControlPanel);
            this.Name = "PanelActionEditControl";
            this.Size = new System.Drawing.Size(568, 63);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl _selectionControlPanel;
        public Label lblPanel;
    }
}
