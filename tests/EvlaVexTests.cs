/*
 * Runs the program's record search, graph, printing, deletion, master reading, login and log
 * writing against records written through EvlaVexTestData. xUnit builds a new test class for each
 * test, so each test gets a fresh data instance, and Dispose releases it afterwards. Each test
 * writes its own records with WriteDL, and time corrections with WriteEL. It then calls the
 * classes directly or opens their forms, reaching private fields and handlers through FormHelper's
 * reflection calls. The login dialog is answered from FormHelper's timer, so no test waits for a
 * user.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using EltaTia;
using Xunit;

namespace Tests
{
    public class EvlaVexTests : IDisposable
    {
        private readonly EvlaVexTestData data = new EvlaVexTestData();
        /// <summary>
        /// Ten-digit IDs. Driver matches the first row the driver master is expected to return, and
        /// Car matches the car master's single row.
        /// </summary>
        private const string Car = "0000000001", Driver = "0000000011";

        public void Dispose()
        {
            data.Dispose();
        }

        [Fact]
        public void SearchListsTheDaysRecordsOfCarAndDriverOldestFirstWithTheirFigures()
        {
            // The searches get only the dates, so the window runs from midnight of the first day
            // to the end of the last. The record one second before that midnight and the one at
            // midnight after the last day fall outside it.
            DateTime first = new DateTime(2024, 5, 1, 9, 0, 0), last = new DateTime(2024, 5, 3, 23, 0, 0);
            // Saved in folders whose order is not the records' order.
            string a = data.WriteDL("20240510", first, 121, Car, Driver, "山田", 88);
            string b = data.WriteDL("20240504", last, 61, Car, "0000000012");
            data.WriteDL("20240504", new DateTime(2024, 5, 2, 8, 0, 0), 2, "0000000002", Driver);
            data.WriteDL("20240504", new DateTime(2024, 5, 4, 0, 0, 0), 2, Car, Driver);
            data.WriteDL("20240504", new DateTime(2024, 4, 30, 23, 59, 59), 2, Car, Driver);
            string c = data.WriteDL("20240504", new DateTime(2024, 5, 2, 9, 0, 0), 2, Car, "0000000013");

            ClsFileSearch search = new ClsFileSearch();
            // With both IDs given, only a matches: b and c have other drivers, and the morning
            // record inside the range has another car. Empty IDs filter nothing, which leaves the
            // four records inside the days.
            Assert.Equal(1, search.SearchDLList(first.Date, last.Date, Car, Driver));
            Assert.Equal(4, search.SearchDLList(first.Date, last.Date, "", ""));

            using (Form owner = new Form())
            using (FrmSearching searching = new FrmSearching(first.Date, last.Date, Car, "", new ClsSearchList()))
            {
                // Nothing answers this dialog, so the test relies on it closing itself once the
                // search has loaded. Result then tells whether it found anything.
                searching.ShowDialog(owner);
                Assert.Equal(FrmSearching.LoadResult.OK, searching.Result);
                List<ClsSearchData> list = searching.SearchList.SearchData;
                // Only the Car filter applies here, so a, b and c come back. a sits in a
                // later-named folder than the other two, yet comes first because the list is
                // ordered by record time.
                Assert.Equal(new[] { a, c, b }, list.ConvertAll(x => x.FilePath));
                Assert.Equal(first.AddSeconds(120), list[0].EndTime);
                Assert.Equal("山田", list[0].DriverName);
                Assert.Equal(2, list[0].RecordTime);
                Assert.Equal(12.0, list[0].Distance);
                Assert.Equal(88, list[0].MaxSpeed);
                Assert.Equal(90, list[0].DriveTime);
                // A record without a name takes it from the driver master.
                Assert.Equal("佐藤花子", list[2].DriverName);
            }
        }

        [Fact]
        public void GraphOfAListedRecordListsTheMonthsTimeCorrections()
        {
            DateTime start = new DateTime(2024, 5, 1, 9, 0, 0);
            string path = data.WriteDL("20240502", start, 600, Car, Driver);
            // Two of the three entries share one code. The grid is expected to list only those two
            // and to leave out the entry with the other code.
            data.WriteEL("20240502", start,
                (0x300D0008, start.AddMinutes(5), start.AddMinutes(3)),
                (0x30000001, start, start),
                (0x300D0008, start.AddHours(1), start.AddMinutes(58)));

            // Here the record path is given and the last argument is false. The option-start test
            // instead passes an empty path, true and a time inside the record.
            using (FrmGraph graph = new FrmGraph(start, Car, Driver, new DateTime(0), path, false))
            {
                graph.Show();
                Assert.Equal(FrmGraph.DispResult.OK, graph.Result);
                DataGridView edit = (DataGridView)FormHelper.Field(graph, "Grd_Edit");
                Assert.Equal(2, edit.RowCount);
                // Row 0, column 1 shows the first entry's second time. Row 1, column 2 shows the
                // third entry's first time.
                Assert.Equal(start.AddMinutes(3), edit[1, 0].Value);
                Assert.Equal(start.AddHours(1), edit[2, 1].Value);
            }
        }

        [Fact]
        public void PrintingDrawsEveryPageOfTheSearchListAndTheGraph()
        {
            DateTime day = DateTime.Now.Date.AddDays(-1);
            string path = null;
            // Thirty-eight records ten minutes apart span 370 minutes from yesterday's midnight,
            // so all stay inside yesterday. path keeps the last record for the graph print.
            for (int i = 0; i < 38; i++)
                path = data.WriteDL("list", day.AddMinutes(10 * i), 60, Car, Driver);

            using (FrmSearchResult form = new FrmSearchResult())
            {
                // Logged in as admin, the search runs over yesterday and today, as Load sets the dates.
                FormHelper.Answer(form.Show, answer: login =>
                {
                    FormHelper.Find<TextBox>(login, "Txt_LogInId").Text = "admin";
                    FormHelper.Find<TextBox>(login, "Txt_Password").Text = "admin";
                    FormHelper.Find<Button>(login, "Btn_OK").PerformClick();
                });
                // The search handler is called directly, after the login has closed.
                FormHelper.Call(form, "Btn_Search_Click", null, EventArgs.Empty);
                Assert.Equal(38, FormHelper.Find<DataGridView>(form, "Grd_Result").RowCount);

                // As Btn_Print_Click sets them before Print.
                FormHelper.SetField(form, "mPrintDate", DateTime.Now.Date);
                FormHelper.SetField(form, "mPrintPage", 1);
                List<bool> more = new List<bool>();
                // The loop calls the handler again while it reports more pages, as PrintDocument
                // does. It stops at ten calls, so a form that never stops fails the assertion
                // instead of looping forever.
                do
                {
                    more.Add(PrintPage(form).HasMorePages);
                } while (more[more.Count - 1] && more.Count < 10);
                // (827 - 200) / 32 = 19 rows a page: 38 records fill 2, and the totals row needs a 3rd.
                Assert.Equal(19, FormHelper.Field(form, "mPrintMaxLine"));
                Assert.Equal(new[] { true, true, false }, more);
            }
            // The graph prints the last of the listed records, which fits on a single page.
            using (FrmGraph graph = new FrmGraph(day, Car, Driver, new DateTime(0), path, false))
            {
                graph.Show();
                Assert.False(PrintPage(graph).HasMorePages);
            }
        }

        /// <summary>Calls the form's pd_PrintPage as PrintDocument does, on an A4 landscape page at 100 dpi that must get ink.</summary>
        private static PrintPageEventArgs PrintPage(Form form)
        {
            using (Bitmap page = new Bitmap(1169, 827))
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                // Margin bounds leave 100 pixels, one inch at this resolution, on every side: 100
                // + 969 + 100 = 1169 and 100 + 627 + 100 = 827.
                PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 969, 627), new Rectangle(0, 0, 1169, 827), null);
                FormHelper.Call(form, "pd_PrintPage", form, e);
                bool ink = false;
                // The scan stops at the first pixel that is not white, so a blank page fails the
                // assertion.
                for (int x = 0; x < page.Width && !ink; x++)
                    for (int y = 0; y < page.Height && !ink; y++)
                        ink = page.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
                Assert.True(ink);
                return e;
            }
        }

        [Fact]
        public void OptionStartShowsTheRecordOfStartCarAndDriverOrReportsNoData()
        {
            DateTime start = new DateTime(2024, 5, 1, 9, 0, 0);
            data.WriteDL("20240502", start, 600, Car, Driver);

            // The start time falls five minutes into the record, and Car and Driver both match it.
            using (FrmGraph graph = new FrmGraph(start, Car, Driver, start.AddMinutes(5), "", true))
            {
                graph.Show();
                Assert.Equal(FrmGraph.DispResult.OK, graph.Result);
            }
            // Only the driver differs from the written record, which is enough for the form to
            // report no data.
            using (FrmGraph graph = new FrmGraph(start, Car, "0000000012", start.AddMinutes(5), "", true))
            {
                graph.Show();
                Assert.Equal(FrmGraph.DispResult.NoDataNG, graph.Result);
            }
        }

        [Fact]
        public void DeleteRemovesARecordOlderThan52WeeksAndKeepsAYoungerOne()
        {
            // Fifty-three and fifty-one weeks sit on either side of the 52-week limit.
            DateTime old = DateTime.Now.Date.AddDays(-7 * 53), young = DateTime.Now.Date.AddDays(-7 * 51);
            string oldPath = data.WriteDL("old", old, 2, Car, Driver);
            string youngPath = data.WriteDL("young", young, 2, Car, Driver);

            ClsFileSearch search = new ClsFileSearch();
            // DeleteDL returns whether it removed the file, so the younger record's false goes
            // with its file still existing.
            Assert.True(search.DeleteDL(old, Car, Driver, oldPath));
            Assert.False(search.DeleteDL(young, Car, Driver, youngPath));
            Assert.False(File.Exists(oldPath));
            Assert.True(File.Exists(youngPath));
        }

        [Fact]
        public void ReadMasterGivesTheRowsOfBothMastersWithoutTheHeader()
        {
            // Each row comes back split into its fields: two for a driver and seven for a car,
            // with empty areas kept as empty strings.
            List<string[]> drivers = ClsMaster.ReadMaster(ClsMaster.MasterType.Driver);
            List<string[]> cars = ClsMaster.ReadMaster(ClsMaster.MasterType.Car);

            Assert.Equal(new[] { new[] { "0000000011", "山田太郎" }, new[] { "0000000012", "佐藤花子" } }, drivers);
            Assert.Equal(new[] { new[] { Car, "品川500あ1234", "東京", "", "", "", "千葉" } }, cars);
        }

        [Fact]
        public void LogInTakesAUserSavedByMasterAndAdminOnlyWhileNoneIsSaved()
        {
            // No user has been saved yet, so the built-in pair is accepted.
            Assert.True(EvlaVexTestData.CheckLogIn("admin", "admin"));

            Master.Setting.Instance.AddUser("taro", "山田太郎", "pw123");
            // The saved users are handed to the login check by setting mUser through SetProgram.
            EvlaVexTestData.SetProgram("mUser", Setting.Instance.GetAllUsers());

            Assert.True(EvlaVexTestData.CheckLogIn("taro", "pw123"));
            Assert.False(EvlaVexTestData.CheckLogIn("taro", "pw"));
            // Once a user exists, the built-in pair no longer logs in.
            Assert.False(EvlaVexTestData.CheckLogIn("admin", "admin"));
        }

        [Fact]
        public void ReadFileTakesARecordOf50001SecondsAndBothReadsCountADistanceWrap()
        {
            DateTime start = new DateTime(2024, 5, 1, 0, 0, 0);
            // ReadFile is expected to give a first and a last entry. With 50001 records one second
            // apart, the last starts 50000 seconds after the first.
            ClsDLAccess access = new ClsDLAccess(data.WriteDL("20240502", start, 50001, Car, Driver));

            Assert.True(access.ReadFile());
            Assert.Equal(start.AddSeconds(50000), access.DriveData[1].Time);

            // The 16-bit distance starts at 65500 and wraps at the 37th of 100 records.
            access = new ClsDLAccess(data.WriteDL("20240503", start, 100, Car, Driver, values: n => new[] { 500, 500, 65500 + n, 65500 + n }));
            Assert.True(access.ReadFile());
            // The last value, 65500 + 99, is stored as 63 after the wrap, since 65599 − 65536 =
            // 63. Reading 65599 therefore shows the wrap was counted by the summary read.
            Assert.Equal(new[] { 65500, 65599 }, new[] { access.DriveData[0].Distance1, access.DriveData[1].Distance1 });
            Assert.True(access.ReadFileDetail());
            // The detailed read fills one entry per record, and its 100th entry carries the same
            // unwrapped value.
            Assert.Equal(new[] { 65500, 65599 }, new[] { access.DriveData[0].Distance1, access.DriveData[99].Distance1 });
        }

        [Fact]
        public void GraphRangeDriveTimeLeavesOutOnlyStopsOf20Minutes()
        {
            // Moving for the first second, stopped for 15 minutes, then moving up to 40 minutes.
            DateTime start = new DateTime(2024, 5, 1, 8, 0, 0);
            // Speed is 500 at record 0 and from record 900 on, and 0 in between. That gives a stop
            // of 899 seconds, just under 15 minutes, while the distance rises by one each record.
            string path = data.WriteDL("20240502", start, 2400, Car, Driver,
                values: n => new[] { n == 0 || n >= 900 ? 500 : 0, n == 0 || n >= 900 ? 500 : 0, n, n });
            ClsGraphData graph = new ClsGraphData();
            Assert.True(graph.LoadData(path));

            // All but the last half second, so the figure comes from the range, not the header.
            Assert.Equal(40, graph.GetRangeDriveTime(0, graph.GetDataIndex(graph.EndTime) - 1));
        }

        [Fact]
        public void LogWithoutItsFolderWritesNothingAndReturns()
        {
            // ApplicationData under Mono is XDG_CONFIG_HOME, here a folder that does not exist.
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // The folder is never created, so the log writer finds no folder to write into.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(data.Root, "config"));
            try
            {
                new ClsWriteLog().WriteStart(ClsWriteLog.StartType.Normal, "");
                Assert.False(Directory.Exists(Path.Combine(data.Root, "config")));
            }
            finally
            {
                // The old value is put back even when an assertion fails, so later tests see the
                // usual configuration folder.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            }
        }
    }
}
