namespace TickSample
{
    /// <summary>
    /// One tick of the current symbol, as MainForm reads it from the feed. Time is HHMMSS.
    /// </summary>
    class Tick
    {
        public int Idx { get; set; }
        public int Time { get; set; }
        public double Price { get; set; }
        public double Bid { get; set; }
        public double Ask { get; set; }
        public int Volume { get; set; }
        public int TotalVolume { get; set; }
    }
}
