namespace Synevio.NextGenConnectedProgram.Intrusion.Client
{
    partial class SynevioPeZoneEditor
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /** 
         * Required method for Designer support - do not modify 
         * the contents of this method with the code editor.
         */
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ZoneDataConnector = new System.Windows.Forms.BindingSource(this.components);
            this.ZoneComponentErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.ZoneToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ZoneHelpProvider = new System.Windows.Forms.HelpProvider();
            this.ZoneTabControl = new System.Windows.Forms.TabControl();
            this.tabTriggers = new System.Windows.Forms.TabPage();
            this.gpbTriggers = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.ZoneDataConnector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZoneComponentErrorProvider)).BeginInit();
            this.ZoneTabControl.SuspendLayout();
            this.tabTriggers.SuspendLayout();
            this.SuspendLayout();
            // 
            // ZoneComponentErrorProvider
            // 
            this.ZoneComponentErrorProvider.ContainerControl = this;
            // 
            // ZoneTabControl
            // 
            this.ZoneTabControl.Controls.Add(this.tabTriggers);
            this.ZoneTabControl.Location = new System.Drawing.Point(3, 3);
            this.ZoneTabControl.Name = "ZoneTabControl";
            this.ZoneTabControl.SelectedIndex = 0;
            this.ZoneTabControl.Size = new System.Drawing.Size(589, 441);
            this.ZoneTabControl.TabIndex = 0;
            // 
            // tabTriggers
            // 
            this.tabTriggers.Controls.Add(this.gpbTriggers);
            this.tabTriggers.Location = new System.Drawing.Point(4, 22);
            this.tabTriggers.Name = "tabTriggers";
            this.tabTriggers.Padding = new System.Windows.Forms.Padding(3);
            this.tabTriggers.Size = new System.Drawing.Size(581, 415);
            this.tabTriggers.TabIndex = 2;
            this.tabTriggers.Text = "Triggers";
            this.tabTriggers.UseVisualStyleBackColor = true;
            // 
            // gpbTriggers
            // 
            this.gpbTriggers.ExtValue = ((long)(0));
            this.gpbTriggers.Location = new System.Drawing.Point(6, 6);
            this.gpbTriggers.Name = "gpbTriggers";
            this.gpbTriggers.Size = new System.Drawing.Size(569, 403);
            this.gpbTriggers.TabIndex = 0;
            this.gpbTriggers.TabStop = false;
            // 
            // SynevioPeZoneEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ZoneTabControl);
            this.Name = "SynevioPeZoneEditor";
            this.Size = new System.Drawing.Size(595, 447);
            ((System.ComponentModel.ISupportInitialize)(this.ZoneDataConnector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZoneComponentErrorProvider)).EndInit();
            this.ZoneTabControl.ResumeLayout(false);
            this.tabTriggers.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private System.Windows.Forms.BindingSource ZoneDataConnector;
        private System.Windows.Forms.ErrorProvider ZoneComponentErrorProvider;
        private System.Windows.Forms.ToolTip ZoneToolTip;
        private System.Windows.Forms.HelpProvider ZoneHelpProvider;
        private System.Windows.Forms.TabControl ZoneTabControl;
        private System.Windows.Forms.TabPage tabTriggers;
        private SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox gpbTriggers;

    }
}
