// Stand-in for DevExpress.XtraEditors.DXErrorProvider.ErrorType (not served): the kind of an editor's
// validation error.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType
    {
        None,
        Default,
        Information,
        Warning,
        Critical
    }
}
