/*
 * Carries a lamp's numeric Id and Status as plain settable values, with no range checks or change
 * notification in the shown code.
 */
namespace DriverTest.UIView.TestControl
{
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using PropertyChanged;

    public class SterilizingLampParam
    {
        /// <summary>
        /// Both backing fields are hidden from debugger variable views, so inspecting an instance
        /// shows only the Id and Status properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_Id_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_Status_;

        public int Id
        {
            // NoInlining keeps each accessor a separate call that the JIT won't inline.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Id_;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Id_ = value;
            }
        }

        public int Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Status_;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Status_ = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SterilizingLampParam()
        {
            // A new instance starts with Id 1 and Status 0 until a caller assigns other values.
            m_Id_ = 1;
            m_Status_ = 0;
        }
    }
}
