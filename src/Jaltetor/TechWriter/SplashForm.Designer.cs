namespace Jaltetor.TechWriter
{
    partial class SplashForm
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

        private void InitializeComponent()
        {
            this.mSplashPanel = new System.Windows.Forms.Panel();
            this.mExitButton = new System.Windows.Forms.Button();
            this.mTrialLabel = new System.Windows.Forms.Label();
            this.mTryButton = new System.Windows.Forms.Button();
            this.mBuyButton = new System.Windows.Forms.Button();
            this.mSplashPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mSplashPanel
            // 
            this.mSplashPanel.BackColor = System.Drawing.Color.Transparent;
            this.mSplashPanel.Controls.Add(this.mExitButton);
            this.mSplashPanel.Controls.Add(this.mTrialLabel);
            this.mSplashPanel.Controls.Add(this.mTryButton);
            this.mSplashPanel.Controls.Add(this.mBuyButton);
            this.mSplashPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mSplashPanel.Location = new System.Drawing.Point(0, 0);
            this.mSplashPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mSplashPanel.Name = "mSplashPanel";
            this.mSplashPanel.Size = new System.Drawing.Size(530, 270);
            this.mSplashPanel.TabIndex = 1;
            // 
            // mExitButton
            // 
            this.mExitButton.BackColor = System.Drawing.Color.DodgerBlue;
            this.mExitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mExitButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mExitButton.ForeColor = System.Drawing.Color.White;
            this.mExitButton.Location = new System.Drawing.Point(474, 2);
            this.mExitButton.Name = "mExitButton";
            this.mExitButton.Size = new System.Drawing.Size(21, 22);
            this.mExitButton.TabIndex = 3;
            this.mExitButton.Text = "X";
            this.mExitButton.UseVisualStyleBackColor = false;
            this.mExitButton.Visible = false;
            this.mExitButton.Click += new System.EventHandler(this.mExit_Click);
            // 
            // mTrialLabel
            // 
            this.mTrialLabel.AutoSize = true;
            this.mTrialLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mTrialLabel.ForeColor = System.Drawing.SystemColors.Window;
            this.mTrialLabel.Location = new System.Drawing.Point(30, 200);
            this.mTrialLabel.Name = "mTrialLabel";
            this.mTrialLabel.Size = new System.Drawing.Size(0, 18);
            this.mTrialLabel.TabIndex = 2;
            // 
            // mTryButton
            // 
            this.mTryButton.Location = new System.Drawing.Point(362, 238);
            this.mTryButton.Name = "mTryButton";
            this.mTryButton.Size = new System.Drawing.Size(62, 23);
            this.mTryButton.TabIndex = 1;
            this.mTryButton.Text = "Try";
            this.mTryButton.UseVisualStyleBackColor = true;
            this.mTryButton.Visible = false;
            this.mTryButton.Click += new System.EventHandler(this.mTryButton_Click);
            // 
            // mBuyButton
            // 
            this.mBuyButton.Location = new System.Drawing.Point(430, 238);
            this.mBuyButton.Name = "mBuyButton";
            this.mBuyButton.Size = new System.Drawing.Size(61, 23);
            this.mBuyButton.TabIndex = 0;
            this.mBuyButton.Text = "Buy";
            this.mBuyButton.UseVisualStyleBackColor = true;
            this.mBuyButton.Visible = false;
            this.mBuyButton.Click += new System.EventHandler(this.mBuyButton_Click);
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Red;
            this.ClientSize = new System.Drawing.Size(530, 270);
            this.Controls.Add(this.mSplashPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            this.TransparencyKey = System.Drawing.Color.Red;
            this.mSplashPanel.ResumeLayout(false);
            this.mSplashPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel mSplashPanel;
        private System.Windows.Forms.Button mTryButton;
        private System.Windows.Forms.Button mBuyButton;
        private System.Windows.Forms.Label mTrialLabel;
        private System.Windows.Forms.Button mExitButton;
    }
}
