namespace Act4Outlook.OutlookPlugin
{
    partial class CustomizeColumnsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeColumnsForm));
            this.btn_accept = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_Up = new System.Windows.Forms.Button();
            this.btn_Down = new System.Windows.Forms.Button();
            this.listBoxAll = new System.Windows.Forms.ListBox();
            this.lbSelectedFields = new System.Windows.Forms.ListBox();
            this.btn_add1 = new System.Windows.Forms.Button();
            this.btn_addAll = new System.Windows.Forms.Button();
            this.btn_removeAll = new System.Windows.Forms.Button();
            this.btn_remove1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_accept
            // 
            this.btn_accept.Location = new System.Drawing.Point(183, 234);
            this.btn_accept.Name = "btn_accept";
            this.btn_accept.Size = new System.Drawing.Size(104, 23);
            this.btn_accept.TabIndex = 1;
            this.btn_accept.Text = "btn_accept";
            this.btn_accept.UseVisualStyleBackColor = true;
            this.btn_accept.Click += new System.EventHandler(this.btn_accept_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(293, 234);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(104, 23);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "btn_cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_Up
            // 
            this.btn_Up.Image = ((global::System.Drawing.Image)(resources.GetObject("btn_Up.Image")));
            this.btn_Up.Location = new System.Drawing.Point(403, 29);
            this.btn_Up.Name = "btn_Up";
            this.btn_Up.Size = new System.Drawing.Size(24, 37);
            this.btn_Up.TabIndex = 4;
            this.btn_Up.UseVisualStyleBackColor = true;
            this.btn_Up.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // btn_Down
            // 
            this.btn_Down.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Down.Image = ((global::System.Drawing.Image)(resources.GetObject("btn_Down.Image")));
            this.btn_Down.Location = new System.Drawing.Point(403, 72);
            this.btn_Down.Name = "btn_Down";
            this.btn_Down.Size = new System.Drawing.Size(24, 39);
            this.btn_Down.TabIndex = 5;
            this.btn_Down.UseVisualStyleBackColor = true;
            this.btn_Down.Click += new System.EventHandler(this.btn_Down_Click);
            // 
            // listBoxAll
            // 
            this.listBoxAll.FormattingEnabled = true;
            this.listBoxAll.Location = new System.Drawing.Point(12, 29);
            this.listBoxAll.Name = "listBoxAll";
            this.listBoxAll.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxAll.Size = new System.Drawing.Size(177, 199);
            this.listBoxAll.Sorted = true;
            this.listBoxAll.TabIndex = 6;
            // 
            // listBoxSelected
            // 
            this.lbSelectedFields.FormattingEnabled = true;
            this.lbSelectedFields.Location = new System.Drawing.Point(238, 29);
            this.lbSelectedFields.Name = "listBoxSelected";
            this.lbSelectedFields.Size = new System.Drawing.Size(159, 199);
            this.lbSelectedFields.TabIndex = 7;
            // 
            // btn_add1
            // 
            this.btn_add1.Location = new System.Drawing.Point(195, 29);
            this.btn_add1.Name = "btn_add1";
            this.btn_add1.Size = new System.Drawing.Size(37, 25);
            this.btn_add1.TabIndex = 8;
            this.btn_add1.Text = "＞";
            this.btn_add1.UseVisualStyleBackColor = true;
            this.btn_add1.Click += new System.EventHandler(this.Btn_add1_Click);
            //
            // btn_addAll
            //
            this.btn_addAll.Location = new System.Drawing.Point(195, 125);
            this.btn_addAll.Name = "btn_addAll";
            this.btn_addAll.Size = new System.Drawing.Size(37, 25);
            this.btn_addAll.TabIndex = 9;
            this.btn_addAll.Text = "<<";
            this.btn_addAll.UseVisualStyleBackColor = true;
            this.btn_addAll.Click += new System.EventHandler(this.btn_addAll_Click);
            // 
            // btn_removeAll
            // 
            this.btn_removeAll.Location = new System.Drawing.Point(195, 173);
            this.btn_removeAll.Name = "btn_removeAll";
            this.btn_removeAll.Size = new System.Drawing.Size(37, 25);
            this.btn_removeAll.TabIndex = 10;
            this.btn_removeAll.Text = ">>";
            this.btn_removeAll.UseVisualStyleBackColor = true;
            this.btn_removeAll.Click += new System.EventHandler(this.btn_removeAll_Click);
            // 
            // btn_remove1
            // 
            this.btn_remove1.Location = new System.Drawing.Point(195, 77);
            this.btn_remove1.Name = "btn_remove1";
            this.btn_remove1.Size = new System.Drawing.Size(37, 25);
            this.btn_remove1.TabIndex = 11;
            this.btn_remove1.Text = "＜";
            this.btn_remove1.UseVisualStyleBackColor = true;
            this.btn_remove1.Click += new System.EventHandler(this.btn_remove1_Click);
            // 
            // CustomizeColumnsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 268);
            this.Controls.Add(this.btn_remove1);
            this.Controls.Add(this.btn_removeAll);
            this.Controls.Add(this.btn_addAll);
            this.Controls.Add(this.btn_add1);
            this.Controls.Add(this.lbSelectedFields);
            this.Controls.Add(this.listBoxAll);
            this.Controls.Add(this.btn_Down);
            this.Controls.Add(this.btn_Up);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_accept);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomizeColumnsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CustomizeColumnsForm";
            this.Load += new System.EventHandler(this.CustomizeColumnsForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_Up;
        private System.Windows.Forms.Button btn_Down;
        private System.Windows.Forms.ListBox listBoxAll;
        private System.Windows.Forms.Button btn_add1;
        private System.Windows.Forms.Button btn_addAll;
        private System.Windows.Forms.Button btn_removeAll;
        private System.Windows.Forms.Button btn_remove1;
        internal System.Windows.Forms.Button btn_accept;
        protected internal System.Windows.Forms.ListBox lbSelectedFields;
    }
}
