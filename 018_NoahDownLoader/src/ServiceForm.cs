using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NoahDownLoader
{
    /// <summary>
    /// Small control form shown only in the "live" user-mode run. Closing it stops the service that
    /// Program opened.
    /// </summary>
    public class ServiceForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button button1;

        public ServiceForm()
        {

        }
        private void btnClose_Click(object sender, EventArgs e)
        {
           
        }

        private void button1_Click(object sender, EventArgs e)
        {
            
            
        }

        /// <summary>
        /// Does not call base.Dispose, so components and form resources are not released through
        /// this path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// 设计器所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion
    }
}
