/*
 * Shows live quote data for one symbol from the ApplicationJDESUNAPQuote COM object as a
 * five-level bid and ask ladder plus a text log of ticks. The form creates the object on load,
 * subscribes to its events, and keeps the chosen symbol in m_strSymbolID and a local copy of its
 * ticks in m_ticks. Update subscribes a symbol and calls InitTicks to load the quote and every
 * tick so far. After that, each OnSymbolTick refreshes the ladder and extends, patches or reloads
 * m_ticks depending on how the reported tick index compares with the list's count. Every screen
 * change is posted through BeginInvoke to the form's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JDESUNAPQuoteOBJLib;

namespace TickSample
{
    public partial class MainForm : Form
    {
        #region Quote Index (quote_def.h)

        /// <summary>
        /// Positions in the one-dimensional quote array returned by GetQuote and passed to the
        /// refresh and tick events; bids and asks use five consecutive slots each.
        /// </summary>
        const int QFIELD_BESTBID1 = 8;
        const int QFIELD_BESTBID2 = 9;
        const int QFIELD_BESTBID3 = 10;
        const int QFIELD_BESTBID4 = 11;
        const int QFIELD_BESTBID5 = 12;
        const int QFIELD_BESTASK1 = 18;
        const int QFIELD_BESTASK2 = 19;
        const int QFIELD_BESTASK3 = 20;
        const int QFIELD_BESTASK4 = 21;
        const int QFIELD_BESTASK5 = 22;
        const int QFIELD_TICKINDEX = 32;
        const int QFIELD_TICKTIME = 33;
        const int QFIELD_TICKPRICE = 34;
        const int QFIELD_TICKBID = 36;
        const int QFIELD_TICKASK = 37;

        const int QFIELD_TICKVOLUME = 38;
        const int QFIELD_TICKTOTALVOLUME = 39;
        const int QFIELD_DP = 53;

        /// <summary>
        /// Divisors indexed by the quote's DP field that turn raw integer prices into decimals, so
        /// dp=2 and a raw 10050 give 100.5; a DP outside 0 to 9 throws IndexOutOfRangeException.
        /// </summary>
        private static int[] _base10 = { 1, 10, 100, 1000, 10000, 100000, 1000000, 10000000, 100000000, 1000000000 };

        #endregion

        #region Tick Index (record_def.h)

        /// <summary>
        /// Column numbers in each row of the two-dimensional array from GetTick. Column 3 is never
        /// read.
        /// </summary>
        const int TFIELD_INDEX = 0;
        const int TFIELD_TIME = 1;
        const int TFIELD_PRICE = 2;
        const int TFIELD_BID = 4;
        const int TFIELD_ASK = 5;
        const int TFIELD_VOLUME = 6;
        const int TFIELD_TOTALVOLUME = 7;

        #endregion

        /// <summary>
        /// Stays null if construction in MainForm_Load fails, in which case every later call
        /// through it throws inside the callers' try blocks.
        /// </summary>
        JDESUNAPQuoteOBJLib.ApplicationJDESUNAPQuote m_app = null;


        /// <summary>
        /// Empty means no symbol is subscribed; the refresh, tick and sunrise handlers drop events
        /// whose SymbolID differs from this value.
        /// </summary>
        string m_strSymbolID = "";

        /// <summary>
        /// Position i holds the tick with 1-based index i+1, which is why ProcessTickUpdate
        /// compares the incoming index against Count.
        /// </summary>
        List<Tick> m_ticks = new List<Tick>(1024);

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscribes all five events right after construction so none raised after AddSymbolTick
        /// is missed; failure is only reported in a message box.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                m_app = new JDESUNAPQuoteOBJLib.ApplicationJDESUNAPQuote();
                m_app.OnSystemStatus += m_app_OnSystemStatus;
                m_app.OnSymbolRefresh += m_app_OnSymbolRefresh;
                m_app.OnSymbolTick += m_app_OnSymbolTick;
                m_app.OnSymbolTickList += m_app_OnSymbolTickList;
                m_app.OnSymbolSunrise += m_app_OnSymbolSunrise;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return;
        }

        /// <summary>
        /// Unlike the other symbol events this handler does not filter on m_strSymbolID, and it
        /// only logs the ticks without touching m_ticks.
        /// </summary>
        private void m_app_OnSymbolTickList(string SymbolID, int lStartIdx, int lTotalCount)
        {
            AddLog(true, "SystemTickList change: ID={0}, Start={1}, Count={2}", SymbolID, lStartIdx, lTotalCount);
            List<Tick> ticks_new = ReadTicks(SymbolID, lStartIdx, lTotalCount);
            // Logs at most the last ten ticks, so with 25 ticks the loop runs from 15 to 24.
            for (int i = Math.Max(ticks_new.Count - 10, 0); i < ticks_new.Count; i++)
            {
                Tick tick = ticks_new[i];
                // Idx comes from the tick's own 1-based index column, so subtracting one matches
                // the 0-based numbering that InitTicks uses in its log.
                AddLog(false, FormatTick(tick.Idx - 1, tick));
            }
        }

        private void m_app_OnSystemStatus(bool bOn)
        {
            AddLog(true, "SystemStatus change: CurrentStatus={0}", bOn);
        }



        /// <summary>
        /// The payload is treated as a quote array laid out like GetQuote's result; a bad cast or
        /// DP is logged rather than thrown back to the COM caller.
        /// </summary>
        private void m_app_OnSymbolRefresh(string SymbolID, object val)
        {
            if (SymbolID != m_strSymbolID) return;

            try
            {

                UpdateFiveBidAsk((object[])val);
            }
            catch (Exception ex)
            {
                AddLog(true, "OnSymbolRefresh Exception:[{0}]", ex.Message);
            }
        }


        private void m_app_OnSymbolTick(string SymbolID, object val)
        {
            if (SymbolID != m_strSymbolID) return;
            try
            {
                // The ladder is updated first, so it still changes even if ProcessTickUpdate
                // throws afterwards.
                UpdateFiveBidAsk((object[])val);

                ProcessTickUpdate((object[])val);

            }
            catch (Exception ex)
            {
                AddLog(true, "OnSymbolTick Exception:[{0}]", ex.Message);
            }
        }

        /// <summary>
        /// Clears the screen and the cached ticks, then rebuilds everything from GetQuote and
        /// GetTick.
        /// </summary>
        private void m_app_OnSymbolSunrise(string SymbolID, object val)
        {
            if (SymbolID != m_strSymbolID) return;
            try
            {
                ClearFiveBidAsk();
                ClearLog();

                // Force Reset Tick
                AddLog(true, "Symbol Sunrise");
                m_ticks.Clear();
                InitTicks();
            }
            catch (Exception ex)
            {
                AddLog(true, "OnSymbolSunrise Exception:[{0}]", ex.Message);
            }
        }


        private void UpdateFiveBidAsk(object[] qd)
        {
            // All ten prices share this one scale, read from the same array.
            int dp = (int)qd[QFIELD_DP];

            double dBestBid1 = Convert.ToDouble(qd[QFIELD_BESTBID1]) / _base10[dp];
            double dBestBid2 = Convert.ToDouble(qd[QFIELD_BESTBID2]) / _base10[dp];
            double dBestBid3 = Convert.ToDouble(qd[QFIELD_BESTBID3]) / _base10[dp];
            double dBestBid4 = Convert.ToDouble(qd[QFIELD_BESTBID4]) / _base10[dp];
            double dBestBid5 = Convert.ToDouble(qd[QFIELD_BESTBID5]) / _base10[dp];
            double dBestAsk1 = Convert.ToDouble(qd[QFIELD_BESTASK1]) / _base10[dp];
            double dBestAsk2 = Convert.ToDouble(qd[QFIELD_BESTASK2]) / _base10[dp];
            double dBestAsk3 = Convert.ToDouble(qd[QFIELD_BESTASK3]) / _base10[dp];
            double dBestAsk4 = Convert.ToDouble(qd[QFIELD_BESTASK4]) / _base10[dp];
            double dBestAsk5 = Convert.ToDouble(qd[QFIELD_BESTASK5]) / _base10[dp];


            // The values are computed on the calling thread and captured by the lambda, so only
            // the label assignments run on the UI thread.
            BeginInvoke((MethodInvoker)(() =>
            {
                // A zero price is shown as an empty label rather than "0".
                labBestBid1.Text = dBestBid1 == 0 ? "" : Convert.ToString(dBestBid1);
                labBestBid2.Text = dBestBid2 == 0 ? "" : Convert.ToString(dBestBid2);
                labBestBid3.Text = dBestBid3 == 0 ? "" : Convert.ToString(dBestBid3);
                labBestBid4.Text = dBestBid4 == 0 ? "" : Convert.ToString(dBestBid4);
                labBestBid5.Text = dBestBid5 == 0 ? "" : Convert.ToString(dBestBid5);
                labBestAsk1.Text = dBestAsk1 == 0 ? "" : Convert.ToString(dBestAsk1);
                labBestAsk2.Text = dBestAsk2 == 0 ? "" : Convert.ToString(dBestAsk2);
                labBestAsk3.Text = dBestAsk3 == 0 ? "" : Convert.ToString(dBestAsk3);
                labBestAsk4.Text = dBestAsk4 == 0 ? "" : Convert.ToString(dBestAsk4);
                labBestAsk5.Text = dBestAsk5 == 0 ? "" : Convert.ToString(dBestAsk5);
            }));

            return;
        }

        private void ClearFiveBidAsk()
        {
            BeginInvoke((MethodInvoker)(() =>
            {
                labBestBid1.Text = "";
                labBestBid2.Text = "";
                labBestBid3.Text = "";
                labBestBid4.Text = "";
                labBestBid5.Text = "";
                labBestAsk1.Text = "";
                labBestAsk2.Text = "";
                labBestAsk3.Text = "";
                labBestAsk4.Text = "";
                labBestAsk5.Text = "";
            }));

            return;
        }

        /// <summary>
        /// The message is formatted and time-stamped when this is called, not when the queued
        /// append runs.
        /// </summary>
        private void AddLog(bool AddTime, string strFormat, params object[] args)
        {
            string strMsg = string.Format(strFormat, args);
            if (AddTime)
            {
                strMsg = string.Format("[{0:HH:mm:ss}] {1}", DateTime.Now, strMsg);
            }
            // BeginInvoke queues the append without waiting, so log lines show up in call order
            // but after the handler returns.
            this.BeginInvoke((MethodInvoker)(() =>
            {
                DisplayLog(txtLog, strMsg);
            }));

            return;
        }

        private void ClearLog()
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                txtLog.Text = "";
            }));
            return;
        }

        private void DisplayLog(TextBox txtBox, string strMsg)
        {
            txtBox.AppendText(strMsg);
            txtBox.AppendText("\r\n");
        }

        /// <summary>
        /// Only drops the reference; no symbol is removed and no event is unsubscribed here.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (m_app != null)
                {
                    m_app = null;
                }
            }
            catch
            {
            }
            return;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                string strSymbolID = txtSymbolID.Text.Trim();
                if (strSymbolID == "") throw new Exception("Please enter a valid symbol ID");
                // Requires a dot after at least one character, so "AB.X" passes while ".X" and
                // "AB" are rejected.
                if (strSymbolID.IndexOf('.') <= 0) throw new Exception("Please enter a valid symbol ID");

                // Unsubscribes the previous symbol before subscribing the new one, so only one
                // symbol is tracked at a time.
                if (m_strSymbolID != "")
                {
                    m_app.RemoveSymbolTick(m_strSymbolID);
                }

                ClearFiveBidAsk();
                ClearLog();

                // Set before AddSymbolTick so that events for the new symbol raised during or just
                // after subscription pass the handlers' symbol filter.
                m_strSymbolID = strSymbolID;
                m_app.AddSymbolTick(m_strSymbolID);

                InitTicks();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return;
        }

        private void ProcessTickUpdate(object[] qd)
        {
            int idx = (int)qd[QFIELD_TICKINDEX];
            int dp = (int)qd[QFIELD_DP];

            // Tick indices start at 1, so with Count ticks held, idx equal to Count restates the
            // last tick and idx equal to Count+1 is the next one; a smaller idx means the server's
            // list shrank, so everything is reloaded.
            if (idx < m_ticks.Count) // it is cut by other, force to update
            {
                AddLog(true, "ResetTicks");
                InitTicks();
            }
            else if (idx == m_ticks.Count || idx == m_ticks.Count + 1)
            {   // add tick or replace last tick

                Tick tick = new Tick();
                tick.Time = (int)qd[QFIELD_TICKTIME];
                tick.Price = Convert.ToDouble(qd[QFIELD_TICKPRICE]) / _base10[dp];
                tick.Bid = Convert.ToDouble(qd[QFIELD_TICKBID]) / _base10[dp];
                tick.Ask = Convert.ToDouble(qd[QFIELD_TICKASK]) / _base10[dp];
                tick.Volume = (int)qd[QFIELD_TICKVOLUME];
                tick.TotalVolume = (int)qd[QFIELD_TICKTOTALVOLUME];

                // For example with 5 ticks held, idx 5 replaces the fifth tick in place and idx 6
                // appends a sixth.
                if (idx == m_ticks.Count) m_ticks.RemoveAt(m_ticks.Count - 1);
                m_ticks.Add(tick);

                AddLog(true, "AddTick {0}", FormatTick(m_ticks.Count - 1, tick));
            }
            else
            {   // jump tick, update all
                AddLog(true, "Jump Ticks: Mine=[{0}] New=[{1}]", m_ticks.Count, idx);

                // For example with 5 ticks held and idx 9, this asks for 4 ticks starting at index
                // 6, filling positions 6 through 9.
                int iStart = m_ticks.Count + 1;//Idx Start From 1
                int iCount = idx - iStart + 1;
                object[,] qdTicks = m_app.GetTick(m_strSymbolID, iStart, iCount);

                // A short or long reply would leave m_ticks out of step with the server's indices,
                // so the whole list is reloaded instead.
                if (iCount != qdTicks.GetLength(0))
                {
                    AddLog(true, "ReadTick has invalid count");
                    InitTicks();
                    return;
                }

                for (int i = 0; i < iCount; i++)
                {
                    Tick tick = new Tick();
                    tick.Time = (int)qdTicks[i, TFIELD_TIME];
                    tick.Price = Convert.ToDouble(qdTicks[i, TFIELD_PRICE]) / _base10[dp];
                    tick.Bid = Convert.ToDouble(qdTicks[i, TFIELD_BID]) / _base10[dp];
                    tick.Ask = Convert.ToDouble(qdTicks[i, TFIELD_ASK]) / _base10[dp];
                    tick.Volume = (int)qdTicks[i, TFIELD_VOLUME];
                    tick.TotalVolume = (int)qdTicks[i, TFIELD_TOTALVOLUME];
                    m_ticks.Add(tick);

                    AddLog(true, "AddTick {0}", FormatTick(m_ticks.Count - 1, tick));
                }
            }
        }

        /// <summary>
        /// Replaces m_ticks with a new list rather than appending, so it is used both for the first
        /// load and for every resync.
        /// </summary>
        private void InitTicks()
        {
            object[] qd = m_app.GetQuote(m_strSymbolID);
            UpdateFiveBidAsk(qd);

            // The quote is fetched again inside ReadTicks, so the tick count used there can be
            // newer than the one shown in the ladder just above.
            m_ticks = ReadTicks(m_strSymbolID);
            AddLog(true, "Read ticks: count={0}", m_ticks.Count);
            for (int i = Math.Max(m_ticks.Count - 10, 0); i < m_ticks.Count; i++)
            {
                AddLog(false, FormatTick(i, m_ticks[i]));
            }
        }

        /// <summary>
        /// Reads every tick from index 1 to the quote's current tick index; Idx is left unset on
        /// these ticks because their position in the list already gives it.
        /// </summary>
        private List<Tick> ReadTicks(string strSymbolID)
        {
            List<Tick> ticks_new = new List<Tick>(1024);

            object[] qd = m_app.GetQuote(strSymbolID);
            int iIdx = (int)qd[QFIELD_TICKINDEX];
            int dp = (int)qd[QFIELD_DP];

            // A tick index of zero or less gives an empty list without calling GetTick.
            if (iIdx > 0)
            {
                object[,] qdTicks = m_app.GetTick(strSymbolID, 1, iIdx);

                // Loops over the rows actually returned, which can differ from iIdx.
                for (int i = 0; i <= qdTicks.GetUpperBound(0); i++)
                {
                    Tick tick = new Tick();
                    tick.Time = (int)qdTicks[i, TFIELD_TIME];
                    tick.Price = Convert.ToDouble(qdTicks[i, TFIELD_PRICE]) / _base10[dp];
                    tick.Bid = Convert.ToDouble(qdTicks[i, TFIELD_BID]) / _base10[dp];
                    tick.Ask = Convert.ToDouble(qdTicks[i, TFIELD_ASK]) / _base10[dp];
                    tick.Volume = (int)qdTicks[i, TFIELD_VOLUME];
                    tick.TotalVolume = (int)qdTicks[i, TFIELD_TOTALVOLUME];
                    ticks_new.Add(tick);
                }
            }

            return ticks_new;
        }

        /// <summary>
        /// Reads a given range and keeps each row's own index in Idx, since the list starts at
        /// StartIdx rather than at 1.
        /// </summary>
        private List<Tick> ReadTicks(string strSymbolID, int StartIdx, int lCount)
        {
            object[] qd = m_app.GetQuote(strSymbolID);
            int dp = (int)qd[QFIELD_DP];

            List<Tick> ticks_new = new List<Tick>(1024);

            object[,] qdTicks = m_app.GetTick(strSymbolID, StartIdx, lCount);
            for (int i = 0; i <= qdTicks.GetUpperBound(0); i++)
            {
                Tick tick = new Tick();
                tick.Idx = (int)qdTicks[i, TFIELD_INDEX];
                tick.Time = (int)qdTicks[i, TFIELD_TIME];
                tick.Price = Convert.ToDouble(qdTicks[i, TFIELD_PRICE]) / _base10[dp];
                tick.Bid = Convert.ToDouble(qdTicks[i, TFIELD_BID]) / _base10[dp];
                tick.Ask = Convert.ToDouble(qdTicks[i, TFIELD_ASK]) / _base10[dp];
                tick.Volume = (int)qdTicks[i, TFIELD_VOLUME];
                tick.TotalVolume = (int)qdTicks[i, TFIELD_TOTALVOLUME];
                ticks_new.Add(tick);
            }

            return ticks_new;
        }

        private string FormatTick(int idxTick, Tick tick)
        {
            return string.Format("[{0}] Time={1} P={2} V={3} TV={4}", idxTick, FormatTime(tick.Time), tick.Price, tick.Volume, tick.TotalVolume);
        }

        /// <summary>
        /// Negative values show as "EMPTY"; others are left-padded with zeros to six digits, so
        /// 93005 becomes "093005", and longer values are left as they are.
        /// </summary>
        private string FormatTime(int time)
        {
            if (time < 0) return "EMPTY";
            string strTime = time.ToString();
            for (; strTime.Length < 6; strTime = "0" + strTime) ;

            return strTime;
        }

        private void btnClearLog_Click(object sender, EventArgs e)
        {
            try
            {
                ClearLog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return;
        }

        /// <summary>
        /// Unsubscribes and forgets the symbol, but the ladder labels and the log keep their last
        /// contents.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_strSymbolID == "") return;
                m_app.RemoveSymbolTick(m_strSymbolID);
                m_ticks.Clear();
                m_strSymbolID = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return;
        }
    }
}
