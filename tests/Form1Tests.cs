using System;
using System.Threading;
using System.Windows.Forms;

using Xunit;

namespace IntegratedBootloader.Tests
{
    public class Form1Tests : IClassFixture<EmptyBus>
    {
        private readonly EmptyBus bus;

        public Form1Tests(EmptyBus bus)
        {
            this.bus = bus;
        }

        // The window needs the program as its entry assembly, so it runs in a domain of its own
        // and a thread there drives it: open the port, click Check, note whether the port list
        // can be opened while the check runs and after it.
        [Fact]
        public void PortListIsLockedWhileACheckRuns( )
        {
            AppDomain domain = AppDomain.CreateDomain("window", null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData("port", bus.Port);
            domain.DoCallBack(DriveWindow);
            domain.ExecuteAssembly(typeof(Form1).Assembly.Location);
            Assert.Equal("running: False, done: True", domain.GetData("result"));
            AppDomain.Unload(domain);
        }

        private static void DriveWindow( )
        {
            Thread driver = new Thread(( ) => {
                while(Application.OpenForms.Count == 0) {
                    Thread.Sleep(50);
                }
                Form form = Application.OpenForms[0];
                ComboBox comOption = (ComboBox)form.Controls.Find("ComOption", true)[0];
                Button checkBTN = (Button)form.Controls.Find("CheckBTN", true)[0];
                Func<Func<object>, object> onWindow = step => form.Invoke(step);
                object running = onWindow(( ) => {
                    comOption.Items.Add(AppDomain.CurrentDomain.GetData("port"));
                    comOption.SelectedIndex = comOption.Items.Count - 1;
                    checkBTN.PerformClick( );
                    return comOption.Enabled;
                });
                for(int i = 0; i < 200 && !(bool)onWindow(( ) => checkBTN.Enabled); i++) {
                    Thread.Sleep(50);
                }
                AppDomain.CurrentDomain.SetData("result", string.Format("running: {0}, done: {1}", running, onWindow(( ) => comOption.Enabled)));
                onWindow(( ) => { comOption.SelectedIndex = 0; form.Close( ); return null; });
            });
            driver.IsBackground = true;
            driver.Start( );
        }
    }
}
