namespace NoahWSISetup
{
  partial class NoahWSIPropertyForm
  {
    private System.Windows.Forms.Button bntCancel;
    private System.Windows.Forms.Button bntOk;
    private System.Windows.Forms.PropertyGrid propertyGrid1;
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.bntCancel = new System.Windows.Forms.Button();
      this.bntOk = new System.Windows.Forms.Button();
      this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
      this.SuspendLayout();
      // 
      // bntCancel
      // 
      this.bntCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.bntCancel.Location = new System.Drawing.Point(784, 480);
      this.bntCancel.Name = "bntCancel";
      this.bntCancel.Size = new System.Drawing.Size(75, 23);
      this.bntCancel.TabIndex = 2;
      this.bntCancel.Text = "Cancel";
      this.bntCancel.UseVisualStyleBackColor = true;
      this.bntCancel.Click += new System.EventHandler(this.bntCancel_Click);
      // 
      // bntOk
      // 
      this.bntOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.bntOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.bntOk.Location = new System.Drawing.Point(703, 480);
      this.bntOk.Name = "bntOk";
      this.bntOk.Size = new System.Drawing.Size(75, 23);
      this.bntOk.TabIndex = 3;
      this.bntOk.Text = "Ok";
      this.bntOk.UseVisualStyleBackColor = true;
      this.bntOk.Click += new System.EventHandler(this.bntOk_Click);
      // 
      // propertyGrid1
      // 
      this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.propertyGrid1.Location = new System.Drawing.Point(12, 12);
      this.propertyGrid1.Name = "propertyGrid1";
      this.propertyGrid1.Size = new System.Drawing.Size(847, 443);
      this.propertyGrid1.TabIndex = 4;
      this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propGridConfig_PropertyChanged);
      // 
      // NoahWSIPropertyForm
      // 
      this.AcceptButton = this.bntOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(882, 525);
      this.Controls.Add(this.propertyGrid1);
      this.Controls.Add(this.bntOk);
      this.Controls.Add(this.bntCancel);
      this.Name = "NoahWSIPropertyForm";
      this.Text = "Noah WSI Property Settings";
      this.ResumeLayout(false);
    }
  }
}
