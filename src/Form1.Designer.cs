namespace SocketPrinterBuilder 
{
	partial class Form1
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

	
		
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.btn_SelectRIP = new System.Windows.Forms.Button();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cb_PortOnly = new System.Windows.Forms.CheckBox();
			this.btn_Create = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.l_RIPpath = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Items.AddRange(new object[] {
            "SDPRIP_TDP",
            "SDP-Eco1630",
            "FREDIA",
            "Magnus",
            "SDP-a2500V",
            "FT-R 5055 (Katana)",
            "Other"});
			this.comboBox1.Location = new System.Drawing.Point(14, 20);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(121, 20);
			this.comboBox1.TabIndex = 7;
			this.comboBox1.Text = "SDPRIP_TDP";
			// 
			// btn_SelectRIP
			// 
			this.btn_SelectRIP.Location = new System.Drawing.Point(30, 12);
			this.btn_SelectRIP.Name = "btn_SelectRIP";
			this.btn_SelectRIP.Size = new System.Drawing.Size(99, 23);
			this.btn_SelectRIP.TabIndex = 8;
			this.btn_SelectRIP.Text = "SDP-RIP選択";
			this.btn_SelectRIP.UseVisualStyleBackColor = true;
			this.btn_SelectRIP.Click += new System.EventHandler(this.btn_SelectRIP_Click);
			// 
			// listBox1
			// 
			this.listBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 12;
			this.listBox1.Location = new System.Drawing.Point(69, 57);
			this.listBox1.Name = "listBox1";
			this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listBox1.Size = new System.Drawing.Size(379, 148);
			this.listBox1.TabIndex = 9;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(69, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 12);
			this.label1.TabIndex = 10;
			this.label1.Text = "SocketInputチャンネル\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000Port#\u3000\u3000\u3000\u3000\u3000ページ設定";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 12);
			this.label2.TabIndex = 11;
			this.label2.Text = "デバイス";
			// 
			// cb_PortOnly
			// 
			this.cb_PortOnly.AutoSize = true;
			this.cb_PortOnly.Location = new System.Drawing.Point(174, 54);
			this.cb_PortOnly.Name = "cb_PortOnly";
			this.cb_PortOnly.Size = new System.Drawing.Size(256, 16);
			this.cb_PortOnly.TabIndex = 12;
			this.cb_PortOnly.Text = "ポートのみ作成する（NT-Inputからの置き換え時）";
			this.cb_PortOnly.UseVisualStyleBackColor = true;
			this.cb_PortOnly.CheckedChanged += new System.EventHandler(this.cb_PortOnly_CheckedChanged);
			// 
			// btn_Create
			// 
			this.btn_Create.Enabled = false;
			this.btn_Create.Location = new System.Drawing.Point(174, 11);
			this.btn_Create.Name = "btn_Create";
			this.btn_Create.Size = new System.Drawing.Size(75, 37);
			this.btn_Create.TabIndex = 13;
			this.btn_Create.Text = "プリンタ作成";
			this.btn_Create.UseVisualStyleBackColor = true;
			this.btn_Create.Click += new System.EventHandler(this.btn_Create_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.cb_PortOnly);
			this.panel1.Controls.Add(this.btn_Create);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Location = new System.Drawing.Point(69, 211);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(428, 90);
			this.panel1.TabIndex = 14;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(366, 307);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 12);
			this.label3.TabIndex = 15;
			this.label3.Text = "label3";
			// 
			// l_RIPpath
			// 
			this.l_RIPpath.AutoSize = true;
			this.l_RIPpath.Location = new System.Drawing.Point(148, 12);
			this.l_RIPpath.Name = "l_RIPpath";
			this.l_RIPpath.Size = new System.Drawing.Size(35, 12);
			this.l_RIPpath.TabIndex = 16;
			this.l_RIPpath.Text = "label4";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(527, 328);
			this.Controls.Add(this.l_RIPpath);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.btn_SelectRIP);
			this.Name = "Form1";
			this.Text = "Socketプリンタ作成";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button btn_SelectRIP;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox cb_PortOnly;
		private System.Windows.Forms.Button btn_Create;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label l_RIPpath;
	}
}	
