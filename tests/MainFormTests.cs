/*
 * Drives MainForm end to end against a feed file that each test writes itself, then checks the
 * form's log text and price labels. Session builds the form, waits for the first status entry, and
 * lets a test append feed lines through Play. Play ends each batch with a STATUS ON line and waits
 * for its log entry, so by then every earlier line has been played. All waiting goes through Pump,
 * which runs the message loop, because ApplicationJDESUNAPQuote reads the file on a Windows Forms
 * timer and raises its events only while messages are pumped.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TickSample.Tests
{
    /// <summary>
    /// Opens MainForm as Program does, on a feed file of the test's own, and pumps the form's
    /// messages while the stand-in plays the lines.
    /// </summary>
    sealed class Session : IDisposable
    {
        /// <summary>
        /// A fresh temporary file per session, so tests share no feed state; Dispose deletes it.
        /// </summary>
        readonly string m_strFeed = Path.GetTempFileName();
        public readonly MainForm Form;

        public Session(params string[] lines)
        {
            File.WriteAllLines(m_strFeed, lines);
            // ApplicationJDESUNAPQuote reads TICKSAMPLE_FEED only in its field initializer, so the
            // variable has to be set before the form is built.
            Environment.SetEnvironmentVariable("TICKSAMPLE_FEED", m_strFeed);
            Form = new MainForm();
            Form.Show();
            // The quote object raises OnSystemStatus(true) on the first timer tick that finds the
            // file, even an empty one, so this returns once the feed is open.
            WaitLog("SystemStatus change: CurrentStatus=True");
        }

        public string Log
        {
            get { return Form.Controls["txtLog"].Text; }
        }

        public string Label(string strName)
        {
            return Form.Controls[strName].Text;
        }

        public void Click(string strButton)
        {
            ((Button)Form.Controls[strButton]).PerformClick();
        }

        public void Type(string strSymbolID)
        {
            Form.Controls["txtSymbolID"].Text = strSymbolID;
        }

        public void Subscribe(string strSymbolID)
        {
            Type(strSymbolID);
            Click("btnUpdate");
            // Subscribing ends with a read of the symbol's ticks, and that log entry shows the
            // form has caught up.
            WaitLog("Read ticks");
        }

        /// <summary>
        /// Appends lines to the feed and waits until the stand-in has played them, which a status
        /// line after them shows.
        /// </summary>
        public void Play(params string[] lines)
        {
            // The wait below needs one status entry more than now; the appended STATUS ON comes
            // after the given lines, and they are played in file order.
            int iDone = Count("CurrentStatus=True") + 1;
            File.AppendAllLines(m_strFeed, lines.Concat(new[] { "STATUS ON" }));
            Pump(() => Count("CurrentStatus=True") >= iDone);
        }

        public void WaitLog(string strText)
        {
            Pump(() => Log.Contains(strText));
        }

        int Count(string strText)
        {
            return Log.Split('\n').Count(l => l.Contains(strText));
        }

        static void Pump(Func<bool> done)
        {
            // Past the five-second deadline, Assert.True fails the test with "timed out" instead
            // of hanging.
            DateTime deadline = DateTime.Now.AddSeconds(5);
            while (!done())
            {
                Assert.True(DateTime.Now < deadline, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            Form.Close();
            File.Delete(m_strFeed);
        }
    }

    public class MainFormTests
    {
        // Raw prices are scaled by ten to dp, so with dp 1 a raw 1000 shows as 100.
        const string BOOK = "BOOK A.TW 1 1000 990 980 970 960 1010 1020 1030 1040 1050";
        /// <summary>
        /// One tick at 10:00:00 at raw price 1000 with volume 1, so its total volume is 1.
        /// </summary>
        const string TICK = "TICK A.TW 100000 1000 1000 1010 1";

        [Fact]
        public void Start_LogsFeedStatus()
        {
            using (Session s = new Session())
            {
                Assert.Contains("SystemStatus change: CurrentStatus=True", s.Log);
            }
        }

        [Fact]
        public void Subscribe_ShowsLevelsAndLastTenTicks()
        {
            // Tick i has volume i, so the total after tick k is k(k+1)/2: 6 after the third, 78
            // after the twelfth.
            string[] ticks = Enumerable.Range(1, 12).Select(i => "TICK A.TW " + (100000 + i) + " 1000 1000 1010 " + i).ToArray();
            using (Session s = new Session(new[] { BOOK }.Concat(ticks).ToArray()))
            {
                s.Subscribe("A.TW");
                // The form logs ticks with zero-based indexes, so [11] is the last of the twelve.
                s.WaitLog("[11]");
                Assert.Equal("100", s.Label("labBestBid1"));
                Assert.Equal("96", s.Label("labBestBid5"));
                Assert.Equal("101", s.Label("labBestAsk1"));
                Assert.Equal("105", s.Label("labBestAsk5"));
                Assert.Contains("Read ticks: count=12", s.Log);
                // Only the last ten, [2] to [11], are expected in the log.
                Assert.DoesNotContain("[1] ", s.Log);
                Assert.Contains("[2] Time=100003 P=100 V=3 TV=6", s.Log);
                Assert.Contains("[11] Time=100012 P=100 V=12 TV=78", s.Log);
            }
        }

        [Fact]
        public void LiveTicks_AddReviseJumpAndReset()
        {
            using (Session s = new Session(BOOK, TICK))
            {
                s.Subscribe("A.TW");
                s.Play("TICK A.TW 100001 1010 1000 1010 2");
                Assert.Contains("AddTick [1] Time=100001 P=101 V=2 TV=3", s.Log);
                s.Play("REVISE A.TW 100001 1020 1000 1010 5");
                // REVISE replaces the last tick, so its total is tick [0]'s 1 plus 5, not 3 plus
                // 5.
                Assert.Contains("AddTick [1] Time=100001 P=102 V=5 TV=6", s.Log);
                s.Play("TICK A.TW 100002 1030 1000 1010 1 100003 1040 1000 1010 1");
                // Two ticks in one line raise OnSymbolTickList while the form holds 2 and the feed
                // 4; their volumes of 1 take the total from 6 to 8.
                Assert.Contains("Jump Ticks: Mine=[2] New=[4]", s.Log);
                Assert.Contains("AddTick [3] Time=100003 P=104 V=1 TV=8", s.Log);
                s.Play("CUT A.TW 1");
                // CUT drops the last tick, leaving the feed with 3, and the test expects a reset
                // and a reread of that count.
                Assert.Contains("ResetTicks", s.Log);
                Assert.Contains("Read ticks: count=3", s.Log);
            }
        }

        [Fact]
        public void QuoteRefresh_UpdatesLevels()
        {
            using (Session s = new Session(BOOK))
            {
                s.Subscribe("A.TW");
                s.Play("BOOK A.TW 1 2000 1990 1980 1970 1960 2010 2020 2030 2040 2050");
                Assert.Equal("200", s.Label("labBestBid1"));
                Assert.Equal("205", s.Label("labBestAsk5"));
            }
        }

        [Fact]
        public void Sunrise_ClearsAndReloads()
        {
            using (Session s = new Session(BOOK, TICK))
            {
                s.Subscribe("A.TW");
                s.Play("SUNRISE A.TW");
                // The test expects the log cleared on sunrise, so the earlier count=1 read is
                // gone; the new book is all zeros, which show blank.
                Assert.Contains("Symbol Sunrise", s.Log.Split('\n')[0]);
                Assert.Contains("Read ticks: count=0", s.Log);
                Assert.DoesNotContain("count=1", s.Log);
                Assert.Equal("", s.Label("labBestBid1"));
            }
        }

        [Fact]
        public void TickList_LogsTheChangedRange()
        {
            using (Session s = new Session(BOOK))
            {
                s.Subscribe("A.TW");
                s.Play("TICK A.TW 100000 1000 1000 1010 1 100001 1010 1000 1010 2");
                // Start is 1-based as the quote object counts ticks, while the logged indexes
                // start at 0.
                Assert.Contains("SystemTickList change: ID=A.TW, Start=1, Count=2", s.Log);
                Assert.Contains("\r\n[0] Time=100000 P=100 V=1 TV=1", s.Log);
                Assert.Contains("\r\n[1] Time=100001 P=101 V=2 TV=3", s.Log);
            }
        }

        [Fact]
        public void Remove_LaterLinesChangeNothing()
        {
            using (Session s = new Session(BOOK))
            {
                s.Subscribe("A.TW");
                s.Click("btnRemove");
                // After removal neither line should reach the form, so the bid keeps the first
                // book's 100.
                s.Play(TICK, "BOOK A.TW 0 1 1 1 1 1 1 1 1 1 1");
                Assert.DoesNotContain("AddTick", s.Log);
                Assert.Equal("100", s.Label("labBestBid1"));
            }
        }

        [Fact]
        public void ClearLog_EmptiesTheLog()
        {
            using (Session s = new Session())
            {
                s.Click("btnClearLog");
                Application.DoEvents();
                Assert.Equal("", s.Log);
            }
        }

        [Fact]
        public void SymbolId_EmptyNoDotOrLeadingDotIsRefused()
        {
            using (Session s = new Session(BOOK))
            {
                s.Subscribe("A.TW");
                int iBoxes = 0;
                // A message box is modal, so PerformClick returns only once it closes; this timer
                // still ticks inside the box's message loop and closes every form but the main
                // one, counting each.
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    // Closes each message box that the refused IDs show.
                    closer.Tick += (sender, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != s.Form).ToList())
                        {
                            iBoxes++;
                            box.Close();
                        }
                    };
                    closer.Start();
                    // A blank ID, one with no dot and one with a leading dot.
                    foreach (string strID in new[] { " ", "ATW", ".TW" })
                    {
                        s.Type(strID);
                        s.Click("btnUpdate");
                    }
                }
                Assert.Equal(3, iBoxes);
                s.Play(TICK);
                Assert.Contains("Read ticks", s.Log);
                // The A.TW subscription still stands and BOOK alone gave it no ticks, so the
                // played tick is logged at index 0.
                Assert.Contains("AddTick [0]", s.Log);
            }
        }

        [Fact]
        public void Display_ScalesByDpBlanksZeroAndPadsTime()
        {
            // With dp 2, raw 12345 shows as 123.45, a raw 0 level shows blank, and time 93005 is
            // padded to 093005.
            using (Session s = new Session("BOOK A.TW 2 12345 0 1 1 1 12350 1 1 1 1", "TICK A.TW 93005 12345 12345 12350 1"))
            {
                s.Subscribe("A.TW");
                Assert.Equal("123.45", s.Label("labBestBid1"));
                Assert.Equal("", s.Label("labBestBid2"));
                Assert.Contains("[0] Time=093005 P=123.45 V=1 TV=1", s.Log);
            }
        }

        [Fact]
        public void OtherSymbol_EventsAreDropped()
        {
            using (Session s = new Session(BOOK))
            {
                s.Subscribe("A.TW");
                // The quote object raises events only for subscribed IDs, so none of these B.TW
                // lines reach the form.
                s.Play("TICK B.TW 100000 7 7 7 1 100001 7 7 7 1", "BOOK B.TW 0 8 8 8 8 8 8 8 8 8 8", "SUNRISE B.TW");
                Assert.DoesNotContain("B.TW", s.Log);
                Assert.DoesNotContain("Sunrise", s.Log);
                Assert.DoesNotContain("AddTick", s.Log);
                Assert.Equal("100", s.Label("labBestBid1"));
            }
        }
    }
}
