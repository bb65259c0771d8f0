// STAND-IN for the feed maker's COM quote library (JDESUNAPQuoteOBJLib), which talks to the maker's
// quote feed. Neither can be had here, and there is no COM. This class plays a plain text feed file
// instead: its path comes from the environment variable TICKSAMPLE_FEED, and each line is one feed
// event, in the format that README.md describes. A timer reads the lines that are in the file when
// the feed opens and then each line appended to it, so the events arrive on the thread that created
// the object, as a COM object's events do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace JDESUNAPQuoteOBJLib
{
    public class ApplicationJDESUNAPQuote
    {
        public event Action<bool> OnSystemStatus;
        public event Action<string, object> OnSymbolRefresh;
        public event Action<string, object> OnSymbolTick;
        public event Action<string, int, int> OnSymbolTickList;
        public event Action<string, object> OnSymbolSunrise;

        class Symbol
        {
            /// <summary>dp, bid levels 1 to 5, ask levels 1 to 5.</summary>
            public int[] Book = new int[11];

            /// <summary>
            /// Rows laid out as GetTick returns them: index, time, price, unused, bid, ask, volume,
            /// total volume.
            /// </summary>
            public List<int[]> Ticks = new List<int[]>();
        }

        Dictionary<string, Symbol> m_symbols = new Dictionary<string, Symbol>();
        HashSet<string> m_subscribed = new HashSet<string>();
        string m_strPath = Environment.GetEnvironmentVariable("TICKSAMPLE_FEED");

        /// <summary>Lines played so far, or -1 until the feed file is opened.</summary>
        int m_iLines = -1;
        Timer m_timer = new Timer();

        public ApplicationJDESUNAPQuote()
        {
            m_timer.Interval = 100;
            m_timer.Tick += m_timer_Tick;
            m_timer.Start();
        }

        public void AddSymbolTick(string SymbolID)
        {
            m_subscribed.Add(SymbolID);
        }

        public void RemoveSymbolTick(string SymbolID)
        {
            m_subscribed.Remove(SymbolID);
        }

        public object[] GetQuote(string SymbolID)
        {
            Symbol sym = Find(SymbolID);
            object[] qd = Enumerable.Repeat((object)0, 54).ToArray();
            qd[53] = sym.Book[0];
            for (int i = 0; i < 5; i++)
            {
                qd[8 + i] = sym.Book[1 + i];
                qd[18 + i] = sym.Book[6 + i];
            }
            // The latest tick fills 32 to 39 in the same order as a GetTick row.
            if (sym.Ticks.Count > 0)
            {
                for (int i = 0; i < 8; i++) qd[32 + i] = sym.Ticks[sym.Ticks.Count - 1][i];
            }
            return qd;
        }

        public object[,] GetTick(string SymbolID, int start, int count)
        {
            List<int[]> ticks = Find(SymbolID).Ticks;
            int iRows = Math.Max(0, Math.Min(count, ticks.Count - start + 1));
            object[,] qdTicks = new object[iRows, 8];
            for (int i = 0; i < iRows; i++)
            {
                for (int j = 0; j < 8; j++) qdTicks[i, j] = ticks[start - 1 + i][j];
            }
            return qdTicks;
        }

        private Symbol Find(string SymbolID)
        {
            Symbol sym;
            if (!m_symbols.TryGetValue(SymbolID, out sym))
            {
                sym = m_symbols[SymbolID] = new Symbol();
            }
            return sym;
        }

        private void m_timer_Tick(object sender, EventArgs e)
        {
            if (!File.Exists(m_strPath)) return;
            if (m_iLines < 0)
            {
                m_iLines = 0;
                OnSystemStatus?.Invoke(true);
            }

            string strText;
            using (FileStream fs = new FileStream(m_strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                strText = new StreamReader(fs).ReadToEnd();
            }
            // Only whole lines are played; a line still being written waits for its end.
            string[] lines = strText.Substring(0, strText.LastIndexOf('\n') + 1).Split('\n');
            for (; m_iLines < lines.Length - 1; m_iLines++)
            {
                Play(lines[m_iLines]);
            }
        }

        private void Play(string strLine)
        {
            string[] f = strLine.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length == 0 || f[0].StartsWith("#")) return;
            if (f[0] == "STATUS")
            {
                OnSystemStatus?.Invoke(f[1] == "ON");
                return;
            }

            string strID = f[1];
            Symbol sym = Find(strID);
            int[] v = f.Skip(2).Select(int.Parse).ToArray();
            bool bSubscribed = m_subscribed.Contains(strID);
            switch (f[0])
            {
                case "BOOK":
                    sym.Book = v;
                    if (bSubscribed) OnSymbolRefresh?.Invoke(strID, GetQuote(strID));
                    break;
                case "TICK":
                    int iStart = sym.Ticks.Count + 1;
                    for (int i = 0; i + 5 <= v.Length; i += 5) AddTick(sym, v, i);
                    int iCount = sym.Ticks.Count - iStart + 1;
                    if (bSubscribed && iCount > 1) OnSymbolTickList?.Invoke(strID, iStart, iCount);
                    if (bSubscribed) OnSymbolTick?.Invoke(strID, GetQuote(strID));
                    break;
                case "REVISE":
                    sym.Ticks.RemoveAt(sym.Ticks.Count - 1);
                    AddTick(sym, v, 0);
                    if (bSubscribed) OnSymbolTick?.Invoke(strID, GetQuote(strID));
                    break;
                case "CUT":
                    sym.Ticks.RemoveRange(sym.Ticks.Count - v[0], v[0]);
                    if (bSubscribed) OnSymbolTick?.Invoke(strID, GetQuote(strID));
                    break;
                case "SUNRISE":
                    m_symbols[strID] = new Symbol();
                    if (bSubscribed) OnSymbolSunrise?.Invoke(strID, GetQuote(strID));
                    break;
            }
        }

        /// <summary>
        /// Appends the tick at v[i] (time, price, bid, ask, volume), adding its volume to the total.
        /// </summary>
        private void AddTick(Symbol sym, int[] v, int i)
        {
            int iTotal = sym.Ticks.Count == 0 ? 0 : sym.Ticks[sym.Ticks.Count - 1][7];
            sym.Ticks.Add(new[] { sym.Ticks.Count + 1, v[i], v[i + 1], 0, v[i + 2], v[i + 3], v[i + 4], iTotal + v[i + 4] });
        }
    }
}
