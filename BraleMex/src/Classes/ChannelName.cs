/*
 * Channel names as string constants; PC matches the "pc" default of AccountObjects.appid.
 */
namespace BraleMex.Classes
{
    public class ChannelName
    {
        public const string PC = "pc";
        public const string Mobile = "mobile";
        public const string WAP = "wap";
        public const string WEB = "web";
        public const string Partner = "partner";
    }
}
