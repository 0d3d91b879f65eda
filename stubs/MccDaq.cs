// Stand-in for the MCC relay board and its driver library: 8 relays held in memory.
namespace MccDaq
{
    public class MccBoard
    {
        public static int NumBoards = 1;

        readonly bool[] relays = new bool[8];

        public MccBoard(int boardNum)
        {
            BoardName = boardNum < NumBoards ? "MCC board" : "";
        }

        public string BoardName { get; private set; }

        public string DBitOut(int bitNum, bool value)
        {
            if (bitNum < 0 || bitNum >= relays.Length)
            {
                return string.Format("Invalid bit number {0}", bitNum);
            }
            relays[bitNum] = value;
            return null;
        }
    }
}
