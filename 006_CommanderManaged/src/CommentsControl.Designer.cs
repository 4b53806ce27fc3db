namespace Commander.Managed
{
    partial class CommentsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentsControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_cbPopupComments = new System.Windows.Forms.CheckBox();
            this.m_labelComments = new System.Windows.Forms.Label();
            this.m_rbComments = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_cbPopupComments, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_labelComments, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_rbComments, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_cbPopupComments
            // 
            resources.ApplyResources(this.m_cbPopupComments, "m_cbPopupComments");
            this.m_cbPopupComments.Name = "m_cbPopupComments";
            this.m_cbPopupComments.UseVisualStyleBackColor = true;
            // 
            // m_labelComments
            // 
            resources.ApplyResources(this.m_labelComments, "m_labelComments");
            this.m_labelComments.Name = "m_labelComments";
            // 
            // m_rbComments
            // 
            resources.ApplyResources(this.m_rbComments, "m_rbComments");
            this.m_rbComments.Name = "m_rbComments";
            // 
            // CommentsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CommentsControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox m_cbPopupComments;
        private System.Windows.Forms.Label m_labelComments;
        private System.Windows.Forms.RichTextBox m_rbComments;
    }
}
