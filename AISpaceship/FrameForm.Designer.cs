namespace AISpaceship
{
    partial class FrameForm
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
            this.grpPerspective = new System.Windows.Forms.GroupBox();
            this.radFirstPerson = new System.Windows.Forms.RadioButton();
            this.radStaticThirdPerson = new System.Windows.Forms.RadioButton();
            this.radThirdPerson = new System.Windows.Forms.RadioButton();
            this.radTrackThirdPerson = new System.Windows.Forms.RadioButton();
            this.butStart = new System.Windows.Forms.Button();
            this.butStop = new System.Windows.Forms.Button();
            this.butReturn = new System.Windows.Forms.Button();
            this.butEnd = new System.Windows.Forms.Button();
            this.labState = new System.Windows.Forms.Label();
            this.grpPerspective.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPerspective
            // 
            this.grpPerspective.Controls.Add(this.radFirstPerson);
            this.grpPerspective.Controls.Add(this.radStaticThirdPerson);
            this.grpPerspective.Controls.Add(this.radThirdPerson);
            this.grpPerspective.Controls.Add(this.radTrackThirdPerson);
            this.grpPerspective.Location = new System.Drawing.Point(12, 12);
            this.grpPerspective.Name = "grpPerspective";
            this.grpPerspective.Size = new System.Drawing.Size(160, 122);
            this.grpPerspective.TabIndex = 0;
            this.grpPerspective.TabStop = false;
            this.grpPerspective.Text = "视角";
            // 
            // radFirstPerson
            // 
            this.radFirstPerson.AutoSize = true;
            this.radFirstPerson.Checked = true;
            this.radFirstPerson.Location = new System.Drawing.Point(16, 22);
            this.radFirstPerson.Name = "radFirstPerson";
            this.radFirstPerson.Size = new System.Drawing.Size(71, 16);
            this.radFirstPerson.TabIndex = 0;
            this.radFirstPerson.TabStop = true;
            this.radFirstPerson.Text = "第一人称";
            this.radFirstPerson.UseVisualStyleBackColor = true;
            // 
            // radStaticThirdPerson
            // 
            this.radStaticThirdPerson.AutoSize = true;
            this.radStaticThirdPerson.Location = new System.Drawing.Point(16, 46);
            this.radStaticThirdPerson.Name = "radStaticThirdPerson";
            this.radStaticThirdPerson.Size = new System.Drawing.Size(95, 16);
            this.radStaticThirdPerson.TabIndex = 1;
            this.radStaticThirdPerson.Text = "静态第三人称";
            this.radStaticThirdPerson.UseVisualStyleBackColor = true;
            // 
            // radThirdPerson
            // 
            this.radThirdPerson.AutoSize = true;
            this.radThirdPerson.Location = new System.Drawing.Point(16, 70);
            this.radThirdPerson.Name = "radThirdPerson";
            this.radThirdPerson.Size = new System.Drawing.Size(71, 16);
            this.radThirdPerson.TabIndex = 2;
            this.radThirdPerson.Text = "第三人称";
            this.radThirdPerson.UseVisualStyleBackColor = true;
            // 
            // radTrackThirdPerson
            // 
            this.radTrackThirdPerson.AutoSize = true;
            this.radTrackThirdPerson.Location = new System.Drawing.Point(16, 94);
            this.radTrackThirdPerson.Name = "radTrackThirdPerson";
            this.radTrackThirdPerson.Size = new System.Drawing.Size(95, 16);
            this.radTrackThirdPerson.TabIndex = 3;
            this.radTrackThirdPerson.Text = "跟踪第三人称";
            this.radTrackThirdPerson.UseVisualStyleBackColor = true;
            // 
            // butStart
            // 
            this.butStart.Location = new System.Drawing.Point(190, 18);
            this.butStart.Name = "butStart";
            this.butStart.Size = new System.Drawing.Size(90, 27);
            this.butStart.TabIndex = 1;
            this.butStart.Text = "开始";
            this.butStart.UseVisualStyleBackColor = true;
            this.butStart.Click += new System.EventHandler(this.butStart_Click);
            // 
            // butStop
            // 
            this.butStop.Location = new System.Drawing.Point(190, 51);
            this.butStop.Name = "butStop";
            this.butStop.Size = new System.Drawing.Size(90, 27);
            this.butStop.TabIndex = 2;
            this.butStop.Text = "暂停";
            this.butStop.UseVisualStyleBackColor = true;
            this.butStop.Click += new System.EventHandler(this.butStop_Click);
            // 
            // butReturn
            // 
            this.butReturn.Location = new System.Drawing.Point(190, 84);
            this.butReturn.Name = "butReturn";
            this.butReturn.Size = new System.Drawing.Size(90, 27);
            this.butReturn.TabIndex = 3;
            this.butReturn.Text = "继续";
            this.butReturn.UseVisualStyleBackColor = true;
            this.butReturn.Click += new System.EventHandler(this.butReturn_Click);
            // 
            // butEnd
            // 
            this.butEnd.Location = new System.Drawing.Point(190, 117);
            this.butEnd.Name = "butEnd";
            this.butEnd.Size = new System.Drawing.Size(90, 27);
            this.butEnd.TabIndex = 4;
            this.butEnd.Text = "结束";
            this.butEnd.UseVisualStyleBackColor = true;
            this.butEnd.Click += new System.EventHandler(this.butEnd_Click);
            // 
            // labState
            // 
            this.labState.AutoSize = true;
            this.labState.Location = new System.Drawing.Point(14, 150);
            this.labState.Name = "labState";
            this.labState.Size = new System.Drawing.Size(0, 12);
            this.labState.TabIndex = 5;
            // 
            // FrameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(296, 174);
            this.Controls.Add(this.labState);
            this.Controls.Add(this.butEnd);
            this.Controls.Add(this.butReturn);
            this.Controls.Add(this.butStop);
            this.Controls.Add(this.butStart);
            this.Controls.Add(this.grpPerspective);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrameForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrameForm_FormClosed);
            this.grpPerspective.ResumeLayout(false);
            this.grpPerspective.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox grpPerspective;
        private System.Windows.Forms.RadioButton radFirstPerson;
        private System.Windows.Forms.RadioButton radStaticThirdPerson;
        private System.Windows.Forms.RadioButton radThirdPerson;
        private System.Windows.Forms.RadioButton radTrackThirdPerson;
        private System.Windows.Forms.Button butStart;
        private System.Windows.Forms.Button butStop;
        private System.Windows.Forms.Button butReturn;
        private System.Windows.Forms.Button butEnd;
        private System.Windows.Forms.Label labState;
    }
}
