// Stand-in for SQL Server's membership provider (System.Web.Security.SqlMembershipProvider and its aspnet_* tables),
// which can't be had here: the accounts behind System.Web.Security.Membership, kept in the MariaDB table Membership of
// the connection string "ElroVia". Only what the site reaches: CreateUser, ValidateUser, GetUser, GetUserNameByEmail,
// ChangePassword, ResetPassword, UnlockUser and the lock-out after maxInvalidPasswordAttempts wrong passwords in a row.
// Passwords are kept as salted PBKDF2 hashes. Registered in src/Web.config (<membership>).
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Cryptography;
using System.Web.Security;
using MySqlConnector;

namespace StandIn
{
    public class MariaDbMembershipProvider : MembershipProvider
    {
        private int minRequiredPasswordLength = 6;
        private int maxInvalidPasswordAttempts = 5;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            // Only these two settings are read; the connection string is fixed as "ElroVia" and no
            // query filters by ApplicationName, unlike SqlMembershipProvider, which takes
            // connectionStringName and keeps users per application.
            minRequiredPasswordLength = int.Parse(config["minRequiredPasswordLength"] ?? "6");
            maxInvalidPasswordAttempts = int.Parse(config["maxInvalidPasswordAttempts"] ?? "5");
        }

        public override string ApplicationName { get; set; }

        public override bool EnablePasswordReset
        {
            get { return true; }
        }

        public override bool EnablePasswordRetrieval
        {
            get { return false; }
        }

        public override int MaxInvalidPasswordAttempts
        {
            get { return maxInvalidPasswordAttempts; }
        }

        public override int MinRequiredNonAlphanumericCharacters
        {
            get { return 0; }
        }

        public override int MinRequiredPasswordLength
        {
            get { return minRequiredPasswordLength; }
        }

        public override int PasswordAttemptWindow
        {
            // Failed attempts have no time window here and reset only on a right password or
            // UnlockUser; SqlMembershipProvider restarts the count once its attempt window (10
            // minutes by default) has passed.
            get { return 0; }
        }

        public override MembershipPasswordFormat PasswordFormat
        {
            get { return MembershipPasswordFormat.Hashed; }
        }

        public override string PasswordStrengthRegularExpression
        {
            get { return string.Empty; }
        }

        public override bool RequiresQuestionAndAnswer
        {
            get { return false; }
        }

        public override bool RequiresUniqueEmail
        {
            get { return true; }
        }

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            // isApproved, passwordQuestion, passwordAnswer and providerUserKey are ignored, and
            // every user comes back approved, unlike SqlMembershipProvider, which stores them.
            if (string.IsNullOrEmpty(username))
            {
                status = MembershipCreateStatus.InvalidUserName;
            }
            else if (password == null || password.Length < minRequiredPasswordLength)
            {
                status = MembershipCreateStatus.InvalidPassword;
            }
            else if (string.IsNullOrEmpty(email))
            {
                status = MembershipCreateStatus.InvalidEmail;
            }
            else if (GetUser(username, false) != null)
            {
                status = MembershipCreateStatus.DuplicateUserName;
            }
            else if (GetUserNameByEmail(email) != null)
            {
                status = MembershipCreateStatus.DuplicateEmail;
            }
            else
            {
                string salt = Convert.ToBase64String(NewBytes(16));
                Execute("INSERT INTO Membership (UserName, Email, PasswordHash, PasswordSalt, CreateDate, LastPasswordChangedDate) VALUES (@p0, @p1, @p2, @p3, NOW(), NOW())",
                    username, email, Hash(password, salt), salt);
                status = MembershipCreateStatus.Success;
                return GetUser(username, false);
            }
            return null;
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            // userIsOnline is ignored here; SqlMembershipProvider updates the last activity date
            // when it is true.
            using (MySqlConnection connection = Open())
            using (MySqlCommand command = Command(connection, "SELECT UserName, Email, IsLockedOut, CreateDate, LastLoginDate, LastPasswordChangedDate, LastLockoutDate FROM Membership WHERE UserName = @p0", username))
            using (MySqlDataReader reader = command.ExecuteReader())
            {
                if (!reader.Read())
                {
                    return null;
                }
                DateTime created = reader.GetDateTime(3);
                return new MembershipUser(Name, reader.GetString(0), reader.GetString(0), reader.GetString(1), null, null, true, reader.GetBoolean(2), created,
                    reader.IsDBNull(4) ? created : reader.GetDateTime(4), created, reader.GetDateTime(5), reader.IsDBNull(6) ? created : reader.GetDateTime(6));
            }
        }

        public override string GetUserNameByEmail(string email)
        {
            using (MySqlConnection connection = Open())
            {
                return Command(connection, "SELECT UserName FROM Membership WHERE Email = @p0", email).ExecuteScalar() as string;
            }
        }

        /// <summary>True for the right password of an account that is not locked out; wrong ones in a row lock it out.</summary>
        public override bool ValidateUser(string username, string password)
        {
            string hash, salt;
            using (MySqlConnection connection = Open())
            using (MySqlCommand command = Command(connection, "SELECT PasswordHash, PasswordSalt FROM Membership WHERE UserName = @p0 AND IsLockedOut = 0", username))
            using (MySqlDataReader reader = command.ExecuteReader())
            {
                if (!reader.Read())
                {
                    return false;
                }
                hash = reader.GetString(0);
                salt = reader.GetString(1);
            }
            if (password != null && Hash(password, salt) == hash)
            {
                Execute("UPDATE Membership SET FailedPasswordAttemptCount = 0, LastLoginDate = NOW() WHERE UserName = @p0", username);
                return true;
            }
            Execute("UPDATE Membership SET FailedPasswordAttemptCount = FailedPasswordAttemptCount + 1, IsLockedOut = (FailedPasswordAttemptCount >= @p1), LastLockoutDate = IF(IsLockedOut, NOW(), LastLockoutDate) WHERE UserName = @p0",
                username, maxInvalidPasswordAttempts);
            return false;
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            // A new password that is too short gives false here, where SqlMembershipProvider
            // throws ArgumentException.
            if (newPassword == null || newPassword.Length < minRequiredPasswordLength || !ValidateUser(username, oldPassword))
            {
                return false;
            }
            string salt = Convert.ToBase64String(NewBytes(16));
            Execute("UPDATE Membership SET PasswordHash = @p1, PasswordSalt = @p2, LastPasswordChangedDate = NOW() WHERE UserName = @p0", username, Hash(newPassword, salt), salt);
            return true;
        }

        /// <summary>Sets a new random password and returns it.</summary>
        public override string ResetPassword(string username, string answer)
        {
            string password = Convert.ToBase64String(NewBytes(12));
            string salt = Convert.ToBase64String(NewBytes(16));
            if (Execute("UPDATE Membership SET PasswordHash = @p1, PasswordSalt = @p2, LastPasswordChangedDate = NOW() WHERE UserName = @p0 AND IsLockedOut = 0", username, Hash(password, salt), salt) != 1)
            {
                throw new MembershipPasswordException("The user is locked out or does not exist.");
            }
            return password;
        }

        public override bool UnlockUser(string userName)
        {
            return Execute("UPDATE Membership SET IsLockedOut = 0, FailedPasswordAttemptCount = 0 WHERE UserName = @p0", userName) == 1;
        }

        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
        {
            // This and the other members that throw NotSupportedException here are implemented in
            // SqlMembershipProvider.
            throw new NotSupportedException();
        }

        public override bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            throw new NotSupportedException();
        }

        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotSupportedException();
        }

        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotSupportedException();
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotSupportedException();
        }

        public override int GetNumberOfUsersOnline()
        {
            throw new NotSupportedException();
        }

        public override string GetPassword(string username, string answer)
        {
            throw new NotSupportedException();
        }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            // The key is taken as a user name here; SqlMembershipProvider expects a Guid and
            // throws ArgumentException for any other key.
            return GetUser(providerUserKey as string, userIsOnline);
        }

        public override void UpdateUser(MembershipUser user)
        {
            throw new NotSupportedException();
        }

        private static string Hash(string password, string salt)
        {
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, Convert.FromBase64String(salt), 10000))
            {
                return Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }

        private static byte[] NewBytes(int count)
        {
            byte[] bytes = new byte[count];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return bytes;
        }

        private static MySqlConnection Open()
        {
            MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["ElroVia"].ConnectionString);
            connection.Open();
            return connection;
        }

        private static MySqlCommand Command(MySqlConnection connection, string sql, params object[] args)
        {
            MySqlCommand command = new MySqlCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return command;
        }

        private static int Execute(string sql, params object[] args)
        {
            using (MySqlConnection connection = Open())
            using (MySqlCommand command = Command(connection, sql, args))
            {
                return command.ExecuteNonQuery();
            }
        }
    }
}
