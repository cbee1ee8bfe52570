// Stand-in for the site's sign-in service (its Membership provider), which is not rebuilt here:
// users live in memory for the life of the process. It has only what the library's calls and a
// caller's set-up reach: create, validate (with lock-out), get, unlock, reset, change and
// return passwords. Every other member refuses with NotSupportedException.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Security;

namespace MembershipStandIn
{
    public class InMemoryMembershipProvider : MembershipProvider
    {
        private class User
        {
            public string Name;
            public string Password;
            public string Email;
            public DateTime Created;
            public bool IsLockedOut;
            public int FailedAttempts;
        }

        private readonly Dictionary<string, User> m_users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        private readonly Random m_random = new Random();
        private int m_maxInvalidPasswordAttempts = 5;

        public override void Initialize(string name, NameValueCollection config)
        {
            if (config != null && !string.IsNullOrEmpty(config["maxInvalidPasswordAttempts"]))
            {
                m_maxInvalidPasswordAttempts = int.Parse(config["maxInvalidPasswordAttempts"]);
                config.Remove("maxInvalidPasswordAttempts");
            }
            base.Initialize(name, config);
        }

        /// <summary>
        /// The question, answer, isApproved and providerUserKey arguments are dropped: GetUser
        /// reports every user as approved, with the user name as provider key, whereas a
        /// MembershipProvider is meant to keep the approval state and key it is given.
        /// </summary>
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion,
            string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            lock (m_users)
            {
                if (string.IsNullOrEmpty(username)) { status = MembershipCreateStatus.InvalidUserName; return null; }
                if (string.IsNullOrEmpty(password)) { status = MembershipCreateStatus.InvalidPassword; return null; }
                if (m_users.ContainsKey(username)) { status = MembershipCreateStatus.DuplicateUserName; return null; }
                m_users[username] = new User { Name = username, Password = password, Email = email, Created = DateTime.Now };
                status = MembershipCreateStatus.Success;
                return GetUser(username, false);
            }
        }

        /// <summary>
        /// A wrong password counts towards lock-out; MaxInvalidPasswordAttempts of them in a row
        /// lock the user out, and a locked-out user is refused even with the right password.
        /// </summary>
        public override bool ValidateUser(string username, string password)
        {
            // Failures add up with no time limit, and only a right password or UnlockUser clears
            // them. PasswordAttemptWindow reports 10 but is never read, while
            // SqlMembershipProvider counts failures only within that many minutes.
            lock (m_users)
            {
                User u;
                if (!m_users.TryGetValue(username ?? "", out u) || u.IsLockedOut) return false;
                if (u.Password == password) { u.FailedAttempts = 0; return true; }
                if (++u.FailedAttempts >= m_maxInvalidPasswordAttempts) u.IsLockedOut = true;
                return false;
            }
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            lock (m_users)
            {
                User u;
                if (!m_users.TryGetValue(username ?? "", out u)) return null;
                // Last login, last activity and last lock-out dates are always DateTime.MinValue
                // and nothing updates them, unlike a provider that records sign-ins.
                return new MembershipUser(Name, u.Name, u.Name, u.Email, null, null, true, u.IsLockedOut,
                    u.Created, DateTime.MinValue, DateTime.MinValue, u.Created, DateTime.MinValue);
            }
        }

        public override bool UnlockUser(string userName)
        {
            lock (m_users)
            {
                User u;
                if (!m_users.TryGetValue(userName ?? "", out u)) return false;
                u.IsLockedOut = false;
                u.FailedAttempts = 0;
                return true;
            }
        }

        public override string ResetPassword(string username, string answer)
        {
            lock (m_users)
            {
                User u = Find(username);
                u.Password = "R" + m_random.Next(100000000, 999999999);
                return u.Password;
            }
        }

        /// <summary>Changes the password only when the old one is right and the user is not locked out.</summary>
        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            lock (m_users)
            {
                User u;
                if (!m_users.TryGetValue(username ?? "", out u) || u.IsLockedOut || u.Password != oldPassword || string.IsNullOrEmpty(newPassword))
                    return false;
                u.Password = newPassword;
                return true;
            }
        }

        public override string GetPassword(string username, string answer)
        {
            lock (m_users)
            {
                return Find(username).Password;
            }
        }

        private User Find(string username)
        {
            User u;
            if (!m_users.TryGetValue(username ?? "", out u)) throw new MembershipPasswordException("The user was not found.");
            if (u.IsLockedOut) throw new MembershipPasswordException("The user account has been locked out.");
            return u;
        }

        public override bool EnablePasswordRetrieval { get { return true; } }
        public override bool EnablePasswordReset { get { return true; } }
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        public override string ApplicationName { get; set; }
        public override int MaxInvalidPasswordAttempts { get { return m_maxInvalidPasswordAttempts; } }
        public override int PasswordAttemptWindow { get { return 10; } }
        public override bool RequiresUniqueEmail { get { return false; } }
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Clear; } }
        public override int MinRequiredPasswordLength { get { return 1; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
        public override string PasswordStrengthRegularExpression { get { return ""; } }

        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override void UpdateUser(MembershipUser user) { throw new NotSupportedException(); }
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) { throw new NotSupportedException(); }
        public override string GetUserNameByEmail(string email) { throw new NotSupportedException(); }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotSupportedException(); }
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
    }
}
