using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Actions
{
    partial class AreaActionEditControl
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
            this._selectionControlArea = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.lblArea = new System.Windows.Forms.Label();
            this.rbAreaArm = new System.Windows.Forms.RadioButton();
            this.rbAreaDisarm = new System.Windows.Forms.RadioButton();
            this.rbAreaReset = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // _selectionControlArea
            // 
            this._selectionControlArea.ClientComp = null;
            this._selectionControlArea.DisableNewOption = false;
            this._selectionControlArea.EnableGroupToolbar = true;
            this._selectionControlArea.GlobalOnlyOverride = false;
            this._selectionControlArea.GroupsEnabled = false;
            this._selectionControlArea.GroupWhereClause = null;
            this._selectionControlArea.Info = null;
            this._selectionControlArea.Location = new System.Drawing.Point(75, 18);
            this._selectionControlArea.Name = "_selectionControlArea";
            this._selectionControlArea.ObjectCountThreshold = 2500;
            this._selectionControlArea.ObjectsEnabled = true;
            this._selectionControlArea.ReadOnly = false;
            this._selectionControlArea.SelectionColumns = null;
            this._selectionControlArea.Size = new System.Drawing.Size(392, 23);
            this._selectionControlArea.StaticDisplayList = null;
            this._selectionControlArea.TabIndex = 0;
            this._selectionControlArea.ValidPropertyList = new string[0];
            this._selectionControlArea.AcceptHandler += new System.EventHandler(this.selectionControlArea_AcceptHandler);
            // 
            // lblArea
            // 
            this.lblArea.AutoSize = true;
            this.lblArea.Location = new System.Drawing.Point(17, 22);
            this.lblArea.Name = "lblArea";
            this.lblArea.Size = new System.Drawing.Size(52, 13);
            this.lblArea.TabIndex = 1;
            this.lblArea.Text = "Elite Area";
            // 
            // rbAreaArm
            // 
            this.rbAreaArm.AutoSize = true;
            this.rbAreaArm.Location = new System.Drawing.Point(491, 18);
            this.rbAreaArm.Name = "rbAreaArm";
            this.rbAreaArm.Size = new System.Drawing.Size(43, 17);
            this.rbAreaArm.TabIndex = 2;
            this.rbAreaArm.TabStop = true;
            this.rbAreaArm.Text = "Arm";
            this.rbAreaArm.UseVisualStyleBackColor = true;
            // 
            // rbAreaDisarm
            // 
            this.rbAreaDisarm.AutoSize = true;
            this.rbAreaDisarm.Location = new System.Drawing.Point(491, 41);
            this.rbAreaDisarm.Name = "rbAreaDisarm";
            this.rbAreaDisarm.Size = new System.Drawing.Size(57, 17);
            this.rbAreaDisarm.TabIndex = 3;
            this.rbAreaDisarm.TabStop = true;
            this.rbAreaDisarm.Text = "Disarm";
            this.rbAreaDisarm.UseVisualStyleBackColor = true;
            // 
            // rbAreaReset
            // 
            this.rbAreaReset.AutoSize = true;
            this.rbAreaReset.Location = new System.Drawing.Point(491, 64);
            this.rbAreaReset.Name = "rbAreaReset";
            this.rbAreaReset.Size = new System.Drawing.Size(53, 17);
            this.rbAreaReset.TabIndex = 4;
            this.rbAreaReset.TabStop = true;
            this.rbAreaReset.Text = "Reset";
            this.rbAreaReset.UseVisualStyleBackColor = true;
            // 
            // AreaActionEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbAreaReset);
            this.Controls.Add(this.rbAreaDisarm);
            this.Controls.Add(this.rbAreaArm);
            this.Controls.Add(this.lblArea);
            this.Controls.Add(this._selectionControlArea);
            this.Name = "AreaActionEditControl";
            this.Size = new System.Drawing.Size(568, 99);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl _selectionControlArea;
        public Label lblArea;
        public RadioButton rbAreaArm;
        public RadioButton rbAreaDisarm;
        public RadioButton rbAreaReset;
    }
}
