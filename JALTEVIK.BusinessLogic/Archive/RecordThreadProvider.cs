/*
 * Implements IRecordThreadProvider, which has no members, so the class is empty.
 */
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    public class RecordThreadProvider : IRecordThreadProvider
    {
    }
}
