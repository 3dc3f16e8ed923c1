using System;
using System.Security.Principal;
using JALTEVIK.BusinessLogic.Security.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Security
{
    /// <summary>
    /// Учётные записи (таблица users)
    /// </summary>
    public class AccountController : IAccountController
    {
        private readonly IPasswordHasher _passwordHasher;

        public AccountController(IPasswordHasher passwordHasher)
        {
            _passwordHasher = passwordHasher;
        }

        public IUser FindUserByName(string userName)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select id, name, is_blocked from users where name = @p0", userName))
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read())
                    return null;
                return new User
                {
                    Id = Convert.ToInt32(reader["id"]),
                    Name = Convert.ToString(reader["name"]),
                    IsBlocked = Convert.ToInt32(reader["is_blocked"]) != 0
                };
            }
        }

        public bool CheckPassword(int userId, string password)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select password from users where id = @p0", userId))
            {
                var hash = command.ExecuteScalar() as string;
                return hash != null && string.Equals(hash, _passwordHasher.HashPassword(password), StringComparison.OrdinalIgnoreCase);
            }
        }

        public bool Login(string userName, string password)
        {
            var user = FindUserByName(userName);
            if (user == null || !CheckPassword(user.Id, password))
                return false;
            AccountHelper.CurrentUserIdentity = new GenericIdentity(user.Name);
            return true;
        }

        public void Logout()
        {
            AccountHelper.CurrentUserIdentity = null;
        }
    }
}
