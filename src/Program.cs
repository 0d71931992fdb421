/*
 * Starts the application: turns on visual styles and GDI+ text rendering, then runs Form1 on the
 * STA thread until it closes.
 */
namespace SocketPrinterBuilder
{
    using System;
    using System.Windows.Forms;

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
