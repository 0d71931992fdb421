/*
 * Drives Form1 through its private designer controls, read by reflection, against a registry whose
 * port and printer keys are reset before every test. Each test seeds ports with AddPort if needed,
 * shows the form, then checks the listed rows, control states, or the port and printer keys left
 * after clicking Create. xunit builds a new instance per test, so every test gets a fresh Form1
 * and a fresh registry state. The static constructor runs before any instance, so it runs before
 * any form is built.
 */
namespace SocketPrinterBuilder.Tests
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using Xunit;

    /// <summary>
    /// Drives Form1 through its designer's controls. Needs a display, MONO_IOMAP=all, a private
    /// MONO_REGISTRY_PATH and ComSpec at the stand-in stubs/cmd (the README's test command).
    /// The stand-in RIP folder stubs/rip is laid in the output folder, where Form1_Load finds it.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// No trailing separator, so child keys are joined with an explicit backslash, as in
        /// AddPort and the tests.
        /// </summary>
        const string PortsPath = @"SYSTEM\CurrentControlSet\Control\Print\Monitors\Standard TCP/IP Port\Ports";
        const string PrintersPath = @"SYSTEM\CurrentControlSet\Control\Print\Printers";

        readonly Form1 form = new Form1();
        // This machine's first IPv4 address, as Form1_Load takes it.
        readonly string Ip = Dns.GetHostEntry("").AddressList.Select(a => a.ToString()).First(s => !s.Contains(":"));

        /// <summary>
        /// Reaches the non-public SetupInformationNoCopy property because BaseDirectory itself is
        /// read-only.
        /// </summary>
        static Form1Tests()
        {
            // Under Mono, xunit's AppDomain has a BaseDirectory without the trailing separator
            // that a started program has and Form1_Load's paths expect; it is added here.
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            // Trimming first keeps this idempotent: "/out/bin" and "/out/bin/" both become
            // "/out/bin/".
            setup.ApplicationBase = setup.ApplicationBase.TrimEnd('/') + "/";
        }

        public Form1Tests()
        {
            // With false, a missing key is not an error, so a first run on an empty registry
            // passes.
            Registry.LocalMachine.DeleteSubKeyTree(PortsPath, false);
            Registry.LocalMachine.DeleteSubKeyTree(PrintersPath, false);
            // Only Ports is recreated, empty; Printers stays absent until something creates it,
            // which PortOnlyCreatesPortsWithoutPrinters relies on.
            Registry.LocalMachine.CreateSubKey(PortsPath).Close();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// A wrong name makes GetField return null and this throws, and a wrong T fails the cast,
        /// so renamed designer fields show up here.
        /// </summary>
        T Field<T>(string Name)
        {
            return (T)typeof(Form1).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        void AddPort(string Name, string IPAddress, string HostName, int PortNumber)
        {
            using (RegistryKey port = Registry.LocalMachine.CreateSubKey(PortsPath + @"\" + Name))
            {
                port.SetValue("IPAddress", IPAddress);
                port.SetValue("HostName", HostName);
                port.SetValue("PortNumber", PortNumber, RegistryValueKind.DWord);
            }
        }

        string[] Rows()
        {
            return Field<ListBox>("listBox1").Items.Cast<string>().ToArray();
        }

        /// <summary>
        /// Rows 0 and 1 are the channels Ch1 and Ch2 in the listed order; the form is shown before
        /// any row is selected.
        /// </summary>
        void CreateForFirstTwoRows()
        {
            form.Show();
            Field<ListBox>("listBox1").SetSelected(0, true);
            Field<ListBox>("listBox1").SetSelected(1, true);
            Field<Button>("btn_Create").PerformClick();
        }

        [Fact]
        public void ListsSocketChannelsAndMarksPortsOfThisAddress()
        {
            AddPort("P_Ch1", Ip, "", 9100);
            AddPort("P_Ch2", "", Ip, 9101);
            AddPort("P_Other", "printserver", "", 9102);
            form.Show();

            // A row starts with '*' when its port's IPAddress or HostName equals this address, so
            // P_Ch2 is marked through HostName and P_Other is not.
            Assert.Equal(Ip, Field<Label>("label3").Text);
            // Holds because the static constructor gave BaseDirectory its trailing separator.
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory, Field<Label>("l_RIPpath").Text);
            Assert.Equal(new[]
            {
                "*Ch1                           *9100\t:A4 Proof",
                "*Ch2                           *9101\t:A3 Plate",
                " Pro... For Large Format Output 9102\t:B1 Proof",
                // A channel without /PageSetup is listed with an empty page setup.
                " Ch4                            9104\t:",
            }, Rows());
        }

        /// <summary>
        /// Create should be enabled exactly while at least one row is selected.
        /// </summary>
        [Fact]
        public void SelectingRowsEnablesCreate()
        {
            form.Show();
            Button create = Field<Button>("btn_Create");
            Assert.False(create.Enabled);
            Field<ListBox>("listBox1").SetSelected(1, true);
            Assert.True(create.Enabled);
            Field<ListBox>("listBox1").ClearSelected();
            Assert.False(create.Enabled);
        }

        [Fact]
        public void PortOnlySwitchRenamesCreateAndDisablesModel()
        {
            form.Show();
            CheckBox portOnly = Field<CheckBox>("cb_PortOnly");
            portOnly.Checked = true;
            Assert.Equal("ポート作成", Field<Button>("btn_Create").Text);
            Assert.False(Field<ComboBox>("comboBox1").Enabled);
            portOnly.Checked = false;
            Assert.Equal("プリンタ作成", Field<Button>("btn_Create").Text);
            Assert.True(Field<ComboBox>("comboBox1").Enabled);
        }

        /// <summary>
        /// Each created port is named "P_" plus the channel and its printer is named after the
        /// channel itself.
        /// </summary>
        [Fact]
        public void CreatesPortsAndPrintersAndMarksTheirRows()
        {
            Field<ComboBox>("comboBox1").Text = "Other";
            CreateForFirstTwoRows();

            foreach (var channel in new[] { new { Name = "Ch1", Port = 9100 }, new { Name = "Ch2", Port = 9101 } })
            {
                using (RegistryKey port = Registry.LocalMachine.OpenSubKey(PortsPath + @"\P_" + channel.Name))
                {
                    Assert.Equal(Ip, port.GetValue("IPAddress"));
                    Assert.Equal("", port.GetValue("HostName"));
                    Assert.Equal(channel.Port, port.GetValue("PortNumber"));
                }
                using (RegistryKey printer = Registry.LocalMachine.OpenSubKey(PrintersPath + @"\" + channel.Name))
                {
                    Assert.Equal("P_" + channel.Name, printer.GetValue("Port"));
                    Assert.Equal("SDP-RIP", printer.GetValue("Printer Driver"));
                }
            }
            // Ch1 and Ch2 gain the '*' marker once their new ports point at this machine, while
            // Ch3 and Ch4 stay unmarked.
            Assert.Equal(new[] { "*", "*", " ", " " }, Rows().Select(r => r.Substring(0, 1)));
        }

        [Fact]
        public void PortOnlyCreatesPortsWithoutPrinters()
        {
            Field<CheckBox>("cb_PortOnly").Checked = true;
            CreateForFirstTwoRows();

            // Mono's registry keeps key names in lower case.
            Assert.Equal(new[] { "P_Ch1", "P_Ch2" }, Registry.LocalMachine.OpenSubKey(PortsPath).GetSubKeyNames().OrderBy(n => n), StringComparer.OrdinalIgnoreCase);
            // Null, not merely empty, because the constructor deleted the Printers key and
            // port-only creation never recreates it.
            Assert.Null(Registry.LocalMachine.OpenSubKey(PrintersPath));
        }
    }
}
