/*
 * Empty class that implements IAutorunViewModel and adds no members.
 */
using JALTEVIK.ViewModels.SystemTab.Interface;

namespace JALTEVIK.ViewModels.SystemTab
{
    public class AutorunViewModel : IAutorunViewModel
    {
    }
}
