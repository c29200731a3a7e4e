/*
 * Starts the Windows Forms message loop on a single-threaded apartment thread, with Form1 as the
 * main window.
 */
using System;
using System.Windows.Forms;

namespace Project
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
		}
	}
}
