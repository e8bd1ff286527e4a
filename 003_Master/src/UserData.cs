/*
 * Holds a login ID, user name and password as plain strings behind read-write properties. The
 * parameterless constructor leaves all three as empty strings, while the other stores its
 * arguments as given, so a null argument stays null.
 */
namespace Master
{
    public class UserData
    {
        private string loginId = string.Empty;
        private string userName = string.Empty;
        private string password = string.Empty;

        public UserData()
        { }

        public UserData(string id, string name, string pass)
        {
            this.loginId = id;
            this.userName = name;
            this.password = pass;
        }

        public string LoginId
        {
            get { return loginId; }
            set { this.loginId = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { this.userName = value; }
        }

        public string Password
        {
            get { return password; }
            set { this.password = value; }
        }
    }
}
