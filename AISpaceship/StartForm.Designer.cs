namespace AISpaceship
{
    partial class StartForm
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panFrame = new System.Windows.Forms.Panel();
            this.labText = new System.Windows.Forms.Label();
            this.labTitle = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.butStartGA = new System.Windows.Forms.Button();
            this.butStartPlayer = new System.Windows.Forms.Button();
            this.butExit = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(100, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(466, 1);
            this.label1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = global::AISpaceship.Properties.Resources.left1;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(85, 373);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // panFrame
            // 
            this.panFrame.Controls.Add(this.labText);
            this.panFrame.Controls.Add(this.labTitle);
            this.panFrame.Location = new System.Drawing.Point(102, 103);
            this.panFrame.Name = "panFrame";
            this.panFrame.Size = new System.Drawing.Size(294, 236);
            this.panFrame.TabIndex = 2;
            this.panFrame.Tag = "用于显示提示信息";
            // 
            // labText
            // 
            this.labText.Location = new System.Drawing.Point(20, 43);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(256, 175);
            this.labText.TabIndex = 2;
            this.labText.Text = "    让拥有GA－ANN－GA混合智能系统的机器人带你进入惊险的太空旅行吧！";
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labTitle.Location = new System.Drawing.Point(18, 16);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(83, 12);
            this.labTitle.TabIndex = 1;
            this.labTitle.Text = "人工智能模式";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox2.Image = global::AISpaceship.Properties.Resources.top;
            this.pictureBox2.Location = new System.Drawing.Point(85, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(449, 71);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            // 
            // butStartGA
            // 
            this.butStartGA.Location = new System.Drawing.Point(406, 134);
            this.butStartGA.Name = "butStartGA";
            this.butStartGA.Size = new System.Drawing.Size(117, 27);
            this.butStartGA.TabIndex = 4;
            this.butStartGA.Text = "人工智能演示";
            this.butStartGA.UseVisualStyleBackColor = true;
            this.butStartGA.MouseLeave += new System.EventHandler(this.butStartGA_MouseLeave);
            this.butStartGA.Click += new System.EventHandler(this.butStartGA_Click);
            this.butStartGA.MouseEnter += new System.EventHandler(this.butStartGA_MouseEnter);
            // 
            // butStartPlayer
            // 
            this.butStartPlayer.Location = new System.Drawing.Point(406, 167);
            this.butStartPlayer.Name = "butStartPlayer";
            this.butStartPlayer.Size = new System.Drawing.Size(117, 27);
            this.butStartPlayer.TabIndex = 5;
            this.butStartPlayer.Text = "玩家模式演示";
            this.butStartPlayer.UseVisualStyleBackColor = true;
            this.butStartPlayer.MouseLeave += new System.EventHandler(this.butStartPlayer_MouseLeave);
            this.butStartPlayer.Click += new System.EventHandler(this.butStartPlayer_Click);
            this.butStartPlayer.MouseEnter += new System.EventHandler(this.butStartPlayer_MouseEnter);
            // 
            // butExit
            // 
            this.butExit.Location = new System.Drawing.Point(406, 200);
            this.butExit.Name = "butExit";
            this.butExit.Size = new System.Drawing.Size(117, 27);
            this.butExit.TabIndex = 7;
            this.butExit.Text = "退出(&X)";
            this.butExit.UseVisualStyleBackColor = true;
            this.butExit.Click += new System.EventHandler(this.butExit_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label9);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(85, 345);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(449, 28);
            this.panel1.TabIndex = 8;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(300, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(137, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "团队：Alex，XXX，Sam";
            // 
            // StartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(534, 373);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.butExit);
            this.Controls.Add(this.butStartPlayer);
            this.Controls.Add(this.butStartGA);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.panFrame);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "StartForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "基于GA－ANN－GA的模拟星际航行控制系统";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StartForm_FormClosed);
            this.Load += new System.EventHandler(this.StartForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panFrame.ResumeLayout(false);
            this.panFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panFrame;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Button butStartGA;
        private System.Windows.Forms.Button butStartPlayer;
        private System.Windows.Forms.Button butExit;
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Label labText;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label9;
    }
}
