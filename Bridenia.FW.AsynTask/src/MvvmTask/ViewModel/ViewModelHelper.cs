using System.Linq.Expressions;

namespace Bridenia.FW.MvvmTask.ViewModel
{
    /// <summary>
    /// General tools for the view models
    /// </summary>
    public static class ViewModelHelper
    {
        /// <summary>
        /// Return the property name of an expression such as t => t.Property or () => Property;
        /// a value boxed to object comes wrapped in a conversion, which is skipped.
        /// </summary>
        public static string GetPropertyName(LambdaExpression propertyExpression)
        {
            Expression body = propertyExpression.Body;

            if (body.NodeType == ExpressionType.Convert)
                body = ((UnaryExpression)body).Operand;

            return ((MemberExpression)body).Member.Name;
        }
    }
}
