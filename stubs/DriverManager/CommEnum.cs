// Stand-in for the robot driver's platform axis names (CommEnum) and its log helpers
// (CommentFuncs, written to the trace output).
using System;
using System.Diagnostics;

namespace DriverManager
{
    public static class CommEnum
    {
        public const string Hx_JGS_X = "Hx_JGS_X";
        public const string Hx_JGS_Y1 = "Hx_JGS_Y1";
        public const string Hx_JGS_Y2 = "Hx_JGS_Y2";
        public const string Hx_JGS_Z1 = "Hx_JGS_Z1";
        public const string Hx_JGS_Grab_Fband = "Hx_JGS_Grab_Fband";
        public const string Hx_Lqhd_X = "Hx_Lqhd_X";
        public const string Hx_Lqhd_Z = "Hx_Lqhd_Z";
        public const string Hx_Lqhd_S = "Hx_Lqhd_S";
        public const string Hx_Lqhd_Spx = "Hx_Lqhd_Spx";
        public const string Hx_Stjj = "Hx_Stjj";
        public const string Hx_Bb1 = "Hx_Bb1";
        public const string Hx_Bb2 = "Hx_Bb2";
        public const string Hx_Bb3 = "Hx_Bb3";
        public const string Hx_Bb4 = "Hx_Bb4";
        public const string Hx_Tip1 = "Hx_Tip1";
        public const string Hx_Tip2 = "Hx_Tip2";
        public const string Hx_Tip3 = "Hx_Tip3";
        public const string Hx_Tip4 = "Hx_Tip4";
        public const string Hx_Tip5 = "Hx_Tip5";
        public const string Hx_Tip6 = "Hx_Tip6";
        public const string Hx_Tip7 = "Hx_Tip7";
        public const string Hx_Tip8 = "Hx_Tip8";
    }

    public static class CommentFuncs
    {
        public static void MessageLog(string message) => Trace.WriteLine(message);

        public static string ReturnExceptionString(Exception exception) => exception.ToString();
    }
}
