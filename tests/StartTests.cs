using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SQLGeneration.Tests {
    public class StartTests {
        [Fact]
        public void StartShowsMainWindowWithSettingsKeywordsAndLastList() {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("Software", true).CreateSubKey("SQLGeneration");
            key.SetValue("AutoRead", "True");
            key.SetValue("AutoReadFileName", Path.Combine(FormHost.StartDir, "last.sql"));
            key.CreateSubKey("LoginData").SetValue("CurrentUserID", "someone");
            File.WriteAllLines(Path.Combine(FormHost.StartDir, "last.sql"), new[] { "select 1 from dual;", "commit;" });
            File.WriteAllLines(Path.Combine(FormHost.StartDir, "KeyWordFile.ini"), new[] { "Where", "Minus" });
            using (FormHost host = new FormHost(false)) {
                Assert.True(host.Form.Visible);
                Assert.Equal("簡単にSQL作成＆DBアクセス", host.Form.Text);
                Assert.Equal("someone", host.Text("UserName"));
                Assert.Equal(2, host.List.Items.Count);
                ComboBox keywords = host.Get<ComboBox>("comboBoxKeyWord");
                Assert.Equal(1, keywords.Items.Cast<object>().Count(k => k.ToString() == "Minus"));
                Assert.Equal(1, keywords.Items.Cast<object>().Count(k => k.ToString() == "Where"));
            }
        }
    }
}
