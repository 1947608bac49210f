/*
 * Holds shared Vietnamese UI text: a login-required notice and a default dialog title.
 */
namespace BraleMex.Classes
{
    public class MESSAGE
    {
        public MESSAGE() { }
        public static string MUST_LOGIN = "Bạn cần đăng nhập trước khi tiến hành giao dịch !";

        public static string MESSAGE_TITLE_DEFAULT = "Thông báo";
    }
}
