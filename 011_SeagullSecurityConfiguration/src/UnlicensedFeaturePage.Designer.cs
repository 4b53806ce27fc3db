namespace Seagull.Security.Configuration
{
   partial class UnlicensedFeaturePage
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
         this.labelMessage = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // labelMessage
         // 
         this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
         this.labelMessage.Location = new System.Drawing.Point(0, 0);
         this.labelMessage.Name = "labelMessage";
         this.labelMessage.Size = new System.Drawing.Size(414, 288);
         this.labelMessage.TabIndex = 0;
         this.labelMessage.Text = "label1";
         this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // UnlicensedFeaturePage
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.labelMessage);
         this.Name = "UnlicensedFeaturePage";
         this.Size = new System.Drawing.Size(414, 288);
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.Label labelMessage;
   }
}
