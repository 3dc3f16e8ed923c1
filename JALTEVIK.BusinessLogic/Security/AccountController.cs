// Placeholder (core issue): the integration issue gives these members their behaviour.
using System;
using JALTEVIK.BusinessLogic.Security.Interfaces;
namespace JALTEVIK.BusinessLogic.Security
{
    public class AccountController : IAccountController
    {
        public IUser FindUserByName(string userName) { throw new NotImplementedException(); }
        public bool CheckPassword(int userId, string password) { throw new NotImplementedException(); }
        public bool Login(string userName, string password) { throw new NotImplementedException(); }
        public void Logout() { throw new NotImplementedException(); }
    }
}
