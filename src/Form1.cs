/*
 * Lists the SocketInput channels found in the RIP's SW\Config\inputs file and creates raw TCP/IP
 * printer ports, and optionally printers, for the channels picked in the list box. On load the
 * form takes this machine's first IPv4 address, reads the existing Standard TCP/IP ports from the
 * registry, finds the SDP-RIP folder, then parses the channels into the Inputs arrays and the list
 * box. Ports and printers are made by shell commands run one after another through _RunCommand.
 * After printers are created, ports and channels are read again, so rows whose port number already
 * exists for this machine get a '*' mark.
 */
namespace SocketPrinterBuilder
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.Win32;

    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This machine's IPv4 address; new ports point at it, and existing ports count as "set up"
        /// only if they point at it.
        /// </summary>
        private string Ip;
        /// <summary>
        /// Folder of the running exe; the relative PPD path used for printer installs is resolved
        /// from here.
        /// </summary>
        private string ApPath;
        /// <summary>
        /// SDP-RIP folder, always ending in a backslash so file names can be appended directly.
        /// </summary>
        private string RipPath;
        /// <summary>
        /// Three parallel arrays of 100 entries each: [0] channel names, [1] port numbers, [2] page
        /// setups, indexed like the list box rows.
        /// </summary>
        private string[][] Inputs;
        private string[] CurrentPorts;
        /// <summary>
        /// Parallel to CurrentPorts; holds the port number for ports aimed at Ip and "" for all
        /// others.
        /// </summary>
        private string[] CurrPortNums;

        void Form1_Load(object sender, EventArgs e)
        {
            //ローカルののIPを取得
            Inputs = new string[3][] { new string[100], new string[100], new string[100] };
            Ip = "";
            // An empty host name returns the entries for the local machine; the first address
            // without ':' (not IPv6) is used.
            System.Net.IPHostEntry IPhostEntry = Dns.GetHostEntry("");
            //AddressListをループする。
            foreach (System.Net.IPAddress address in IPhostEntry.AddressList)
            {
                //IPアドレスを文字列で取得
                string str = address.ToString();
                //IPv4のときだけ、表示する
                if (str.Contains(":") == false)
                {
                    Ip = str;
                    break;
                }
            }
            label3.Text = Ip;

            ApPath = AppDomain.CurrentDomain.BaseDirectory;
            // Must run after Ip is set, because port numbers are kept only for ports whose address
            // equals Ip.
            _GetCurrentPorts();
            RipPath = "";
            //EXEのフォルダの２個上にSDP-RIP.exeがあるかどうか
            if (File.Exists(ApPath + @"..\..\SDP-RIP.exe")) RipPath = ApPath + @"..\..\";
            //EXEのフォルダの１個上にSDP-RIP.exeがあるかどうか
            if (File.Exists(ApPath + @"..\SDP-RIP.exe")) RipPath = ApPath + @"..\";
            //EXEのフォルダにSDP-RIP.exeがあるかどうか
            if (File.Exists(ApPath + "SDP-RIP.exe")) RipPath = ApPath ;
            if (RipPath == "")
            {
                // Starting folder for the dialog; if the user cancels, the application exits.
                RipPath = @"d:\";
                if (_GetRipPath() == false) Environment.Exit(0);
            }
            GetInputChannels();
            l_RIPpath.Text = RipPath;
        }

        /// <summary>
        /// Reads the registered ports into CurrentPorts and their numbers into CurrPortNums.
        /// </summary>
        private void _GetCurrentPorts()
        {
            //ポート一覧取得にはレジストリ操作が必要
            string RegPath = @"SYSTEM\CurrentControlSet\Control\Print\Monitors\Standard TCP/IP Port\Ports\";
            RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegPath);
            try
            {
                CurrentPorts = reg.GetSubKeyNames();
                CurrPortNums = new string[CurrentPorts.Length];
                for (int i = 0; i < CurrentPorts.Length; i++)
                {
                    string RegPath2 = RegPath + CurrentPorts[i];
                    RegistryKey reg2 = Registry.LocalMachine.OpenSubKey(RegPath2);
                    string ip = (string)reg2.GetValue("IPAddress");
                    // A port with an empty IPAddress value is matched by its HostName instead.
                    if (ip == "")
                    {
                        ip = (string)reg2.GetValue("HostName");
                    }
                    CurrPortNums[i] = "";
                    if (ip == Ip)
                    {
                        int n = (int)reg2.GetValue("PortNumber");
                        CurrPortNums[i] = n.ToString();
                    }
                    reg2.Close();
                }
                reg.Close();
            }
            catch
            {
                // Any registry failure leaves no known port numbers, so no list row gets the '*'
                // mark.
                CurrPortNums = new string[0];
            }
        }

        /// <summary>
        /// Rebuilds the list box from the inputs file and returns the number of channels listed.
        /// </summary>
        private int GetInputChannels()
        {
            listBox1.Items.Clear();
            string[] Cfg = _ReadFile(RipPath + "SW" + @"\Config\inputs");
            if (Cfg == null)
            {
                MessageBox.Show("Invalid RIP configuration");
                Environment.Exit(0);
            }
            int cnt = 0;
            //inputsファイルを先頭から最後まで回す。
            for (int i = 0; i < Cfg.Length; i++)
            {
                if (Cfg[i].Contains("/ChannelClass (SocketInput)"))
                {
                    string Device = "";
                    string Port = "";
                    string PrnSet = "";
                    // Scans from two lines before the class line to the ">>" that closes the
                    // block, keeping the last value seen for each key.
                    for (int j = i - 2; j < Cfg.Length; j++)
                    {
                        if (Cfg[j].Contains("/Device (%")) Device = _GetPrm(Cfg[j], "/Device (%ip:");
                        if (Cfg[j].Contains("/ServerServiceName")) Port = _GetPrm(Cfg[j], "/ServerServiceName (");
                        if (Cfg[j].Contains("/PageSetup")) PrnSet = _GetPrm(Cfg[j], "/PageSetup (");
                        if (Cfg[j].Trim() == ">>") break;
                    }
                    Device = _ValidFileName(Device);

                    try
                    {
                        // The value still holds its closing parenthesis, e.g. "9100)" gives 9100;
                        // numbers outside 9100–9999 or unparsable values drop the channel.
                        int num = int.Parse(Port.Substring(0, Port.Length - 1));
                        if (num < 9100 || num > 9999) Port = "";
                    }
                    catch
                    {
                        Port = "";
                    }
                    if (Device != "" && Port != "" && Device != "Xiflow input%)")
                    {
                        // The device value ends in "%)", so two characters are cut, as in "Ch1%)"
                        // to "Ch1". A page setup not found stays empty. Row cnt in each of the
                        // three arrays matches row cnt of the list box.
                        Inputs[0][cnt] = Device.Substring(0, Device.Length - 2);
                        Inputs[1][cnt] = Port.Substring(0, Port.Length - 1);
                        Inputs[2][cnt] = PrnSet == "" ? "" : PrnSet.Substring(0, PrnSet.Length - 1);

                        //ポート設定済みかどうか
                        string exist = " ";
                        // The '*' is placed both before the name and before the port.
                        foreach (string PortNum in CurrPortNums)
                        {
                            if (PortNum == Inputs[1][cnt]) exist = "*";
                        }

                        string s = exist + _FixedLength(Inputs[0][cnt], 30) + exist + Inputs[1][cnt] + "\t:" + Inputs[2][cnt];
                        listBox1.Items.Add(s);

                        cnt++;
                    }
                }
            }
            return cnt;
        }
        /// <summary>
        /// Keeps only characters that are legal in a file name, e.g. "Ch:1%)" becomes "Ch1%)"; '%'
        /// and ')' stay, so the later two-character cut still works.
        /// </summary>
        private string _ValidFileName(string str)
        {
            StringBuilder sb = new StringBuilder();
            char[] invalidChar = Path.GetInvalidFileNameChars();
            for (int i = 0; i < str.Length; i++)
            {
                Boolean carok = true;
                Char _c = str[i];
                foreach (Char _d in invalidChar)
                {
                    if (_c == _d) carok = false;
                }
                if (carok) sb.Append(_c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns everything after Key to the end of the line, or "" if Key is missing, e.g.
        /// "/PageSetup (A4)" with key "/PageSetup (" gives "A4)".
        /// </summary>
        private string _GetPrm(string Line, string Key)
        {
            int len = Line.Length;
            //キーのある位置
            int n = Line.IndexOf(Key);
            //キーが無ければ
            if (n < 0) return "";
            //キーの次の位置
            int x = n + Key.Length;
            //値
            return Line.Substring(x, len - x);
        }
        /// <summary>
        /// Fits str to ll Shift_JIS bytes so the list columns line up: long names keep their first
        /// three characters, "..." and a tail; short names are padded with spaces.
        /// </summary>
        private string _FixedLength(string str, int ll)
        {
            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            //バイト長
            int BCnt = enc.GetByteCount(str);
            //指定長より長ければ...
            int LimLen = BCnt - ll;
            if (LimLen > 0)
            {
                string S1 = str.Substring(0, 3);
                //指定長で切る
                int BC = 0;
                int n;
                for (n = 0; n < str.Length; n++)
                {
                    string A = str.Substring(n, 1);
                    BC += enc.GetByteCount(A);
                    // With 40 ASCII characters and ll 30, LimLen is 10 and the loop stops at n 16,
                    // so 3 + 3 + 24 characters give exactly 30 bytes.
                    if (BC > LimLen + 6) break;

                }
                string S2 = str.Substring(n);
                str = S1 + "..." + S2;
            }
            LimLen = ll - enc.GetByteCount(str);
            if (LimLen > 0)
            {
                //指定長まで空白を加える
                for (int n = 0; n < LimLen; n++) str += " ";
            }
            return str;
        }
        private void _CreatePort(string[] PrName, string[] PortNums)
        {
            string PortReg = "prnport.vbs -a -r ";
            for (int i = 0; i < PortNums.Length; i++)
            {
                string PrPort = PortNums[i];
                // The port name "P_" plus the channel name is the same name _CreatePrinter passes
                // with /r.
                string Pname = "\"P_" + PrName[i] + "\"";
                string cmd = "/c cscript " + PortReg + Pname + " -h " + Ip + " -o raw -n " + PrPort + " -2d";
                _RunCommand(cmd);
            }
        }
        private void _CreatePrinter(string[] PrName)
        {
            string PrnReg = "/c rundll32 printui.dll,PrintUIEntry /if /Z /u /b ";
            // Makes the relative PPD\Oemsetup.inf path resolve against the exe folder.
            Directory.SetCurrentDirectory(ApPath);
            string PPDpath = @"PPD\Oemsetup.inf";
            string PPDname = comboBox1.Text.Trim();
            if (PPDname == "Other")
            {
                PPDname = "SDP-RIP";
            }
            PPDname = "\"" + PPDname + "\"";
            for (int i = 0; i < PrName.Length; i++)
            {
                string PrPort = "\"P_" + PrName[i] + "\"";
                string PrName2 = "\"" + PrName[i] + "\"";
                string cmd = PrnReg + PrName2 + " /f " + PPDpath + " /r " + PrPort + " /m " + PPDname;
                _RunCommand(cmd);
            }
        }

        private void _RunCommand(string Cmd)
        {
            Process p = new Process();
            // Arguments start with "/c", so the command interpreter closes when the command ends.
            p.StartInfo.FileName = Environment.GetEnvironmentVariable("ComSpec");
            p.StartInfo.Arguments = Cmd;
            p.Start();		//起動
            // Waiting here makes the commands run strictly in order, so each port exists before
            // its printer is installed.
            p.WaitForExit();	//終了するまで待機

            p.WaitForExit(1000);
            p.Dispose();	//プロセス値破棄
        }

        private bool _GetRipPath()
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.RootFolder = Environment.SpecialFolder.MyComputer;
            fbd.ShowNewFolderButton = false;
            fbd.Description = "Select SDP-RIP folder";
            fbd.SelectedPath = RipPath;

            while (true)
            {
                if (fbd.ShowDialog() == DialogResult.Cancel) return false;
                // A backslash is appended to match RipPath's trailing-separator rule; the loop
                // repeats until the folder holds SDP-RIP.exe or the dialog is cancelled.
                RipPath = fbd.SelectedPath + "\\";
                if (File.Exists(RipPath + "SDP-RIP.exe")) break;
            }
            return true;
        }

        /// <summary>
        /// Returns the file's lines, or null if the file is missing or cannot be read.
        /// </summary>
        private string[] _ReadFile(string Fname)
        {
            string[] LineArray;
            string _Text;
            //ファイルが無ければnullで帰る
            if (!File.Exists(Fname)) return null;

            //ファイルを読み込み、行に分割する
            _Text = "";
            try
            {
                using (StreamReader sr = new StreamReader(Fname, Encoding.Default))
                {
                    _Text = sr.ReadToEnd();
                    sr.Close();
                }
                LineArray = _Text.Split('\n');
            }
            catch
            {
                return null;
            }
            //EOFを無くす
            for (int i = 0; i < LineArray.Length; i++)
            {
                // TrimEnd removes the '\r' left by splitting on '\n', along with any trailing
                // spaces.
                LineArray[i] = LineArray[i].TrimEnd();
            }
            return LineArray;
        }

        #region Button Control
        private void btn_SelectRIP_Click(object sender, EventArgs e)
        {
            if (_GetRipPath() == false) return;
            GetInputChannels();
            // Reloading clears the selection, so Create stays off until rows are picked again.
            btn_Create.Enabled = false;
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndices.Count > 0) btn_Create.Enabled = true;
            else btn_Create.Enabled = false;
        }
        private void cb_PortOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_PortOnly.Checked)
            {
                btn_Create.Text = "ポート作成";
                // The device model is used only when printers are installed, so it is locked in
                // port-only mode.
                comboBox1.Enabled = false;
            }
            else
            {
                btn_Create.Text = "プリンタ作成";
                comboBox1.Enabled = true;
            }
        }
        private void btn_Create_Click(object sender, EventArgs e)
        {
            string PrName = "";
            string PortN = "";

            for (int j = 0; j < listBox1.SelectedIndices.Count; j++)
            {
                // '/' is never in a file name, so _ValidFileName has taken it out of the names.
                if (PrName != "") PrName += "/";
                if (PortN != "") PortN += "/";
                int i = listBox1.SelectedIndices[j];
                PrName += Inputs[0][i];
                PortN += Inputs[1][i];
            }
            // Splitting the joined strings gives parallel name and port arrays in selection order.
            string[] PN = PrName.Split('/');
            string[] PP = PortN.Split('/');
            _CreatePort(PN, PP);
            // In port-only mode the method ends here, without reading the ports and channels
            // again.
            if (cb_PortOnly.Checked) return;
            _CreatePrinter(PN);

            //レジストリからポート名を取り出す
            _GetCurrentPorts();

            GetInputChannels();

        }
        #endregion

    }
}
