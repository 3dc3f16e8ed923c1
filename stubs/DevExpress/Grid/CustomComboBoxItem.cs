// Stand-in for DevExpress.Xpf.Grid.CustomComboBoxItem (not served): an item of a filter drop-down list,
// shown as DisplayValue and filtering by EditValue.
namespace DevExpress.Xpf.Grid
{
    public class CustomComboBoxItem
    {
        public object DisplayValue { get; set; }

        public object EditValue { get; set; }

        public override string ToString()
        {
            return DisplayValue == null ? string.Empty : DisplayValue.ToString();
        }
    }
}
