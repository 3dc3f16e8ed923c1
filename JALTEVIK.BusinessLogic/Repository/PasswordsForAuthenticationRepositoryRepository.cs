/*
 * Empty implementation of IPasswordsForAuthenticationRepository; it adds no members of its own.
 */
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.BusinessLogic.Repository
{
    public class PasswordsForAuthenticationRepositoryRepository : IPasswordsForAuthenticationRepository
    {
    }
}
