/*
 * Holds a board and a hole number, which start as Tip and zero.
 */
using System.Runtime.CompilerServices;

namespace DriverTest.UIView
{
    public class PosChoice
    {
        public EnBoard board { get; set; }
        public int Hole { get; set; }
        public PosChoice() { board = EnBoard.Tip; Hole = 0; }
    }
}
