namespace OGSNET
{
    partial class SettingForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbPlugin = new System.Windows.Forms.ComboBox();
            this.rdOperation = new System.Windows.Forms.RadioButton();
            this.rdGame = new System.Windows.Forms.RadioButton();
            this.plPluginRd = new System.Windows.Forms.Panel();
            this.lbUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.cmbAccount = new System.Windows.Forms.ComboBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lbDescription = new System.Windows.Forms.Label();
            this.lbComment = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnDeleteList = new System.Windows.Forms.Button();
            this.btnAddList = new System.Windows.Forms.Button();
            this.plPluginRd.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbPlugin
            // 
            this.cmbPlugin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlugin.FormattingEnabled = true;
            this.cmbPlugin.Location = new System.Drawing.Point(138, 11);
            this.cmbPlugin.Name = "cmbPlugin";
            this.cmbPlugin.Size = new System.Drawing.Size(353, 20);
            this.cmbPlugin.TabIndex = 1;
            this.cmbPlugin.SelectedIndexChanged += new System.EventHandler(this.cmbPlugin_SelectedIndexChanged);
            // 
            // rdOperation
            // 
            this.rdOperation.AutoSize = true;
            this.rdOperation.Checked = true;
            this.rdOperation.Location = new System.Drawing.Point(3, 3);
            this.rdOperation.Name = "rdOperation";
            this.rdOperation.Size = new System.Drawing.Size(47, 16);
            this.rdOperation.TabIndex = 0;
            this.rdOperation.TabStop = true;
            this.rdOperation.Text = "運営";
            this.rdOperation.UseVisualStyleBackColor = true;
            this.rdOperation.CheckedChanged += new System.EventHandler(this.rdOperation_CheckedChanged);
            // 
            // rdGame
            // 
            this.rdGame.AutoSize = true;
            this.rdGame.Location = new System.Drawing.Point(56, 3);
            this.rdGame.Name = "rdGame";
            this.rdGame.Size = new System.Drawing.Size(53, 16);
            this.rdGame.TabIndex = 1;
            this.rdGame.Text = "ゲーム";
            this.rdGame.UseVisualStyleBackColor = true;
            this.rdGame.CheckedChanged += new System.EventHandler(this.rdGame_CheckedChanged);
            // 
            // plPluginRd
            // 
            this.plPluginRd.Controls.Add(this.rdOperation);
            this.plPluginRd.Controls.Add(this.rdGame);
            this.plPluginRd.Location = new System.Drawing.Point(13, 12);
            this.plPluginRd.Name = "plPluginRd";
            this.plPluginRd.Size = new System.Drawing.Size(119, 19);
            this.plPluginRd.TabIndex = 0;
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new System.Drawing.Point(11, 47);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(57, 12);
            this.lbUserName.TabIndex = 3;
            this.lbUserName.Text = "ユーザー名";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(74, 44);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(147, 19);
            this.txtUserName.TabIndex = 2;
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(12, 76);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(52, 12);
            this.lbPassword.TabIndex = 4;
            this.lbPassword.Text = "パスワード";
            // 
            // txtPassword
            // 
            this.txtPassword.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPassword.Location = new System.Drawing.Point(75, 73);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(147, 19);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(165, 98);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(57, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cmbAccount
            // 
            this.cmbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccount.FormattingEnabled = true;
            this.cmbAccount.Location = new System.Drawing.Point(14, 138);
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.Size = new System.Drawing.Size(208, 20);
            this.cmbAccount.TabIndex = 6;
            // 
            // btnRemove
            // 
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(165, 165);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(56, 23);
            this.btnRemove.TabIndex = 8;
            this.btnRemove.Text = "削除";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // lbDescription
            // 
            this.lbDescription.Location = new System.Drawing.Point(12, 201);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(461, 77);
            this.lbDescription.TabIndex = 9;
            this.lbDescription.Text = "運営プラグインのアカウントを追加すると、その運営プラグインを利用するすべてのゲ" +
                "ームで利用できます。\r\n\r\nゲームプラグインを一覧へ追加すると、運営プラグインへ追加された" +
                "アカウントで利用できます。\r\nゲームプラグインへアカウントを追加すると、そのゲームプラグイン" +
                "のみで利用できるアカウントが追加されます。";
            // 
            // lbComment
            // 
            this.lbComment.Location = new System.Drawing.Point(237, 47);
            this.lbComment.Name = "lbComment";
            this.lbComment.Size = new System.Drawing.Size(254, 141);
            this.lbComment.TabIndex = 10;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(416, 297);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnDeleteList
            // 
            this.btnDeleteList.Enabled = false;
            this.btnDeleteList.Location = new System.Drawing.Point(75, 165);
            this.btnDeleteList.Name = "btnDeleteList";
            this.btnDeleteList.Size = new System.Drawing.Size(84, 23);
            this.btnDeleteList.TabIndex = 8;
            this.btnDeleteList.Text = "一覧から削除";
            this.btnDeleteList.UseVisualStyleBackColor = true;
            this.btnDeleteList.Click += new System.EventHandler(this.btnDeleteList_Click);
            // 
            // btnAddList
            // 
            this.btnAddList.Enabled = false;
            this.btnAddList.Location = new System.Drawing.Point(75, 98);
            this.btnAddList.Name = "btnAddList";
            this.btnAddList.Size = new System.Drawing.Size(84, 23);
            this.btnAddList.TabIndex = 8;
            this.btnAddList.Text = "一覧へ追加";
            this.btnAddList.UseVisualStyleBackColor = true;
            this.btnAddList.Click += new System.EventHandler(this.btnAddList_Click);
            // 
            // SettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(503, 332);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbComment);
            this.Controls.Add(this.lbDescription);
            this.Controls.Add(this.btnAddList);
            this.Controls.Add(this.btnDeleteList);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.cmbAccount);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lbUserName);
            this.Controls.Add(this.plPluginRd);
            this.Controls.Add(this.cmbPlugin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingForm";
            this.Text = "設定";
            this.plPluginRd.ResumeLayout(false);
            this.plPluginRd.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbPlugin;
        private System.Windows.Forms.RadioButton rdOperation;
        private System.Windows.Forms.RadioButton rdGame;
        private System.Windows.Forms.Panel plPluginRd;
        private System.Windows.Forms.Label lbUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ComboBox cmbAccount;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.Label lbComment;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnDeleteList;
        private System.Windows.Forms.Button btnAddList;
    }
}
