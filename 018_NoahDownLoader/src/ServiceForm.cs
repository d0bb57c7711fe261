/*
 * Small fixed-size dialog shown when the program runs in user mode instead of as a service.
 * Minimize only shrinks the window. Stop closes the form, which makes Application.Run in Program
 * return so the service object is closed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NoahDownLoader
{
    public class ServiceForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button button1;

        public ServiceForm()
        {
            InitializeComponent();
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing the main form ends the message loop that Program started for this form.
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal and only if one was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// 设计器所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(96, 56);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 27);
            this.button1.TabIndex = 0;
            this.button1.Text = "Minimize";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(192, 56);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 27);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Stop";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ServiceForm
            // 
            this.ClientSize = new System.Drawing.Size(294, 95);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ServiceForm";
            this.Text = "Noah 4 Update service";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
