// Stand-in for the arm library's message texts (Traction.Core.Message): texts no file holds,
// which read "Message " and their name.
namespace Traction.Core
{
    public static class Message
    {
        public static string msgStatusBusy => "Message " + nameof(msgStatusBusy);
        public static string msgPositionXisEmpty => "Message " + nameof(msgPositionXisEmpty);
        public static string msgPositionYisEmpty => "Message " + nameof(msgPositionYisEmpty);
        public static string msgPositionZisEmpty => "Message " + nameof(msgPositionZisEmpty);
        public static string msgPositionWisEmpty => "Message " + nameof(msgPositionWisEmpty);
        public static string msgNoArm => "Message " + nameof(msgNoArm);
        public static string msgMovePosErr => "Message " + nameof(msgMovePosErr);
        public static string msgWiggleAxisErr => "Message " + nameof(msgWiggleAxisErr);
        public static string msgTorqueOffErr => "Message " + nameof(msgTorqueOffErr);
        public static string msgHomeCheckErr => "Message " + nameof(msgHomeCheckErr);
        public static string msgExecuteConfigErr => "Message " + nameof(msgExecuteConfigErr);
        public static string msgSetSDOSearchStatus => "Message " + nameof(msgSetSDOSearchStatus);
        public static string msgSUCESS => "Message " + nameof(msgSUCESS);
        public static string msgFAIL => "Message " + nameof(msgFAIL);
        public static string msgMoveGripperErr => "Message " + nameof(msgMoveGripperErr);
        public static string msgMoveXErr => "Message " + nameof(msgMoveXErr);
        public static string msgMoveYErr => "Message " + nameof(msgMoveYErr);
        public static string msgMoveZErr => "Message " + nameof(msgMoveZErr);
    }
}
