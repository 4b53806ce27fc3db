/*
 * Supplies the shared parts of an ISqlAssistant: copying DataRow values into an entity's selected
 * fields, quoting identifiers and string literals, and gathering column/value pairs from field
 * flags. The four Emit methods are left to concrete subclasses. The collection helpers pass each
 * column name through ConformEntityName and each value through ConformValue, so overriding those
 * two changes how every gathered pair is spelled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Base class for implementations of ISqlAssistant.
    /// </summary>
    public abstract class SqlAssistant : ISqlAssistant
    {
        #region ISqlAssistant
        public abstract string EmitDelete(IDataEntity iEntity, int keyFlag);

        public abstract string EmitInsert(IDataEntity iEntity, bool bAutoNumber);

        public abstract string EmitSelect(IDataEntity iEntity, ESqlSelect selectType, ETableLockType lockType, int fieldFlag, int keyFlag);
        
        public abstract string EmitUpdate(IDataEntity iEntity, int keyFlag);

        /// <summary>
        /// Copies row values into every non-null field marked Selected and returns how many fields
        /// were set. DBNull columns are skipped, so those fields keep their current value, and a
        /// null entity or row returns 0. A Selected field whose column is absent from the row makes
        /// the DataRow indexer throw.
        /// </summary>
        public virtual int AssignValues(IDataEntity iEntity, DataRow row)
        {
            if (iEntity == null || row == null)
            {
                return 0;
            }
            
            int numberOfFields = 0;

            foreach (IDbField field in iEntity)
            {
                if (field != null && field.Selected)
                {
                    object value = row[field.ColumnName];
                    if(value.GetType() != typeof(DBNull))
                    {
                        field.SetValue(value);
                        numberOfFields++;
                    }
                }
            }
            return numberOfFields;
        }
        
        public virtual string ConformEntityName(string originalName)
        {
            return originalName;
        }
        
        /// <summary>
        /// Wraps the value in double quotes and doubles any embedded ones, so a"b becomes "a""b";
        /// null is treated as empty.
        /// </summary>
        public virtual string QuoteValue(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
        
        /// <summary>
        /// Produces a Unicode string literal with embedded single quotes doubled, so it's becomes
        /// N'it''s'.
        /// </summary>
        public virtual string MakeVarcharConstant(string value)
        {
            return "N'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }
        #endregion


        /// <summary>
        /// Fills namesValues with the columns whose fields pass flag, adding null-valued fields
        /// only when bAllowNulls is true, and returns the pair count. Two fields with the same
        /// conformed column name make Dictionary.Add throw ArgumentException.
        /// </summary>
        protected virtual int CollectDbFields(IDataEntity iEntity, int flag, bool bAllowNulls, Dictionary<string, string> namesValues)
        {
            StringBuilder value = new StringBuilder();
            namesValues.Clear();

            foreach (IDbField field in iEntity)
            {
                if (field != null && field.Test(flag))
                {
                    if (field.IsNull)
                    {
                        if (bAllowNulls)
                        {
                            namesValues.Add(ConformEntityName(field.ColumnName), ConformValue(value, field));
                        }
                    }
                    else
                    {
                        namesValues.Add(ConformEntityName(field.ColumnName), ConformValue(value, field));
                    }
                }
            }
            return namesValues.Count;
        }

        /// <summary>
        /// Splits fields in one pass. A non-null field passing whereFlag goes only to wherePairs,
        /// so it is never also in namesValues. A null field passing whereFlag falls through and
        /// lands in namesValues if it passes flag.
        /// </summary>
        protected virtual void CollectDbFields(IDataEntity iEntity, int flag, Dictionary<string, string> namesValues, 
            int whereFlag, Dictionary<string, string> wherePairs)
        {
            StringBuilder value = new StringBuilder();
            namesValues.Clear();
            wherePairs.Clear();

            foreach (IDbField field in iEntity)
            {
                if (field != null)
                {
                    if (field.Test(whereFlag) && !field.IsNull)
                    {
                        // Use selected values as keys.
                        wherePairs.Add(ConformEntityName(field.ColumnName), ConformValue(value, field));
                    }
                    else if (field.Test(flag))
                    {
                        namesValues.Add(ConformEntityName(field.ColumnName), ConformValue(value, field));
                    }
                }
            }
        }

        /// <summary>
        /// The base spelling of a value is the field's own ToString text.
        /// </summary>
        protected virtual string ConformValue(StringBuilder builder, IDbField field)
        {
            return field.ToString();
        }
    }
}
