/*
 * Runs only the SQL login step of FrmStatistics, against a live TalviTraServer. An uninitialized
 * form skips its constructor. The Dialogs queue answers the login window with authentication index
 * 1 and queues a cancel for a second login window. The private connection string is then read back
 * by reflection.
 */
using System.Reflection;
using System.Runtime.Serialization;
using talviTra;
using Xunit;

namespace GalriTra.Tests.TalviTra
{
    public class TalviTraRuleTests
    {
        // SQL Server authentication's connection string is checked by the login job test.
        [Fact]
        public void LoginBuildsTrustedConnectionStringForWindowsAuthentication()
        {
            using (TalviTraServer db = new TalviTraServer(""))
            using (Dialogs d = new Dialogs())
            {
                // The login alone, without the rest of the start.
                FrmStatistics form = (FrmStatistics)FormatterServices.GetUninitializedObject(typeof(FrmStatistics));
                // The form's constructor never ran, so this stops the finalizer from working on a
                // half-built form.
                System.GC.SuppressFinalize(form);
                d.Expect<FrmSqlLogin>(f => TalviTraServer.Login(f, db.Server, 1));
                d.Expect<FrmSqlLogin>(f => TalviTraServer.Find<System.Windows.Forms.Button>(f, "buttonCancel").PerformClick());
                typeof(FrmStatistics).GetMethod("SQLLogin", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { false });
                // The match is exact, including the spaces around the equals sign in
                // "Trusted_Connection = Yes".
                Assert.Equal("Data Source=" + db.Server + ";Initial Catalog=talviTra;Trusted_Connection = Yes;", TalviTraServer.Field(form, "_connectionString"));
            }
        }
    }
}
