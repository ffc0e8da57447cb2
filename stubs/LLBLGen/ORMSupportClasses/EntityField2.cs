// Replacement of the ORM runtime, written for this project from its calls (see README): a field of an
// entity (or of an aliased set), written as "alias"."Name".
using System;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public class EntityField2 : IEntityField2, ISqlFragment
    {
        public EntityField2(string name, string containingObjectName, Type dataType)
        {
            Name = name;
            ContainingObjectName = containingObjectName;
            DataType = dataType;
        }

        public string Name { get; }
        public string ContainingObjectName { get; }
        public Type DataType { get; }
        public string ObjectAlias { get; private set; }

        /// <summary>
        /// Returns a copy of the field that is read from the entity or set known by this alias.
        /// </summary>
        public EntityField2 SetObjectAlias(string objectAlias)
        {
            var copy = (EntityField2)MemberwiseClone();
            copy.ObjectAlias = objectAlias;
            return copy;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return QueryWriter.Quote(ObjectAlias ?? ContainingObjectName) + "." + QueryWriter.Quote(Name);
        }

        public static Expression operator +(EntityField2 field, object value)
        {
            return new Expression(field, "+", value);
        }

        public static Expression operator -(EntityField2 field, object value)
        {
            return new Expression(field, "-", value);
        }

        public static Expression operator /(EntityField2 field, object value)
        {
            return new Expression(field, "/", value);
        }

        public static Expression operator *(EntityField2 field, object value)
        {
            return new Expression(field, "*", value);
        }

        public static Expression operator *(decimal value, EntityField2 field)
        {
            return new Expression(value, "*", field);
        }

        public static Expression operator -(decimal value, EntityField2 field)
        {
            return new Expression(value, "-", field);
        }

        public static Predicate operator ==(EntityField2 field, object value)
        {
            return new FieldCompareValuePredicate(field, ComparisonOperator.Equal, value);
        }

        public static Predicate operator !=(EntityField2 field, object value)
        {
            return new FieldCompareValuePredicate(field, ComparisonOperator.NotEqual, value);
        }

        public static Predicate operator >(EntityField2 field, object value)
        {
            return new FieldCompareValuePredicate(field, ComparisonOperator.GreaterThan, value);
        }

        public static Predicate operator <(EntityField2 field, object value)
        {
            return new FieldCompareValuePredicate(field, ComparisonOperator.LesserThan, value);
        }

        public static Predicate operator >=(EntityField2 field, object value)
        {
            return new FieldCompareValuePredicate(field, ComparisonOperator.GreaterEqual, value);
        }

        public static Predicate operator <=(EntityField2 field, object value)
        {
            return new FieldCompareValuePredicate(field, ComparisonOperator.LessEqual, value);
        }
    }
}
