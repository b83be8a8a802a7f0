/*
 * Runs a repeated gripper transport cycle between two fixed positions for up to 100 rounds,
 * showing the number of completed rounds in tbGripperCount. Each call toggles the run: a call made
 * while nothing is running starts the loop, and a call made while it runs stops it. Two pieces of
 * state coordinate this: the m_IsGripCircleRunning flag, shared with the rest of the partial
 * class, and the run counter declared here. Before every move the loop checks both. Each
 * GripTransportM call goes through Task.Run, so the caller's thread is free between moves.
 */
using System.Threading.Tasks;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Incremented on every call to Gripcircle, so each call gets its own id. A loop that finds
        /// the counter has moved past its id knows a later call has taken over, and it exits. The
        /// flag alone cannot tell runs apart, because it is true again as soon as a new run starts.
        /// </summary>
        private int m_GripCircleRunId;

        /// <summary>
        /// Because the loop awaits between moves, a second call can arrive while the first is still
        /// inside the loop. The checks between moves make the older call return at its next check.
        /// </summary>
        private async Task Gripcircle()
        {
            // The counter is bumped before the flag is examined, so even a stopping call
            // invalidates the running loop's id. Example: a run starts with id 1. A stop call
            // makes it 2 and clears the flag. A start call makes it 3 and sets the flag again.
            // When the first loop wakes, the flag is true but 1 ≠ 3, so it returns.
            int runId = ++m_GripCircleRunId;
            // A running loop sees this change only at its next check, so the move already in
            // progress finishes first.
            if (m_IsGripCircleRunning)
            {
                m_IsGripCircleRunning = false;
            }
            else
            {
                m_IsGripCircleRunning = true;
                HxResult result = new HxResult();
                GripTransportMParam param = null;
                bool firstRoute = true;
                if (firstRoute)
                {
                    // One iteration is four moves at X 10.5 and Z 43. They visit Y 101.5, then
                    // 197.5 twice, then 101.5 again, with Mode alternating 1, 2, 1, 2 and the
                    // gripper settings fixed. The head therefore ends each round where the next
                    // one begins.
                    for (int i = 0; i < 100; i++)
                    {
                        // The check runs before every move rather than once per round, so a stop
                        // takes effect within one move instead of after up to four.
                        if (!m_IsGripCircleRunning || runId != m_GripCircleRunId)
                            return;
                        // A fresh parameter object for each move means each Task.Run lambda
                        // captures its own values.
                        param = new GripTransportMParam();
                        param.Mode = 1f;
                        param.PositionX = 10.5f;
                        param.PositionY = 101.5f;
                        param.PositionZ = 43f;
                        param.OffsetZ = 0f;
                        param.GripWidth = 90f;
                        param.ReleaseWidth = 5f;
                        param.GripForce = 3f;
                        param.Speed = 100f;
                        param.SafeHeight = 25f;
                        result = new HxResult();
                        // The lambda writes the captured result on a thread-pool thread. The await
                        // ensures that assignment has finished before the status check below reads
                        // it.
                        await Task.Run(() => { result = m_TransportM.GripTransportM(param); });
                        // Any result other than Success ends the method at once. The rest of the
                        // round and the counter update are skipped.
                        if (result.Result != ResultType.Success)
                            return;

                        if (!m_IsGripCircleRunning || runId != m_GripCircleRunId)
                            return;
                        param = new GripTransportMParam();
                        param.Mode = 2f;
                        param.PositionX = 10.5f;
                        param.PositionY = 197.5f;
                        param.PositionZ = 43f;
                        param.OffsetZ = 0f;
                        param.GripWidth = 90f;
                        param.ReleaseWidth = 5f;
                        param.GripForce = 3f;
                        param.Speed = 100f;
                        param.SafeHeight = 25f;
                        result = new HxResult();
                        await Task.Run(() => { result = m_TransportM.GripTransportM(param); });
                        if (result.Result != ResultType.Success)
                            return;

                        if (!m_IsGripCircleRunning || runId != m_GripCircleRunId)
                            return;
                        param = new GripTransportMParam();
                        param.Mode = 1f;
                        param.PositionX = 10.5f;
                        param.PositionY = 197.5f;
                        param.PositionZ = 43f;
                        param.OffsetZ = 0f;
                        param.GripWidth = 90f;
                        param.ReleaseWidth = 5f;
                        param.GripForce = 3f;
                        param.Speed = 100f;
                        param.SafeHeight = 25f;
                        result = new HxResult();
                        await Task.Run(() => { result = m_TransportM.GripTransportM(param); });
                        if (result.Result != ResultType.Success)
                            return;

                        if (!m_IsGripCircleRunning || runId != m_GripCircleRunId)
                            return;
                        param = new GripTransportMParam();
                        param.Mode = 2f;
                        param.PositionX = 10.5f;
                        param.PositionY = 101.5f;
                        param.PositionZ = 43f;
                        param.OffsetZ = 0f;
                        param.GripWidth = 90f;
                        param.ReleaseWidth = 5f;
                        param.GripForce = 3f;
                        param.Speed = 100f;
                        param.SafeHeight = 25f;
                        result = new HxResult();
                        await Task.Run(() => { result = m_TransportM.GripTransportM(param); });
                        if (result.Result != ResultType.Success)
                            return;

                        // This runs after the await, which resumes on the captured synchronization
                        // context. When the method was started from the UI thread, the text box
                        // can therefore be written here. It shows i + 1 because rounds are counted
                        // from one, so it reads 100 after the last round.
                        tbGripperCount.Text = string.Format("{0}", i + 1);
                    }
                }
                else
                {
                    for (int j = 0; j < 100; j++)
                    {
                        if (!m_IsGripCircleRunning || runId != m_GripCircleRunId)
                            return;
                        param = new GripTransportMParam();
                        param.Mode = 1f;
                        param.PositionX = 62.5f;
                        param.PositionY = 5.5f;
                        param.PositionZ = 54f;
                        param.OffsetZ = 0f;
                        param.GripWidth = 90f;
                        param.ReleaseWidth = 5f;
                        param.GripForce = 3f;
                        param.Speed = 100f;
                        param.SafeHeight = 50f;
                        result = new HxResult();
                        await Task.Run(() => { result = m_TransportM.GripTransportM(param); });
                        if (result.Result != ResultType.Success)
                            return;

                        if (!m_IsGripCircleRunning || runId != m_GripCircleRunId)
                            return;
                        param = new GripTransportMParam();
                        param.Mode = 2f;
                        param.PositionX = 62.5f;
                        param.PositionY = 101.5f;
                        param.PositionZ = 74f;
                        param.OffsetZ = 0f;
                        param.GripWidth = 90f;
                        param.ReleaseWidth = 5f;
                        param.GripForce = 3f;
                        param.Speed = 100f;
                        param.SafeHeight = 50f;
                        result = new HxResult();
                        await Task.Run(() => { result = m_TransportM.GripTransportM(param); });
                        if (result.Result != ResultType.Success)
                            return;

                        if (!m_IsGripCircleRunning || runId != m_GripCircleRunId)
                            return;
                        param = new GripTransportMParam();
                        param.Mode = 1f;
                        param.PositionX = 62.5f;
                        param.PositionY = 101.5f;
                        param.PositionZ = 74f;
                        param.OffsetZ = 0f;
                        param.GripWidth = 90f;
                        param.ReleaseWidth = 5f;
                        param.GripForce = 3f;
                        param.Speed = 100f;
                        param.SafeHeight = 50f;
                        result = new HxResult();
                        await Task.Run(() => { result = m_TransportM.GripTransportM(param); });
                        if (result.Result != ResultType.Success)
                            return;

                        if (!m_IsGripCircleRunning || runId != m_GripCircleRunId)
                            return;
                        param = new GripTransportMParam();
                        param.Mode = 2f;
                        param.PositionX = 62.5f;
                        param.PositionY = 5.5f;
                        param.PositionZ = 54f;
                        param.OffsetZ = 0f;
                        param.GripWidth = 90f;
                        param.ReleaseWidth = 5f;
                        param.GripForce = 3f;
                        param.Speed = 100f;
                        param.SafeHeight = 50f;
                        result = new HxResult();
                        await Task.Run(() => { result = m_TransportM.GripTransportM(param); });
                        if (result.Result != ResultType.Success)
                            return;

                        tbGripperCount.Text = string.Format("{0}", j + 1);
                    }
                }
            }
            // This line is reached only after all 100 cycles complete. Unless a newer press has
            // taken over, it resets the flag so the next press starts a new run.
            if (runId == m_GripCircleRunId)
                m_IsGripCircleRunning = false;
        }
    }
}
