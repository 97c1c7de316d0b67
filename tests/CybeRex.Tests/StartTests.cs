/*
 * Checks that the local tables exist, that showing MainForm writes the start line to the timeline,
 * and that closing asks for confirmation: a No answer keeps the form open, and a Yes answer closes
 * it and writes the stop line.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Xunit;

namespace CybeRex.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_creates_the_tables_and_writes_the_start_row_and_exit_asks_then_writes_the_stop_row()
        {
            using (var db = new LocalDb())
            using (var closer = new DialogCloser((f, text) => DialogResult.Cancel))
            {
                // The LocalDb constructor has already run the program's table creation, so all six
                // tables must be listed in sqlite_master.
                var tables = db.Column("SELECT name FROM sqlite_master WHERE type = 'table'", "name");
                foreach (var t in new[] { "signal_issue", "siginfo_timeline", "logic_holding_stock", "user_order_info", "user_managed_stock", "pending_stock" })
                {
                    Assert.Contains(t, tables);
                }

                // A plain MainForm is used instead of TestApp.NewMainForm, so its real Load runs;
                // the closer's Cancel answer dismisses any dialog it opens.
                var main = new MainForm();
                main.Show();
                Assert.Contains("라씨 자동매매 프로그램 시작", db.Column("SELECT data_desc FROM siginfo_timeline", "data_desc"));

                // 종료 is refused once (No), then confirmed (Yes).
                closer.Answer = (f, text) => DialogResult.No;
                main.Close();
                Assert.True(DialogCloser.WaitFor(() => closer.Seen.Contains(Properties.Resources.TerminateConfirmMsg)));
                // Answering No to the confirmation must cancel the close.
                Assert.True(main.Visible);

                closer.Answer = (f, text) => DialogResult.Yes;
                main.Close();
                // The close runs through the message loop, so either disposal or hidden counts as
                // closed.
                Assert.True(DialogCloser.WaitFor(() => main.IsDisposed || !main.Visible));
                Assert.Contains("라씨 자동매매 프로그램 종료", db.Column("SELECT data_desc FROM siginfo_timeline", "data_desc"));
            }
        }
    }
}
