/*
 * Declares a class in the manual-record namespace that has no members.
 */
namespace JALTEVIK.BusinessLogic.Archive.ManualRecordController
{
    public class ManualRecordControllerManager
    {
    }
}
