/*
 * Declares an interface in the archive namespace that has no members.
 */
namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    public interface IArchiveCleaner
    {
    }
}
