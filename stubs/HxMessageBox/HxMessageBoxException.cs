// Stand-in for the maker's message box library (HxMessageBox): the exception a device call
// raises when the operator stops it from the library's message box.
using System;

namespace HxMessageBox
{
    public class HxMessageBoxException : Exception
    {
        public HxMessageBoxException() { }

        public HxMessageBoxException(string message) : base(message) { }
    }
}
