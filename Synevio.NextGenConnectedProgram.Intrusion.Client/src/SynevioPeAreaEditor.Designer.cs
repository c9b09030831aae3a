namespace Synevio.NextGenConnectedProgram.Intrusion.Client
{
    partial class SynevioPeAreaEditor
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
            this.AreaDataConnector = new System.Windows.Forms.BindingSource(this.components);
            this.AreaComponentErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.AreaToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.AreaHelpProvider = new System.Windows.Forms.HelpProvider();
            this.AreaTabControl = new System.Windows.Forms.TabControl();
            this.tabTriggers = new System.Windows.Forms.TabPage();
            this.gpbTriggers = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.AreaDataConnector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AreaComponentErrorProvider)).BeginInit();
            this.AreaTabControl.SuspendLayout();
            this.tabTriggers.SuspendLayout();
            this.SuspendLayout();
            // 
            // AreaComponentErrorProvider
            // 
            this.AreaComponentErrorProvider.ContainerControl = this;
            // 
            // AreaTabControl
            // 
            this.AreaTabControl.Controls.Add(this.tabTriggers);
            this.AreaTabControl.Location = new System.Drawing.Point(3, 3);
            this.AreaTabControl.Name = "AreaTabControl";
            this.AreaTabControl.SelectedIndex = 0;
            this.AreaTabControl.Size = new System.Drawing.Size(589, 441);
            this.AreaTabControl.TabIndex = 0;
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
            // SynevioPeAreaEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AreaTabControl);
            this.Name = "SynevioPeAreaEditor";
            this.Size = new System.Drawing.Size(595, 447);
            ((System.ComponentModel.ISupportInitialize)(this.AreaDataConnector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AreaComponentErrorProvider)).EndInit();
            this.AreaTabControl.ResumeLayout(false);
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

        private System.Windows.Forms.BindingSource AreaDataConnector;
        private System.Windows.Forms.ErrorProvider AreaComponentErrorProvider;
        private System.Windows.Forms.ToolTip AreaToolTip;
        private System.Windows.Forms.HelpProvider AreaHelpProvider;
        private System.Windows.Forms.TabControl AreaTabControl;
        private System.Windows.Forms.TabPage tabTriggers;
        private SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox gpbTriggers;

    }
}
