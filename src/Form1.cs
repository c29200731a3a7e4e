/*
 * Runs a Windows Forms window that drives a USB temperature and humidity sensor through the ORiN2
 * CAO engine. Loading the form creates the engine and takes its first workspace. Connect adds a
 * controller to that workspace, and the LED, heater, version and timer handlers send Execute
 * commands to it. Disconnect and form closing remove the controller and release the COM objects.
 * Buttons that use caoCtrl start disabled and are enabled only after Connect succeeds, and caoCtrl
 * is null whenever no controller is attached.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ORiN2;
using ORiN2.interop.CAO;
using System.Runtime.InteropServices;

namespace Project
{
	public class Form1 : System.Windows.Forms.Form
	{
		// 動作設定により自動生成されたフィールド  
		private System.ComponentModel.IContainer	components;
		private System.Windows.Forms.Button btnConnect;
		private System.Windows.Forms.Button btnRedOn;
		private System.Windows.Forms.Button btnMeasureStart;
		private System.Windows.Forms.Label lblTemp;
		private System.Windows.Forms.Label lblHumid;
		private System.Windows.Forms.Button btnDisconnect;
		private System.Windows.Forms.Panel pnlGrn;
		private System.Windows.Forms.Panel pnlYlw;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox tBoxTemp;
		private System.Windows.Forms.Button btnVer;
		private System.Windows.Forms.TextBox tBoxHumid;
		private System.Windows.Forms.Button btnRedOff;
		private System.Windows.Forms.Button btnGrnOff;
		private System.Windows.Forms.Button btnGrnOn;
		private System.Windows.Forms.Button btnHtrOn;
		private System.Windows.Forms.Button btnHtrOff;
		private System.Windows.Forms.GroupBox gBoxHtr;
		private System.Windows.Forms.GroupBox gBoxRed;
		private System.Windows.Forms.GroupBox gBoxGrn;
		private System.Windows.Forms.Button btnMeasureStop;
		private System.Windows.Forms.Timer timerMeasure;

		private CaoEngine caoEng = null;
		private CaoWorkspaces caoWss = null;
		private CaoWorkspace caoWs = null;
		private CaoController caoCtrl = null;

		// Dispose処理上書き  
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// フォーム設定  
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を  
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnConnect = new System.Windows.Forms.Button();
			this.btnRedOn = new System.Windows.Forms.Button();
			this.btnMeasureStart = new System.Windows.Forms.Button();
			this.lblTemp = new System.Windows.Forms.Label();
			this.lblHumid = new System.Windows.Forms.Label();
			this.btnDisconnect = new System.Windows.Forms.Button();
			this.pnlGrn = new System.Windows.Forms.Panel();
			this.pnlYlw = new System.Windows.Forms.Panel();
			this.btnMeasureStop = new System.Windows.Forms.Button();
			this.gBoxGrn = new System.Windows.Forms.GroupBox();
			this.btnGrnOn = new System.Windows.Forms.Button();
			this.btnGrnOff = new System.Windows.Forms.Button();
			this.gBoxRed = new System.Windows.Forms.GroupBox();
			this.btnRedOff = new System.Windows.Forms.Button();
			this.gBoxHtr = new System.Windows.Forms.GroupBox();
			this.btnHtrOn = new System.Windows.Forms.Button();
			this.btnHtrOff = new System.Windows.Forms.Button();
			this.tBoxHumid = new System.Windows.Forms.TextBox();
			this.btnVer = new System.Windows.Forms.Button();
			this.tBoxTemp = new System.Windows.Forms.TextBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.timerMeasure = new System.Windows.Forms.Timer(this.components);
			this.pnlGrn.SuspendLayout();
			this.pnlYlw.SuspendLayout();
			this.gBoxGrn.SuspendLayout();
			this.gBoxRed.SuspendLayout();
			this.gBoxHtr.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnConnect
			// 
			this.btnConnect.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnConnect.Location = new System.Drawing.Point(12, 18);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new System.Drawing.Size(192, 39);
			this.btnConnect.TabIndex = 4;
			this.btnConnect.Text = "Connect";
			this.btnConnect.UseVisualStyleBackColor = true;
			this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
			// 
			// btnRedOn
			// 
			this.btnRedOn.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRedOn.Enabled = false;
			this.btnRedOn.Location = new System.Drawing.Point(14, 18);
			this.btnRedOn.Name = "btnRedOn";
			this.btnRedOn.Size = new System.Drawing.Size(64, 23);
			this.btnRedOn.TabIndex = 5;
			this.btnRedOn.Text = "ON";
			this.btnRedOn.UseVisualStyleBackColor = true;
			this.btnRedOn.Click += new System.EventHandler(this.btnRedOn_Click);
			// 
			// btnMeasureStart
			// 
			this.btnMeasureStart.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnMeasureStart.Enabled = false;
			this.btnMeasureStart.Location = new System.Drawing.Point(338, 36);
			this.btnMeasureStart.Name = "btnMeasureStart";
			this.btnMeasureStart.Size = new System.Drawing.Size(78, 71);
			this.btnMeasureStart.TabIndex = 8;
			this.btnMeasureStart.Text = "Measure Start";
			this.btnMeasureStart.UseVisualStyleBackColor = true;
			this.btnMeasureStart.Click += new System.EventHandler(this.btnMeasureStart_Click);
			// 
			// lblTemp
			// 
			this.lblTemp.AutoSize = true;
			this.lblTemp.Location = new System.Drawing.Point(10, 21);
			this.lblTemp.Name = "lblTemp";
			this.lblTemp.Size = new System.Drawing.Size(95, 12);
			this.lblTemp.TabIndex = 21;
			this.lblTemp.Text = "Temperature [℃]:";
			// 
			// lblHumid
			// 
			this.lblHumid.AutoSize = true;
			this.lblHumid.Location = new System.Drawing.Point(10, 129);
			this.lblHumid.Name = "lblHumid";
			this.lblHumid.Size = new System.Drawing.Size(73, 12);
			this.lblHumid.TabIndex = 22;
			this.lblHumid.Text = "Humid [%RH]:";
			// 
			// btnDisconnect
			// 
			this.btnDisconnect.Enabled = false;
			this.btnDisconnect.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnDisconnect.Location = new System.Drawing.Point(224, 18);
			this.btnDisconnect.Name = "btnDisconnect";
			this.btnDisconnect.Size = new System.Drawing.Size(192, 39);
			this.btnDisconnect.TabIndex = 32;
			this.btnDisconnect.Text = "Disconnect";
			this.btnDisconnect.UseVisualStyleBackColor = true;
			this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
			// 
			// pnlGrn
			// 
			this.pnlGrn.BackColor = System.Drawing.Color.Lime;
			this.pnlGrn.Controls.Add(this.btnDisconnect);
			this.pnlGrn.Controls.Add(this.btnConnect);
			this.pnlGrn.Location = new System.Drawing.Point(12, 45);
			this.pnlGrn.Name = "pnlGrn";
			this.pnlGrn.Size = new System.Drawing.Size(432, 73);
			this.pnlGrn.TabIndex = 0;
			// 
			// pnlYlw
			// 
			this.pnlYlw.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.pnlYlw.Controls.Add(this.btnMeasureStop);
			this.pnlYlw.Controls.Add(this.gBoxGrn);
			this.pnlYlw.Controls.Add(this.gBoxRed);
			this.pnlYlw.Controls.Add(this.gBoxHtr);
			this.pnlYlw.Controls.Add(this.tBoxHumid);
			this.pnlYlw.Controls.Add(this.btnVer);
			this.pnlYlw.Controls.Add(this.tBoxTemp);
			this.pnlYlw.Controls.Add(this.lblHumid);
			this.pnlYlw.Controls.Add(this.lblTemp);
			this.pnlYlw.Controls.Add(this.btnMeasureStart);
			this.pnlYlw.Location = new System.Drawing.Point(12, 124);
			this.pnlYlw.Name = "pnlYlw";
			this.pnlYlw.Size = new System.Drawing.Size(432, 314);
			this.pnlYlw.TabIndex = 31;
			// 
			// btnMeasureStop
			// 
			this.btnMeasureStop.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnMeasureStop.Enabled = false;
			this.btnMeasureStop.Location = new System.Drawing.Point(338, 144);
			this.btnMeasureStop.Name = "btnMeasureStop";
			this.btnMeasureStop.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnMeasureStop.Size = new System.Drawing.Size(78, 71);
			this.btnMeasureStop.TabIndex = 72;
			this.btnMeasureStop.Text = "Measure Stop";
			this.btnMeasureStop.UseVisualStyleBackColor = true;
			this.btnMeasureStop.Click += new System.EventHandler(this.btnMeasureStop_Click);
			// 
			// gBoxGrn
			// 
			this.gBoxGrn.BackColor = System.Drawing.Color.Transparent;
			this.gBoxGrn.Controls.Add(this.btnGrnOn);
			this.gBoxGrn.Controls.Add(this.btnGrnOff);
			this.gBoxGrn.Location = new System.Drawing.Point(12, 221);
			this.gBoxGrn.Name = "gBoxGrn";
			this.gBoxGrn.Size = new System.Drawing.Size(93, 78);
			this.gBoxGrn.TabIndex = 71;
			this.gBoxGrn.TabStop = false;
			this.gBoxGrn.Text = "LED: Green";
			// 
			// btnGrnOn
			// 
			this.btnGrnOn.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnGrnOn.Enabled = false;
			this.btnGrnOn.Location = new System.Drawing.Point(14, 18);
			this.btnGrnOn.Name = "btnGrnOn";
			this.btnGrnOn.Size = new System.Drawing.Size(64, 23);
			this.btnGrnOn.TabIndex = 65;
			this.btnGrnOn.Text = "ON";
			this.btnGrnOn.UseVisualStyleBackColor = true;
			this.btnGrnOn.Click += new System.EventHandler(this.btnGrnOn_Click);
			// 
			// btnGrnOff
			// 
			this.btnGrnOff.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnGrnOff.Enabled = false;
			this.btnGrnOff.Location = new System.Drawing.Point(14, 47);
			this.btnGrnOff.Name = "btnGrnOff";
			this.btnGrnOff.Size = new System.Drawing.Size(64, 23);
			this.btnGrnOff.TabIndex = 66;
			this.btnGrnOff.Text = "OFF";
			this.btnGrnOff.UseVisualStyleBackColor = true;
			this.btnGrnOff.Click += new System.EventHandler(this.btnGrnOff_Click);
			// 
			// gBoxRed
			// 
			this.gBoxRed.BackColor = System.Drawing.Color.Transparent;
			this.gBoxRed.Controls.Add(this.btnRedOn);
			this.gBoxRed.Controls.Add(this.btnRedOff);
			this.gBoxRed.Location = new System.Drawing.Point(125, 221);
			this.gBoxRed.Name = "gBoxRed";
			this.gBoxRed.Size = new System.Drawing.Size(93, 78);
			this.gBoxRed.TabIndex = 70;
			this.gBoxRed.TabStop = false;
			this.gBoxRed.Text = "LED: Red";
			// 
			// btnRedOff
			// 
			this.btnRedOff.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRedOff.Enabled = false;
			this.btnRedOff.Location = new System.Drawing.Point(14, 47);
			this.btnRedOff.Name = "btnRedOff";
			this.btnRedOff.Size = new System.Drawing.Size(64, 23);
			this.btnRedOff.TabIndex = 64;
			this.btnRedOff.Text = "OFF";
			this.btnRedOff.UseVisualStyleBackColor = true;
			this.btnRedOff.Click += new System.EventHandler(this.btnRedOff_Click);
			// 
			// gBoxHtr
			// 
			this.gBoxHtr.BackColor = System.Drawing.Color.Transparent;
			this.gBoxHtr.Controls.Add(this.btnHtrOn);
			this.gBoxHtr.Controls.Add(this.btnHtrOff);
			this.gBoxHtr.Location = new System.Drawing.Point(239, 221);
			this.gBoxHtr.Name = "gBoxHtr";
			this.gBoxHtr.Size = new System.Drawing.Size(93, 78);
			this.gBoxHtr.TabIndex = 69;
			this.gBoxHtr.TabStop = false;
			this.gBoxHtr.Text = "Heater";
			// 
			// btnHtrOn
			// 
			this.btnHtrOn.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHtrOn.Enabled = false;
			this.btnHtrOn.Location = new System.Drawing.Point(14, 18);
			this.btnHtrOn.Name = "btnHtrOn";
			this.btnHtrOn.Size = new System.Drawing.Size(64, 23);
			this.btnHtrOn.TabIndex = 68;
			this.btnHtrOn.Text = "ON";
			this.btnHtrOn.UseVisualStyleBackColor = true;
			this.btnHtrOn.Click += new System.EventHandler(this.btnHtrOn_Click);
			// 
			// btnHtrOff
			// 
			this.btnHtrOff.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHtrOff.Enabled = false;
			this.btnHtrOff.Location = new System.Drawing.Point(14, 49);
			this.btnHtrOff.Name = "btnHtrOff";
			this.btnHtrOff.Size = new System.Drawing.Size(64, 23);
			this.btnHtrOff.TabIndex = 67;
			this.btnHtrOff.Text = "OFF";
			this.btnHtrOff.UseVisualStyleBackColor = true;
			this.btnHtrOff.Click += new System.EventHandler(this.btnHtrOff_Click);
			// 
			// tBoxHumid
			// 
			this.tBoxHumid.Font = new System.Drawing.Font("MS UI Gothic", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.tBoxHumid.Location = new System.Drawing.Point(12, 144);
			this.tBoxHumid.Name = "tBoxHumid";
			this.tBoxHumid.Size = new System.Drawing.Size(320, 71);
			this.tBoxHumid.TabIndex = 56;
			// 
			// btnVer
			// 
			this.btnVer.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnVer.Enabled = false;
			this.btnVer.Location = new System.Drawing.Point(338, 253);
			this.btnVer.Name = "btnVer";
			this.btnVer.Size = new System.Drawing.Size(78, 23);
			this.btnVer.TabIndex = 55;
			this.btnVer.Text = "Version";
			this.btnVer.UseVisualStyleBackColor = true;
			this.btnVer.Click += new System.EventHandler(this.btnVer_Click);
			// 
			// tBoxTemp
			// 
			this.tBoxTemp.Font = new System.Drawing.Font("MS UI Gothic", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.tBoxTemp.Location = new System.Drawing.Point(12, 36);
			this.tBoxTemp.Name = "tBoxTemp";
			this.tBoxTemp.Size = new System.Drawing.Size(320, 71);
			this.tBoxTemp.TabIndex = 51;
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblTitle.Location = new System.Drawing.Point(49, 9);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(352, 24);
			this.lblTitle.TabIndex = 50;
			this.lblTitle.Text = "CaoProv.StrawberryLinux.USBRH2";
			// 
			// timerMeasure
			// 
			this.timerMeasure.Tick += new System.EventHandler(this.timerMeasure_Tick);
			// 
			// Form1
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(457, 450);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.pnlYlw);
			this.Controls.Add(this.pnlGrn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form1";
			this.Text = "CaoProv.StrawberryLinux.USBRH2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.pnlGrn.ResumeLayout(false);
			this.pnlYlw.ResumeLayout(false);
			this.pnlYlw.PerformLayout();
			this.gBoxGrn.ResumeLayout(false);
			this.gBoxRed.ResumeLayout(false);
			this.gBoxHtr.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		/// <summary> 
		///	 コンストラクタ  
		///  初期化処理を InitializeComponent 内に記述してください。 
		/// </summary>  
		public Form1()
		{
			//  
			// コンポーネントの初期化  
			//  
			InitializeComponent();
			// The interval is in milliseconds, so once Measure Start runs the timer, the sensor is
			// read twice a second.
			timerMeasure.Interval = 500;
		}


		/// <summary>
		/// Form1_Load
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			// If engine creation fails, the error is shown and caoWs stays null, so Connect later
			// throws at AddController and reports a failed connection.
			try
			{
				// オブジェクトの作成と初期化  
				this.caoEng = new CaoEngineClass();
				this.caoWss = this.caoEng.Workspaces;
				// Item(0) takes the first workspace, and every controller this form adds goes into
				// it.
				this.caoWs = this.caoWss.Item(0);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message.ToString());
			}
		}


		/// <summary>
		/// フォームを閉じた時の処理
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stops the timer and removes any controller before the objects it belongs to are
			// released below; when nothing is connected, caoCtrl is null and the call only resets
			// the buttons.
			btnDisconnect_Click(sender,e);	// 動作中に終了したとき向け

			// Releases in the reverse order of creation (workspace, collection, engine) and nulls
			// each field so no handler reaches a released object.
			if(this.caoWs != null)
			{
				if(Marshal.IsComObject(this.caoWs)) Marshal.ReleaseComObject(this.caoWs);
				this.caoWs = null;
			}
			if(this.caoWss != null)
			{
				if(Marshal.IsComObject(this.caoWss)) Marshal.ReleaseComObject(this.caoWss);
				this.caoWss = null;
			}
			if(this.caoEng != null)
			{
				if(Marshal.IsComObject(this.caoEng)) Marshal.ReleaseComObject(this.caoEng);
				this.caoEng = null;
			}
		}


		/// <summary>
		/// btnConnect_Click
		/// USBRHへの接続
		/// </summary>
		private void btnConnect_Click(object sender, EventArgs e)
		{
			try
			{
				// The first argument names the controller, and Disconnect later removes it by that
				// name via caoCtrl.Name; the second selects the provider.
				this.caoCtrl = this.caoWs.AddController("USBRH","CaoProv.StrawberryLinux.USBRH2","","");
				// Drives every output to a known state: the pairs {0,0} and {1,0} are the ones the
				// green and red Off handlers send, and heater 0 is heater off; that is why only
				// the On buttons are enabled below.
				int[] param = {0,0};
				this.caoCtrl.Execute("ControlIO",param);
				int[] param2 = {1,0};
				this.caoCtrl.Execute("ControlIO",param2);
				this.caoCtrl.Execute("SetHeater",0);
				btnConnect.Enabled = false;
				btnDisconnect.Enabled = true;
				btnVer.Enabled = true;
				btnMeasureStart.Enabled = true;
				btnMeasureStop.Enabled = false;
				btnGrnOn.Enabled = true;
				btnRedOn.Enabled = true;
				btnHtrOn.Enabled = true;
			}
			catch(Exception ex)
			{
				// Undoes a half-made connection: if AddController succeeded but a later command
				// threw, caoCtrl is non-null and gets removed; otherwise only the buttons are
				// reset.
				btnDisconnect_Click(sender,e);
				MessageBox.Show("USBRHの接続に失敗しました。\n" + ex.Message.ToString(),"Failed to connect USBRH.", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
			
		}


		/// <summary>
		/// btnDisconnect_Click
		/// USBRHとの接続解除
		/// </summary>
		private void btnDisconnect_Click(object sender, EventArgs e) 
		{
			try
			{
				// Stopping first keeps a Tick from calling Execute on a controller that is about
				// to be released.
				timerMeasure.Stop();
				if(this.caoCtrl != null)
				{
					try
					{
						// Repeats the reset from Connect so the LEDs and heater are off when the
						// device is let go.
						int[] param = {0,0};
						this.caoCtrl.Execute("ControlIO",param);
						int[] param2 = {1,0};
						this.caoCtrl.Execute("ControlIO",param2);
						this.caoCtrl.Execute("SetHeater",0);
					}
					finally
					{
						// Removed and released even when the sensor does not answer above.
						CaoControllers caoCtrls = caoWs.Controllers;
						// Removes the controller from the workspace by name, then releases the
						// wrappers for it and the collection; nulling caoCtrl makes a second
						// Disconnect skip this block.
						caoCtrls.Remove(caoCtrl.Name);
						if(Marshal.IsComObject(caoCtrl)) Marshal.ReleaseComObject(caoCtrl);
						caoCtrl = null;
						if(Marshal.IsComObject(caoCtrls)) Marshal.ReleaseComObject(caoCtrls);
						caoCtrls = null;
					}
				}
				// An exception from the commands or the cleanup above skips this reset and goes
				// straight to the message below.
				btnConnect.Enabled = true;
				btnDisconnect.Enabled = false;
				btnVer.Enabled = false;
				btnMeasureStart.Enabled = false;
				btnMeasureStop.Enabled = false;
				btnGrnOn.Enabled = false;
				btnGrnOff.Enabled = false;
				btnRedOn.Enabled = false;
				btnRedOff.Enabled = false;
				btnHtrOn.Enabled = false;
				btnHtrOff.Enabled = false;
			}
			catch(Exception ex)
			{
				MessageBox.Show("USBRHの切断に失敗しました。\n" + ex.Message.ToString(),"Failed to disconnect USBRH.", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}


		/// <summary>
		/// btnVer_Click
		/// </summary>
		private void btnVer_Click(object sender, EventArgs e)
		{
			try
			{
				// The result of GetVers is shown through ToString without checking its type.
				object ver = caoCtrl.Execute("GetVers","");
				MessageBox.Show("Firmware Version: " + ver.ToString(),"Version Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				MessageBox.Show("バージョン情報の取得に失敗しました。\n" + ex.Message.ToString(),"Failed to get Version Information.",
					MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}


		/// <summary>
		/// btnGrnOn_Click
		/// Greenランプのオン
		/// </summary>
		private void btnGrnOn_Click(object sender, EventArgs e)
		{
			try
			{
				// The first element picks the output (0 in the green handlers, 1 in the red ones)
				// and the second is 1 for on, 0 for off.
				int[] param = {0,1};
				caoCtrl.Execute("ControlIO",param);
				// Buttons swap only after Execute returns, so on failure they still match the last
				// state that was set.
				btnGrnOn.Enabled = false;
				btnGrnOff.Enabled = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show("LEDの制御に失敗しました。\n" + ex.Message.ToString(),"Failed to turn Green LED ON.", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}


		/// <summary>
		/// btnGrnOff_Click
		/// Greenランプのオフ
		/// </summary>
		private void btnGrnOff_Click(object sender, EventArgs e)
		{
			try
			{
				int[] param = {0,0};
				caoCtrl.Execute("ControlIO",param);
				btnGrnOn.Enabled = true;
				btnGrnOff.Enabled = false;
			}
			catch(Exception ex)
			{
				MessageBox.Show("LEDの制御に失敗しました。\n" + ex.Message.ToString(),"Failed to turn Green LED OFF.", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}


		/// <summary>
		/// btnRedOn_Click
		/// Redランプのオン
		/// </summary>
		private void btnRedOn_Click(object sender, EventArgs e)
		{
			try
			{
				int[] param = {1,1};
				caoCtrl.Execute("ControlIO",param);
				btnRedOff.Enabled = true;
				btnRedOn.Enabled = false;
			}
			catch(Exception ex)
			{
				MessageBox.Show("LEDの制御に失敗しました。\n" + ex.Message.ToString(),"Failed to turn Red LED ON.", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}
	
		
		/// <summary>
		/// btnRedOff_Click
		/// Redランプのオフ
		/// </summary>
		private void btnRedOff_Click(object sender, EventArgs e)
		{
			try
			{
				int[] param = {1,0};
				caoCtrl.Execute("ControlIO",param);
				btnRedOff.Enabled = false;
				btnRedOn.Enabled = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show("LEDの制御に失敗しました。\n" + ex.Message.ToString(),"Failed to turn Red LED OFF.", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}


		/// <summary>
		/// btnHtrOn_Click
		/// ヒーターのオン
		/// </summary>
		private void btnHtrOn_Click(object sender, EventArgs e)
		{
			try
			{
				// Argument 1 turns the heater on and 0 turns it off, as in btnHtrOff_Click.
				caoCtrl.Execute("SetHeater",1);
				btnHtrOn.Enabled = false;
				btnHtrOff.Enabled = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show("ヒータの制御に失敗しました。\n" + ex.Message.ToString(),"Failed to set Heater ON.", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}

		
		/// <summary>
		/// btnHtrOff_Click
		/// ヒーターのオフ
		/// </summary>
		private void btnHtrOff_Click(object sender, EventArgs e)
		{
			try
			{
				caoCtrl.Execute("SetHeater",0);
				btnHtrOff.Enabled = false;
				btnHtrOn.Enabled = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show("ヒータの制御に失敗しました。\n" + ex.Message.ToString(),"Failed to set Heater OFF.", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}


		/// <summary>
		/// btnMeasureStart_Click
		/// タイマースタート
		/// </summary>
		private void btnMeasureStart_Click(object sender, EventArgs e) 
		{
			// Swapping the enabled buttons keeps the timer from being started twice.
			timerMeasure.Start();
			btnMeasureStart.Enabled = false;
			btnMeasureStop.Enabled = true;
		}


		/// <summary>
		/// btnMeasureStop_Click
		/// タイマーストップ
		/// </summary>
		private void btnMeasureStop_Click(object sender, EventArgs e) 
		{
			timerMeasure.Stop();
			btnMeasureStart.Enabled = true;
			btnMeasureStop.Enabled = false;
		}


		/// <summary>
		/// timerMeasure_Tick
		/// 温度と湿度の測定
		/// </summary>
		private void timerMeasure_Tick(object sender, EventArgs e) 
		{
			try
			{
				// The result is cast to double[], with index 0 going to the temperature box and
				// index 1 to the humidity box; a result of another type or a shorter array throws
				// into the catch.
				double[] temphumid = (double[])caoCtrl.Execute("GetTempHumidTrue","");
				tBoxTemp.Text = temphumid[0].ToString();
				tBoxHumid.Text = temphumid[1].ToString();
			}
			catch(Exception ex)
			{
				// Polling stops on the first failure, so the error box is not raised again on
				// every 500 ms tick.
				timerMeasure.Stop();
				MessageBox.Show("温度・湿度の取得に失敗しました。\n" + ex.Message.ToString(),"Failed to get Temperature & Humid.",
					MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}
	}
}
