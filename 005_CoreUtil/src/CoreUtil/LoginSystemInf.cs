namespace CoreUtil
{
    /// <summary>
    /// The login rules of the business system that ServerSettings keeps under BusinessSystem\.
    /// </summary>
    public class LoginSystemInf
    {
        public bool LoginSystemEnabled;
        public int LockAccountAfterBadAtempts;
        public bool PasswordNeverExpires;
        public int PasswordExpiresAfter;
        public bool ForcePasswordChange;
        public int PasswordReminder;
    }
}
