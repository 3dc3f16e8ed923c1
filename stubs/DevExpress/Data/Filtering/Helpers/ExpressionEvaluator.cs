// Stand-in for DevExpress.Data.Filtering.Helpers.ExpressionEvaluator (not served): checks whether an object
// fits a filter criteria, its fields read through the given property descriptors.
using System.ComponentModel;

namespace DevExpress.Data.Filtering.Helpers
{
    public class ExpressionEvaluator
    {
        private readonly PropertyDescriptorCollection _properties;
        private readonly CriteriaOperator _criteria;
        private readonly bool _caseSensitive;

        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria, bool caseSensitive)
        {
            _properties = properties;
            _criteria = criteria;
            _caseSensitive = caseSensitive;
        }

        /// <summary>True when there is no criteria or the object fits it.</summary>
        public bool Fit(object theObject)
        {
            return _criteria == null || _criteria.Fit(field => FieldPath.GetValue(theObject, field, _properties), _caseSensitive);
        }
    }
}
